using Domain.Models;

namespace DataLayer.Repositorys.Interfaces
{
    public interface IPermissionRepository
    {
        List<Permission> GetAll();
    }
}
