using System.Linq.Expressions;
using DataLayer.Repositorys.Interfaces;
using Domain.Dtos;
using Microsoft.EntityFrameworkCore;

namespace DataLayer.Repositorys
{
    /// <summary>
    /// Save, read and page any table whose entity has a long Id.
    /// </summary>
    public class ParamRepository<T> : IParamRepository<T> where T : class, new()
    {
        private readonly RemissionContext _context;

        public ParamRepository(RemissionContext context)
        {
            _context = context;
        }

        /// <summary>
        /// Updates the row that the predicate finds, or adds a new one; fill writes the dto into it.
        /// </summary>
        public async Task<T> Save<TDto>(TDto dto, Expression<Func<T, bool>> predicate, Action<T, TDto> fill)
        {
            var entity = await _context.Set<T>().FirstOrDefaultAsync(predicate);
            if (entity == null)
            {
                entity = new T();
                _context.Set<T>().Add(entity);
            }
            fill(entity, dto);
            await _context.SaveChangesAsync();
            return entity;
        }

        public async Task<T> GetById(long id)
        {
            return await _context.Set<T>().FindAsync(id);
        }

        /// <summary>
        /// Page number `page` (from 1) of `rows` rows ordered by Id, of the rows that pass filter and
        /// whose searchField contains searchTerm; totalRecords counts all of those.
        /// </summary>
        public async Task<PagedResult<T>> GetAll(int page, int rows, string searchTerm, Expression<Func<T, bool>> filter,
            Expression<Func<T, string>> searchField)
        {
            var query = _context.Set<T>().Where(filter);
            if (!string.IsNullOrEmpty(searchTerm))
            {
                Expression<Func<string>> term = () => searchTerm;
                var contains = Expression.Call(searchField.Body, nameof(string.Contains), null, term.Body);
                query = query.Where(Expression.Lambda<Func<T, bool>>(contains, searchField.Parameters));
            }
            return await Page(query, page, rows);
        }

        /// <summary>
        /// Page number `page` (from 1) of `rows` rows of the query ordered by Id, with the count of all.
        /// </summary>
        public static async Task<PagedResult<T>> Page(IQueryable<T> query, int page, int rows)
        {
            return new PagedResult<T>
            {
                totalRecords = await query.CountAsync(),
                data = await query.OrderBy(x => EF.Property<long>(x, "Id")).Skip((page - 1) * rows).Take(rows).ToListAsync()
            };
        }
    }
}
