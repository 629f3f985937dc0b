using DataLayer.Repositorys.Interfaces;
using Domain.Models;

namespace DataLayer.Repositorys
{
    public class PermissionRepository : IPermissionRepository
    {
        private readonly RemissionContext _context;

        public PermissionRepository(RemissionContext context)
        {
            _context = context;
        }

        public List<Permission> GetAll()
        {
            return _context.Permissions.ToList();
        }
    }
}
