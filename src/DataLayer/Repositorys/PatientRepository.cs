using DataLayer.Repositorys.Interfaces;
using Domain.Dtos;
using Domain.Models;
using Microsoft.EntityFrameworkCore;

namespace DataLayer.Repositorys
{
    public class PatientRepository : IPatientRepository
    {
        private readonly RemissionContext _context;
        private readonly IParamRepository<Patient> _paramRepository;

        public PatientRepository(RemissionContext context, IParamRepository<Patient> paramRepository)
        {
            _context = context;
            _paramRepository = paramRepository;
        }

        public Task<Patient> SavePatient(SavePatient patient)
        {
            return _paramRepository.Save(patient, x => x.Id == patient.id, (entity, dto) =>
            {
                entity.DocumentTypeId = dto.document_type_id;
                entity.Document = dto.document;
                entity.Name = dto.name;
                entity.LastName = dto.last_name;
                entity.BirthDate = dto.birth_date;
                entity.Phone = dto.phone;
                if (entity.Id == 0)
                {
                    entity.CreatedAt = DateTime.Now;
                }
                entity.UpdatedAt = DateTime.Now;
                entity.Filter_Column = dto.document + " - " + dto.name + " " + dto.last_name;
            });
        }

        public Task<Patient> GetPatientById(long id)
        {
            return _context.Patients.Include(x => x.DocumentType).FirstOrDefaultAsync(x => x.Id == id);
        }

        public Task<PagedResult<Patient>> GetAllPatients(int page, int rows, string searchTerm)
        {
            return _paramRepository.GetAll(page, rows, searchTerm, r => r.Status == true, m => m.Filter_Column);
        }
    }
}
