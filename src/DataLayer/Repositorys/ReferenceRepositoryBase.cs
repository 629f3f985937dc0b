using DataLayer.Repositorys.Interfaces;
using Domain.Dtos;
using Domain.Models;
using Microsoft.EntityFrameworkCore;

namespace DataLayer.Repositorys
{
    /// <summary>
    /// References and counter-references, which differ only in their reason: its navigation's name
    /// and how the body's reason id is written into the row.
    /// </summary>
    public abstract class ReferenceRepositoryBase<T, TDto> : IReferenceRepositoryBase<T, TDto>
        where T : ReferenceBase, new() where TDto : SaveReferenceBase
    {
        private readonly RemissionContext _context;
        private readonly IParamRepository<T> _paramRepository;
        private readonly string _reasonNavigation;
        private readonly Action<T, TDto> _fillReason;

        protected ReferenceRepositoryBase(RemissionContext context, IParamRepository<T> paramRepository,
            string reasonNavigation, Action<T, TDto> fillReason)
        {
            _context = context;
            _paramRepository = paramRepository;
            _reasonNavigation = reasonNavigation;
            _fillReason = fillReason;
        }

        private IQueryable<T> WithNavigations()
        {
            return _context.Set<T>().Include(x => x.Patient).Include(x => x.Cie10).Include(x => x.Cup)
                .Include(x => x.RemissionStatus).Include(_reasonNavigation);
        }

        public Task<T> SaveReference(long userId, TDto reference)
        {
            return _paramRepository.Save(reference, x => x.Id == reference.id, (entity, dto) =>
            {
                entity.PatientId = dto.patient_id;
                entity.Cie10Id = dto.cie10_id;
                entity.CupId = dto.cup_id;
                entity.RemissionStatusId = dto.remission_status_id;
                entity.Observation = dto.observation;
                _fillReason(entity, dto);
                entity.UserId = userId;
                if (entity.Id == 0)
                {
                    entity.CreatedAt = DateTime.Now;
                }
                entity.UpdatedAt = DateTime.Now;
            });
        }

        public Task<List<T>> GetAllReferencePending()
        {
            return WithNavigations().Where(x => x.Status && x.RemissionStatusId == null)
                .OrderBy(x => x.CreatedAt).ThenBy(x => x.Id).ToListAsync();
        }

        public Task<T> GetReferenceById(long id)
        {
            return WithNavigations().FirstOrDefaultAsync(x => x.Id == id);
        }

        public Task<PagedResult<T>> GetAllReference(int page, int rows, string searchTerm)
        {
            return _paramRepository.GetAll(page, rows, searchTerm, r => r.Status == true, m => m.Patient.Filter_Column);
        }

        /// <summary>
        /// False when another pending row is there for the same patient and the same CUP.
        /// </summary>
        public async Task<bool> ValidateREF(TDto reference)
        {
            return !await _context.Set<T>().AnyAsync(x => x.Id != reference.id && x.PatientId == reference.patient_id
                && x.CupId == reference.cup_id && x.Status && x.RemissionStatusId == null);
        }

        public Task<PagedResult<T>> GetAllReferencesReport(ReportFiltersReferences filters)
        {
            return ParamRepository<T>.Page(Report(filters), filters.page, filters.rows);
        }

        public Task<List<T>> ExportAllReferencesReport(ReportFiltersReferences filters)
        {
            return Report(filters).OrderBy(x => x.Id).ToListAsync();
        }

        /// <summary>
        /// The rows created from start_date to the end of end_date (a missing bound is open), with
        /// the given remission status if there is one.
        /// </summary>
        private IQueryable<T> Report(ReportFiltersReferences filters)
        {
            var query = WithNavigations();
            if (filters.start_date != null)
            {
                var start = filters.start_date.Value;
                query = query.Where(x => x.CreatedAt >= start);
            }
            if (filters.end_date != null)
            {
                var end = filters.end_date.Value.Date.AddDays(1);
                query = query.Where(x => x.CreatedAt < end);
            }
            if (filters.remission_status_id != null)
            {
                query = query.Where(x => x.RemissionStatusId == filters.remission_status_id);
            }
            return query;
        }
    }
}
