/*
 * Serves one authenticated GET on api/Permissions that lists every permission the repository
 * returns. Each permission is mapped through AutoMapper to a PermissionDTOView and wrapped in the
 * ApiResponse envelope.
 */
using Microsoft.AspNetCore.Mvc;
using DataLayer.Repositorys.Interfaces;
using AutoMapper;
using Domain.Dtos.Rol;
using RennoTro.Utils;
using System.Net;
using Microsoft.AspNetCore.Authorization;

namespace RennoTro.Controllers
{

    [Route("api/[controller]")]
    [ApiController]
    [Authorize]
    public class PermissionsController : ControllerBase
    {

        private readonly IPermissionRepository _PermissionRepository;
        public readonly IMapper _mapper;
        public ApiResponse _response;
        public PermissionsController(IPermissionRepository repository, IMapper mapper)
        {
            _PermissionRepository = repository;
            _mapper = mapper;
            this._response = new ApiResponse();
        }



        /// <summary>
        /// Obtener roles
        /// </summary>
        [HttpGet()]
        public async Task<ActionResult<ApiResponse>> GetRoles()
        {
            try
            {
                // ToList forces the repository query and every mapping to run inside the try. Any
                // failure therefore becomes the 400 response instead of surfacing later, during
                // serialization.
                _response.data = _PermissionRepository.GetAll().Select(x => _mapper.Map<PermissionDTOView>(x)).ToList();
                _response.statusCode = HttpStatusCode.OK;
                return Ok(_response);
            }
            catch (Exception)
            {
                // Any failure yields 400 with a fixed message, and the exception details are
                // dropped.
                this._response.IsExitoso = false;
                this._response.ErrorMenssages = new List<string> { "The request could not be processed." };
                return BadRequest(_response);
            }
        }


    }
}
