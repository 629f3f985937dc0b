using Domain.Dtos;
using Domain.Models;

namespace DataLayer.Repositorys.Interfaces
{
    public interface IReferenceRepository : IReferenceRepositoryBase<Reference, SaveReference>
    {
    }
}
