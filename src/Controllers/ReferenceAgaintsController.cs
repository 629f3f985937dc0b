/*
 * Provides authenticated endpoints for the records held by IReferenceAgaintsRepository: saving,
 * validating, lookup by id, a paged list, pending items, and report queries and exports. Each
 * action forwards its inputs to exactly one repository call and stores the result in the
 * ApiResponse created in the constructor. It returns that object with 200, or with 400 and a fixed
 * message when anything throws. Saving also reads the calling user's id from the token service and
 * passes it to the repository together with the data. The seven actions match ReferenceController
 * one for one, but they use SaveReferenceAgaints and a different repository.
 */
using DataLayer;
using Domain.Dtos;
using DataLayer.Repositorys.Interfaces;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using RennoTro.Utils;
using System.Net;
using Microsoft.AspNetCore.Authorization;

namespace RennoTro.Controllers
{
    /// <summary>
    /// With api/[controller], every route sits under api/ReferenceAgaints, as in POST
    /// api/ReferenceAgaints/ValidateRef. Complex parameters bind from the body because of
    /// ApiController.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [Authorize]
    public class ReferenceAgaintsController : Controller
    {
        private readonly RemissionContext _context;
        public ApiResponse _response;
        private readonly IReferenceAgaintsRepository _referenceAgaintsRepository;
        /// <summary>
        /// Supplies the id of the user making the request. In this controller only Guardar uses it.
        /// </summary>
        private readonly IHttpTokenService _tokenService;

        public ReferenceAgaintsController(RemissionContext context, IReferenceAgaintsRepository referenceAgaintsRepository, IHttpTokenService tokenService)
        {
            _tokenService = tokenService;
            _context = context;
            _referenceAgaintsRepository = referenceAgaintsRepository;
            this._response = new ApiResponse();
           
        }

        // POST: api/ReferenceAgaints/Guardar
        [HttpPost]
        [Route("Guardar")]
        [ProducesResponseType(200)]
        [ProducesResponseType(400)]
        [ProducesResponseType(500)]
        public async Task<ActionResult> Guardar(SaveReferenceAgaints reference)
        {
            try
            {
                // The id is read inside the try and before the save. A failure to obtain it
                // therefore also ends in the 400 response, and the repository is never called.
                Int64 UsuarioId = _tokenService.ObtenerUsuarioID();
                // The save's outcome is not placed in data. Success is signalled only by IsExitoso
                // and the status code.
                await _referenceAgaintsRepository.SaveReference(UsuarioId,reference);
                this._response.msg = "";
                this._response.IsExitoso = true;
                this._response.statusCode = HttpStatusCode.OK;
                return Ok(_response);
            }
            catch (Exception)
            {
                // All exceptions end here as 400 with one generic message. No details reach the
                // client.
                this._response.IsExitoso = false;
                this._response.ErrorMenssages = new List<string> { "The request could not be processed." };
                return BadRequest(_response);
            }
        }

        [HttpGet]
        [Route("ReferencesPending")]
        public async Task<ActionResult<ApiResponse>> GetReferencesPending()
        {
            try
            {
                // Takes no parameters. Which references count as pending is decided entirely by
                // the repository.
                _response.data = await _referenceAgaintsRepository.GetAllReferencePending();
                _response.msg = "";
                _response.statusCode = HttpStatusCode.OK;
                return Ok(_response);
            }
            catch (Exception)
            {
                this._response.IsExitoso = false;
                this._response.ErrorMenssages = new List<string> { "The request could not be processed." };
                return BadRequest(_response);
            }
        }

        [HttpGet]
        [Route("ReferenceById")]
        public async Task<ActionResult<ApiResponse>> GetReferencesById(long Id)
        {
            try
            {
                // Id binds from the query string, as in GET
                // api/ReferenceAgaints/ReferenceById?Id=42.
                _response.data = await _referenceAgaintsRepository.GetReferenceById(Id);
                _response.msg = "";
                _response.statusCode = HttpStatusCode.OK;
                return Ok(_response);
            }
            catch (Exception)
            {
                this._response.IsExitoso = false;
                this._response.ErrorMenssages = new List<string> { "The request could not be processed." };
                return BadRequest(_response);
            }
        }

        [HttpGet]
        [Route("References")]
        public async Task<ActionResult<ApiResponse>> GetReferences(int page = 1, int rows = 10,string searchTerm = "")
        {
            try
            {
                // page, rows and searchTerm are forwarded unchecked. Omitting them gives page 1
                // with 10 rows and an empty search term.
                _response.data = await _referenceAgaintsRepository.GetAllReference(page, rows, searchTerm);
                _response.msg = "";
                _response.statusCode = HttpStatusCode.OK;
                return Ok(_response);
            }
            catch (Exception)
            {
                this._response.IsExitoso = false;
                this._response.ErrorMenssages = new List<string> { "The request could not be processed." };
                return BadRequest(_response);
            }
        }



        [HttpPost]
        [Route("ValidateRef")]
        public async Task<ActionResult<ApiResponse>> GetValidateRef(SaveReferenceAgaints reference)
        {
            try
            {
                // This action is a POST because the candidate reference travels in the body. The
                // repository's verdict is returned in data.
                _response.data = await _referenceAgaintsRepository.ValidateREF(reference);
                _response.msg = "";
                _response.statusCode = HttpStatusCode.OK;
                return Ok(_response);
            }
            catch (Exception)
            {
                this._response.IsExitoso = false;
                this._response.ErrorMenssages = new List<string> { "The request could not be processed." };
                return BadRequest(_response);
            }
        }

        [HttpPost]
        [Route("ReferencesReport")]
        public async Task<ActionResult<ApiResponse>> GetReferencesReport(ReportFiltersReferences filters)
        {
            try
            {
                // Both report actions take the same ReportFiltersReferences from the body. This
                // one returns the filtered report query result.
                _response.data = await _referenceAgaintsRepository.GetAllReferencesReport(filters);
                _response.msg = "";
                _response.statusCode = HttpStatusCode.OK;
                return Ok(_response);
            }
            catch (Exception)
            {
                this._response.IsExitoso = false;
                this._response.ErrorMenssages = new List<string> { "The request could not be processed." };
                return BadRequest(_response);
            }
        }

        [HttpPost]
        [Route("ExportAllReferencesReport")]
        public async Task<ActionResult<ApiResponse>> ExportAllReferencesReport(ReportFiltersReferences filters)
        {
            try
            {
                // Uses the same filters as the report action but delegates to the export method.
                // Whatever that returns is sent in data as it is.
                _response.data = await _referenceAgaintsRepository.ExportAllReferencesReport(filters);
                _response.msg = "";
                _response.statusCode = HttpStatusCode.OK;
                return Ok(_response);
            }
            catch (Exception)
            {
                this._response.IsExitoso = false;
                this._response.ErrorMenssages = new List<string> { "The request could not be processed." };
                return BadRequest(_response);
            }
        }

    }
}
