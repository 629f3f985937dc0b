using Domain.Dtos;
using Domain.Models;

namespace DataLayer.Repositorys.Interfaces
{
    public interface IPatientRepository
    {
        Task<Patient> SavePatient(SavePatient patient);
        Task<Patient> GetPatientById(long id);
        Task<PagedResult<Patient>> GetAllPatients(int page, int rows, string searchTerm);
    }
}
