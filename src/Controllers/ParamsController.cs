/*
 * Saves, fetches by id and pages seven lookup tables, each chosen at run time by a model name
 * string. Each action switches on that name, resolves the matching IParamRepository<T> from the
 * injected service provider and hands the work to it, so supporting another table means a case in
 * all three switches plus a registered repository. Results and errors are written into one
 * ApiResponse held by the controller instance and returned as 200 or 400. Any exception thrown
 * while deserializing, resolving or querying is caught and reported as a generic 400.
 */
using System.Net;
using AutoMapper;
using DataLayer;
using DataLayer.Repositorys.Interfaces;
using Domain.Dtos;
using Domain.Models;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using RennoTro.Utils;

namespace RennoTro.Controllers
{
    /// <summary>
    /// Every action requires an authenticated caller, and routes resolve under api/Params, for
    /// example api/Params/Save.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [Authorize]
    public class ParamsController : ControllerBase
    {
        private readonly RemissionContext _context;
        /// <summary>
        /// Built once per controller instance and filled in place by whichever action runs; ASP.NET
        /// Core creates a controller per request by default, so one response object serves one
        /// call.
        /// </summary>
        public ApiResponse _response;
        /// <summary>
        /// Repositories are resolved from this provider inside each case rather than injected, so
        /// only the requested model's repository is created. An unregistered one makes
        /// GetRequiredService throw InvalidOperationException, which the action's catch turns into
        /// a 400.
        /// </summary>
        private readonly IServiceProvider _serviceProvider;

        public ParamsController(RemissionContext context, IServiceProvider serviceProvider)
    {
            _context = context;
            _serviceProvider = serviceProvider;
            _response = new ApiResponse();
        }

        /// <summary>
        /// Body carries a model name and the entry as a JSON string. An unrecognised model name
        /// matches no case, so nothing is saved and 400 with IsExitoso false is returned.
        /// </summary>
        [HttpPost("Save")]
        public async Task<IActionResult> Save([FromBody] saveGeneral info)
        {
            try
            {
                var model = info.model;

                // The comparison is exact and case-sensitive, so "cup" matches no case and falls
                // to the default branch.
                switch (model)
                {
                    case "DocumentType":
                        // info.jsonData is a second JSON document nested as a string, and each
                        // case deserializes it into its own DTO type. A malformed or null string
                        // throws here and ends in the catch's 400.
                        var modelDocType = JsonConvert.DeserializeObject<SaveTypeDoc>(info.jsonData);
                        var paramsRepo = _serviceProvider.GetRequiredService<IParamRepository<DocumentType>>();
                        // The repository receives the DTO, a predicate comparing entity Id to the
                        // DTO's id, and a callback that copies DTO fields onto the entity. How a
                        // missing row is handled is left to the repository.
                        await paramsRepo.Save<SaveTypeDoc>(modelDocType, x => x.Id == modelDocType.id,
                                     (entity, saveDto) =>
                                     {
                                         entity.Name = modelDocType.name;
                                         entity.ShortName = modelDocType.short_name;
                                         entity.CreatedAt = DateTime.Now;
                                         entity.UpdatedAt = DateTime.Now;
                                         // Filter_Column is the member GetAll passes to the
                                         // repository with the search term, and
                                         // ParamsListController matches it with LIKE. For
                                         // short_name "AB" and name "Sample" it becomes "AB -
                                         // Sample".
                                         entity.Filter_Column = saveDto.short_name + " - " + saveDto.name;
                                     });
                        break;

                    case "Cup":
                        var modelCup = JsonConvert.DeserializeObject<SaveCups>(info.jsonData);
                        var paramsRepo2 = _serviceProvider.GetRequiredService<IParamRepository<Cup>>();
                        await paramsRepo2.Save<SaveCups>(modelCup, x => x.Id == modelCup.id,
                                     (entity, saveDto) =>
                                     {
                                         entity.Name = modelCup.name;
                                         entity.Code = modelCup.code;
                                         entity.CreatedAt = DateTime.Now;
                                         entity.UpdatedAt = DateTime.Now;
                                         // Code and name combine the same way, so code "X01" and
                                         // name "Item" give "X01 - Item".
                                         entity.Filter_Column = saveDto.code + " - " + saveDto.name;
                                     });
                        break;

                    case "Cie10":
                        var modelCie = JsonConvert.DeserializeObject<SaveCie10>(info.jsonData);
                        var paramsRepo3 = _serviceProvider.GetRequiredService<IParamRepository<Cie10>>();
                        await paramsRepo3.Save<SaveCie10>(modelCie, x => x.Id == modelCie.id,
                                     (entity, saveDto) =>
                                     {
                                         entity.Name = modelCie.name;
                                         entity.Code = modelCie.code;
                                         entity.CreatedAt = DateTime.Now;
                                         entity.UpdatedAt = DateTime.Now;
                                         entity.Filter_Column = saveDto.code + " - " + saveDto.name;
                                     });
                        break;

                    case "Ppna":
                        var modelPpna = JsonConvert.DeserializeObject<SavePPNA>(info.jsonData);
                        var paramsRepo4 = _serviceProvider.GetRequiredService<IParamRepository<Ppna>>();
                        await paramsRepo4.Save<SavePPNA>(modelPpna, x => x.Id == modelPpna.id,
                                     (entity, saveDto) =>
                                     {
                                         entity.Name = modelPpna.name;
                                         entity.CreatedAt = DateTime.Now;
                                         entity.UpdatedAt = DateTime.Now;
                                         // Ppna and the three tables after it have only a name,
                                         // which is used alone as Filter_Column.
                                         entity.Filter_Column = saveDto.name;
                                     });
                        break;

                    case "CodReasonReference":
                        var modelReason = JsonConvert.DeserializeObject<SaveReasonRef>(info.jsonData);
                        var paramsRepo5 = _serviceProvider.GetRequiredService<IParamRepository<CodReasonReference>>();
                        await paramsRepo5.Save<SaveReasonRef>(modelReason, x => x.Id == modelReason.id,
                                     (entity, saveDto) =>
                                     {
                                         entity.Name = modelReason.name;
                                         entity.CreatedAt = DateTime.Now;
                                         entity.UpdatedAt = DateTime.Now;
                                         entity.Filter_Column = saveDto.name;
                                     });

                        break;
                    case "CodReasonNoReference":
                        var modelReasonNo = JsonConvert.DeserializeObject<SaveReasonNoRef>(info.jsonData);
                        var paramsRepo6 = _serviceProvider.GetRequiredService<IParamRepository<CodReasonNoReference>>();
                        await paramsRepo6.Save<SaveReasonNoRef>(modelReasonNo, x => x.Id == modelReasonNo.id,
                                     (entity, saveDto) =>
                                     {
                                         entity.Name = modelReasonNo.name;
                                         entity.CreatedAt = DateTime.Now;
                                         entity.UpdatedAt = DateTime.Now;
                                         entity.Filter_Column = saveDto.name;
                                     });

                        break;
                    case "RemissionStatus":
                        var modelStatus = JsonConvert.DeserializeObject<SaveStatus>(info.jsonData);
                        var paramsRepo7 = _serviceProvider.GetRequiredService<IParamRepository<RemissionStatus>>();
                        await paramsRepo7.Save<SaveStatus>(modelStatus, x => x.Id == modelStatus.id,
                                     (entity, saveDto) =>
                                     {
                                         entity.Name = modelStatus.name;
                                         entity.CreatedAt = DateTime.Now;
                                         entity.UpdatedAt = DateTime.Now;
                                         entity.Filter_Column = saveDto.name;
                                     });

                        break;
                    // Any other model name returns here, before the success fields below are set,
                    // and the rejected name is listed in ErrorMenssages.
                    default:
                        _response.IsExitoso = false;
                        _response.ErrorMenssages = new() { $"Unknown model '{model}'." };
                        return BadRequest(_response);

                }

                // Reached only after a case awaited its save without throwing, so the response is
                // marked successful with status OK only in that case.
                _response.msg = "";
                _response.IsExitoso = true;
                _response.statusCode = HttpStatusCode.OK;

                return Ok(_response);
            }
            catch (Exception)
            {
                _response.IsExitoso = false;
                // On error the client gets a 400 response without the exception's details.
                _response.ErrorMenssages = new() { "The request could not be processed." };
                return BadRequest(_response);
            }
        }


        /// <summary>
        /// id comes from the route and must parse as a long, while model is read from the query
        /// string, for example GET api/Params/GetById/5?model=Cup. A model name that matches no
        /// case leaves data unset by this method and still returns 200.
        /// </summary>
        [HttpGet("GetById/{id}")]
        public async Task<IActionResult> GetById(string model, long id)
        {
            try
            {
                switch (model)
                {
                    case "DocumentType":
                        // Each case puts the entity returned by its repository straight into data,
                        // so the client receives the entity's serialized shape rather than a DTO.
                        var paramsRepo = _serviceProvider.GetRequiredService<IParamRepository<DocumentType>>();
                        DocumentType auxdocType = await paramsRepo.GetById(id);
                        _response.data = auxdocType;
                        break;
                    case "Cup":
                        var paramsRepo2 = _serviceProvider.GetRequiredService<IParamRepository<Cup>>();
                        Cup auxCup = await paramsRepo2.GetById(id);
                        _response.data = auxCup;
                        break;
                    case "Cie10":
                        var paramsRepo3 = _serviceProvider.GetRequiredService<IParamRepository<Cie10>>();
                        Cie10 aux = await paramsRepo3.GetById(id);
                        _response.data = aux;
                        break;
                     case "Ppna":
                        var paramsRepo4 = _serviceProvider.GetRequiredService<IParamRepository<Ppna>>();
                        Ppna aux2 = await paramsRepo4.GetById(id);
                        _response.data = aux2;
                        break;
                    case "CodReasonReference":
                        var paramsRepo5 = _serviceProvider.GetRequiredService<IParamRepository<CodReasonReference>>();
                        CodReasonReference aux3 = await paramsRepo5.GetById(id);
                        _response.data = aux3;
                        break;
                    case "CodReasonNoReference":
                        var paramsRepo6 = _serviceProvider.GetRequiredService<IParamRepository<CodReasonNoReference>>();
                        CodReasonNoReference aux4 = await paramsRepo6.GetById(id);
                        _response.data = aux4;
                        break;
                    case "RemissionStatus":
                        var paramsRepo7 = _serviceProvider.GetRequiredService<IParamRepository<RemissionStatus>>();
                        RemissionStatus aux5 = await paramsRepo7.GetById(id);
                        _response.data = aux5;
                        break;

                }

                // Unlike Save, the success path here sets msg and statusCode but does not set
                // IsExitoso.
                _response.msg = "";
                _response.statusCode = HttpStatusCode.OK;

                return Ok(_response);
            }
            catch (Exception)
            {
                _response.IsExitoso = false;
                _response.ErrorMenssages = new() { "The request could not be processed." };
                return BadRequest(_response);
            }
        }

        /// <summary>
        /// Page and rows default to 1 and 10 and searchTerm to empty, for example GET
        /// api/Params/getAll?model=Cie10&amp;page=2&amp;rows=20. Unknown model names behave as in
        /// GetById: 200 comes back with data and totalRecords not set by this method.
        /// </summary>
        [HttpGet("getAll")]
        public async Task<IActionResult> GetAll(string model, int page = 1, int rows = 10, string searchTerm = "")
        {
            try
            {
                switch (model)
                {
                    case "DocumentType": 
                        var paramsRepo= _serviceProvider.GetRequiredService<IParamRepository<DocumentType>>();
                        // Every case passes the same two lambdas. Only rows whose Status is true
                        // are considered, and Filter_Column is the member handed to the repository
                        // along with searchTerm.
                        var auxDocType = await paramsRepo.GetAll(page, rows, searchTerm, r => r.Status == true,
                     m => m.Filter_Column);
                        // data holds the returned page and totalRecords holds the count the
                        // repository reports. The client divides that count by rows, rounding up,
                        // to get a page count: 45 records at 10 rows give 5 pages.
                        _response.data = auxDocType.data;
                        _response.totalRecords = auxDocType.totalRecords;

                        break;
                    case "Cup":
                        var paramsRepo2 = _serviceProvider.GetRequiredService<IParamRepository<Cup>>();
                        var aux = await paramsRepo2.GetAll(page, rows, searchTerm, r => r.Status == true,
                     m => m.Filter_Column);
                        _response.data = aux.data;
                        _response.totalRecords = aux.totalRecords;

                        break;
                    case "Cie10":
                        var paramsRepo3 = _serviceProvider.GetRequiredService<IParamRepository<Cie10>>();
                        var aux2 = await paramsRepo3.GetAll(page, rows, searchTerm, r => r.Status == true,
                     m => m.Filter_Column);
                        _response.data = aux2.data;
                        _response.totalRecords = aux2.totalRecords;

                        break;
                    case "Ppna":
                        var paramsRepo4 = _serviceProvider.GetRequiredService<IParamRepository<Ppna>>();
                        var aux3 = await paramsRepo4.GetAll(page, rows, searchTerm, r => r.Status == true,
                     m => m.Filter_Column);
                        _response.data = aux3.data;
                        _response.totalRecords = aux3.totalRecords;

                        break;
                    case "CodReasonReference":
                        var paramsRepo5 = _serviceProvider.GetRequiredService<IParamRepository<CodReasonReference>>();
                        var aux4 = await paramsRepo5.GetAll(page, rows, searchTerm, r => r.Status == true,
                     m => m.Filter_Column);
                        _response.data = aux4.data;
                        _response.totalRecords = aux4.totalRecords;

                        break;
                    case "CodReasonNoReference":
                        var paramsRepo6 = _serviceProvider.GetRequiredService<IParamRepository<CodReasonNoReference>>();
                        var aux5 = await paramsRepo6.GetAll(page, rows, searchTerm, r => r.Status == true,
                     m => m.Filter_Column);
                        _response.data = aux5.data;
                        _response.totalRecords = aux5.totalRecords;

                        break;
                    case "RemissionStatus":
                        var paramsRepo7 = _serviceProvider.GetRequiredService<IParamRepository<RemissionStatus>>();
                        var aux6 = await paramsRepo7.GetAll(page, rows, searchTerm, r => r.Status == true,
                     m => m.Filter_Column);
                        _response.data = aux6.data;
                        _response.totalRecords = aux6.totalRecords;

                        break;

                }
                
                _response.msg = "";
                _response.statusCode = HttpStatusCode.OK;

                return Ok(_response);
            }
            catch (Exception)
            {
                // Any failure inside a case, including a repository exception, replaces the
                // outcome with a fixed 400 message and no exception details.
                _response.IsExitoso = false;
                _response.ErrorMenssages = new() { "The request could not be processed." };
                return BadRequest(_response);
            }
        }

    }
}
