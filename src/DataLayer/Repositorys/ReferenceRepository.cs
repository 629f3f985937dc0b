using DataLayer.Repositorys.Interfaces;
using Domain.Dtos;
using Domain.Models;

namespace DataLayer.Repositorys
{
    public class ReferenceRepository : ReferenceRepositoryBase<Reference, SaveReference>, IReferenceRepository
    {
        public ReferenceRepository(RemissionContext context, IParamRepository<Reference> paramRepository)
            : base(context, paramRepository, nameof(Reference.CodReasonReference),
                (entity, dto) => entity.CodReasonReferenceId = dto.cod_reason_reference_id)
        {
        }
    }
}
