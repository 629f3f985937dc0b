/*
 * Returns up to 15 rows of any entity in the Domain.Models namespace that has a string
 * Filter_Column, chosen by the URL segment and optionally narrowed by a substring match on that
 * column. Because the entity type is known only at run time, every query step (Set<T>, Cast<T>,
 * Where, Take and ToListAsync) is found and invoked through reflection on the shared
 * RemissionContext.
 */
using DataLayer;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace RennoTro.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    [Authorize]
    public class ParamsListController : Controller
    {
        private readonly RemissionContext _context;

        public ParamsListController(RemissionContext context)
        {
            _context = context;
        }

        [HttpGet("{modelName}")]
        public async Task<IActionResult> Get(string modelName, [FromQuery] string filter = "")
        {
            // Scans every loaded assembly with an exact, case-sensitive name match. Types without
            // a string Filter_Column are skipped, which guarantees the property expression built
            // below finds that member.
            var modelType = AppDomain.CurrentDomain.GetAssemblies()
                .SelectMany(a => a.GetTypes())
                .FirstOrDefault(t => t.Name == modelName && t.Namespace == "Domain.Models"
                    && t.GetProperty("Filter_Column")?.PropertyType == typeof(string));

            if (modelType == null)
            {
                return NotFound($"Model '{modelName}' not found.");
            }

            var setMethod = typeof(Microsoft.EntityFrameworkCore.DbContext).GetMethod("Set", Type.EmptyTypes)
                ?.MakeGenericMethod(modelType);

            if (setMethod == null)
            {
                return BadRequest("Could not find the Set method on DbContext.");
            }

            var entitySet = setMethod.Invoke(_context, null);
            if (entitySet == null)
            {
                return BadRequest("Could not retrieve the DbSet.");
            }

            var query = entitySet as IQueryable;
            if (query == null)
            {
                return BadRequest("Could not convert DbSet to IQueryable.");
            }

            // Cast<T> turns the non-generic IQueryable into IQueryable<T>, so the generic Where,
            // Take and ToListAsync overloads below can be applied to it.
            var castMethod = typeof(Queryable).GetMethod("Cast", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static);
            var genericCastMethod = castMethod?.MakeGenericMethod(modelType);
            var genericQuery = genericCastMethod?.Invoke(null, new object[] { query });

            if (genericQuery == null)
            {
                return BadRequest("Could not cast IQueryable to IQueryable<T>.");
            }

            // An empty or whitespace filter skips filtering. Otherwise the lambda entity =>
            // EF.Functions.Like(entity.Filter_Column, "%filter%") is built, so filter "ab" matches
            // any Filter_Column containing "ab", and a % or _ typed by the caller acts as a LIKE
            // wildcard.
            if (!string.IsNullOrWhiteSpace(filter))
            {
                var parameter = System.Linq.Expressions.Expression.Parameter(modelType, "entity");
                var property = System.Linq.Expressions.Expression.Property(parameter, "Filter_Column");
                var method = typeof(Microsoft.EntityFrameworkCore.DbFunctionsExtensions).GetMethod("Like", new[] { typeof(Microsoft.EntityFrameworkCore.DbFunctions), typeof(string), typeof(string) });
                var call = System.Linq.Expressions.Expression.Call(method, System.Linq.Expressions.Expression.Constant(Microsoft.EntityFrameworkCore.EF.Functions), property, System.Linq.Expressions.Expression.Constant($"%{filter}%"));
                var lambda = System.Linq.Expressions.Expression.Lambda(call, parameter);
                var whereMethod = typeof(Queryable).GetMethods().First(m => m.Name == "Where" && m.GetParameters().Length == 2).MakeGenericMethod(modelType);
                genericQuery = whereMethod.Invoke(null, new object[] { genericQuery, lambda });
            }

            // Add Take(15) to limit the results
            var takeMethod = typeof(Queryable).GetMethods().First(m => m.Name == "Take" && m.GetParameters().Length == 2).MakeGenericMethod(modelType);
            // No ordering is applied before Take, so which 15 rows come back is left to the
            // database.
            genericQuery = takeMethod.Invoke(null, new object[] { genericQuery, 15 });

            var toListAsyncMethod = typeof(Microsoft.EntityFrameworkCore.EntityFrameworkQueryableExtensions)
                .GetMethods(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static)
                .FirstOrDefault(m => m.Name == "ToListAsync" && m.GetParameters().Length == 2 && m.GetParameters()[0].ParameterType.GetGenericTypeDefinition() == typeof(IQueryable<>))
                ?.MakeGenericMethod(modelType);


            if (toListAsyncMethod == null)
            {
                return BadRequest("Could not find the ToListAsync method.");
            }

            // ToListAsync yields a Task<List<T>> whose element type is unknown at compile time.
            // The task is therefore awaited as a plain Task, and its Result is then read by
            // reflection; it has already completed at that point, so reading it does not block.
            var task = (Task)toListAsyncMethod.Invoke(null, new object[] { genericQuery, CancellationToken.None });
            await task.ConfigureAwait(false);
            var resultProperty = task.GetType().GetProperty("Result");
            var resultValue = resultProperty?.GetValue(task);
            return Ok(resultValue);
        }

    }
}
