using DataLayer.Repositorys.Interfaces;
using Domain.Dtos;
using Domain.Models;

namespace DataLayer.Repositorys
{
    public class ReferenceAgaintsRepository : ReferenceRepositoryBase<ReferenceAgaints, SaveReferenceAgaints>, IReferenceAgaintsRepository
    {
        public ReferenceAgaintsRepository(RemissionContext context, IParamRepository<ReferenceAgaints> paramRepository)
            : base(context, paramRepository, nameof(ReferenceAgaints.CodReasonNoReference),
                (entity, dto) => entity.CodReasonNoReferenceId = dto.cod_reason_no_reference_id)
        {
        }
    }
}
