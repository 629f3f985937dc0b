using Domain.Dtos;
using Domain.Models;

namespace DataLayer.Repositorys.Interfaces
{
    public interface IReferenceAgaintsRepository : IReferenceRepositoryBase<ReferenceAgaints, SaveReferenceAgaints>
    {
    }
}
