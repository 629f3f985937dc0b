/*
 * Exposes authenticated HTTP endpoints that save a patient, fetch one by id and list patients in
 * pages. Each endpoint passes its input to one patient repository call. Every action writes into
 * the single ApiResponse built in the constructor and returns that object as the body. On success
 * the repository result goes in data with status 200. When anything throws, the action returns a
 * fixed error message with status 400.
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
    /// The class-level Authorize covers every action. ApiController makes complex parameters such
    /// as SavePatient bind from the request body, and it rejects invalid models with 400 before the
    /// action runs.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [Authorize]
    public class PatientController : Controller
    {
        private readonly RemissionContext _context;
        public ApiResponse _response;
        private readonly IPatientRepository _patientRepository;

        public PatientController(RemissionContext context, IPatientRepository patientRepository)
        {
            _context = context;
            _patientRepository = patientRepository;
            // One envelope serves the controller instance, and each action fills its fields in
            // place rather than building a new one.
            this._response = new ApiResponse();

        }

        // POST: api/Patient/Guardar
        [HttpPost]
        [Route("Guardar")]
        [ProducesResponseType(200)]
        [ProducesResponseType(400)]
        [ProducesResponseType(500)]
        public async Task<ActionResult> Guardar(SavePatient patient)
        {
            try
            {
                // The saved result is returned to the caller in data. The save actions of the
                // reference controllers, by contrast, return no data.
                var responsePatient = await _patientRepository.SavePatient(patient);
                this._response.msg = "";
                this._response.data = responsePatient;
                this._response.IsExitoso = true;
                this._response.statusCode = HttpStatusCode.OK;
                return Ok(_response);
            }
            catch (Exception)
            {
                // Every exception maps to 400 with one generic message and the exception is
                // discarded, so this catch never produces the declared 500.
                this._response.IsExitoso = false;
                this._response.ErrorMenssages = new List<string> { "The request could not be processed." };
                return BadRequest(_response);
            }
        }

        [HttpGet]
        [Route("PatientById")]
        public async Task<ActionResult<ApiResponse>> GetPatientById(long Id)
        {
            try
            {
                // Id binds from the query string, as in GET api/Patient/PatientById?Id=7. What an
                // unknown id yields is left to the repository.
                _response.data = await _patientRepository.GetPatientById(Id);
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
        [Route("Patients")]
        public async Task<ActionResult<ApiResponse>> GetPatients(int page = 1, int rows = 10, string searchTerm = "")
        {
            try
            {
                // Paging values are forwarded unchecked. A request with no query parameters
                // becomes GetAllPatients(1, 10, "").
                _response.data = await _patientRepository.GetAllPatients(page, rows, searchTerm);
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
