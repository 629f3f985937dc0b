using Domain.Dtos;

namespace DataLayer.Repositorys.Interfaces
{
    /// <summary>
    /// The jobs that references and counter-references share.
    /// </summary>
    public interface IReferenceRepositoryBase<T, TDto>
    {
        Task<T> SaveReference(long userId, TDto reference);
        Task<List<T>> GetAllReferencePending();
        Task<T> GetReferenceById(long id);
        Task<PagedResult<T>> GetAllReference(int page, int rows, string searchTerm);
        Task<bool> ValidateREF(TDto reference);
        Task<PagedResult<T>> GetAllReferencesReport(ReportFiltersReferences filters);
        Task<List<T>> ExportAllReferencesReport(ReportFiltersReferences filters);
    }
}
