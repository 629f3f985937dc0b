using AutoMapper;
using Domain.Dtos.Rol;
using Domain.Models;

namespace RennoTro.Utils
{
    public class MappingProfile : Profile
    {
        public MappingProfile()
        {
            CreateMap<Permission, PermissionDTOView>();
        }
    }
}
