using System.Linq.Expressions;
using Domain.Dtos;

namespace DataLayer.Repositorys.Interfaces
{
    public interface IParamRepository<T> where T : class, new()
    {
        Task<T> Save<TDto>(TDto dto, Expression<Func<T, bool>> predicate, Action<T, TDto> fill);
        Task<T> GetById(long id);
        Task<PagedResult<T>> GetAll(int page, int rows, string searchTerm, Expression<Func<T, bool>> filter,
            Expression<Func<T, string>> searchField);
    }
}
