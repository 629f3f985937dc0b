/*
 * Exercises the Patient endpoints over HTTP: saving and then updating a patient, fetching one by
 * id with its document type, paged searching by document or by name, and rejecting an unknown
 * document type. SavePatient is public and static so ReferenceTests can create patients through
 * the same route. Each call to it first stores a new DocumentType catalog entry and then posts the
 * patient with that type.
 */
using System.Net.Http.Json;
using System.Text.Json;

namespace RennoTro.Tests
{
    /// <summary>
    /// xUnit runs the tests of one collection one at a time, and the ApiFactory passed to the
    /// constructor is shared across the "api" collection.
    /// </summary>
    [Collection("api")]
    public class PatientTests
    {
        private readonly HttpClient _client;

        public PatientTests(ApiFactory api)
        {
            _client = api.Client();
        }

        /// <summary>Saves a patient of a new document type and returns the response's data.</summary>
        public static async Task<JsonElement> SavePatient(HttpClient client, string document, string name, long id = 0)
        {
            var documentTypeId = await ApiFactory.SaveCatalog(client, "DocumentType", ApiFactory.Unique());
            // An id of 0 asks for a new row, while passing an earlier id updates that row, as the
            // first test checks.
            var response = await ApiFactory.Post(client, "api/Patient/Guardar", new
            {
                id, document_type_id = documentTypeId, document, name, last_name = "Diaz", birth_date = "1990-05-01", phone = "300"
            });
            return response.GetProperty("data");
        }

        [Fact]
        public async Task GuardarAddsAPatientThenUpdatesTheSameRow()
        {
            var document = ApiFactory.Unique();
            var saved = await SavePatient(_client, document, "Ana");
            // filter_Column joins document, name and last name, so document "abc" with name "Ana"
            // gives "abc - Ana Diaz".
            Assert.Equal(document + " - Ana Diaz", saved.GetProperty("filter_Column").GetString());

            var id = saved.GetProperty("id").GetInt64();
            // The same document is saved again with the returned id, and the test expects the same
            // id back rather than a new row.
            var updated = await SavePatient(_client, document, "Maria", id);
            Assert.Equal(id, updated.GetProperty("id").GetInt64());
            Assert.Equal(document + " - Maria Diaz", updated.GetProperty("filter_Column").GetString());
        }

        [Fact]
        public async Task PatientByIdGivesThePatientWithItsDocumentType()
        {
            var saved = await SavePatient(_client, ApiFactory.Unique(), "Luis");
            var id = saved.GetProperty("id").GetInt64();
            var patient = (await ApiFactory.Json(_client.GetAsync($"api/Patient/PatientById?Id={id}"))).GetProperty("data");
            Assert.Equal("Luis", patient.GetProperty("name").GetString());
            Assert.Equal(saved.GetProperty("documentTypeId").GetInt64(), patient.GetProperty("documentType").GetProperty("id").GetInt64());
        }

        [Fact]
        public async Task PatientsSearchesByDocumentAndByName()
        {
            var document = ApiFactory.Unique();
            var name = ApiFactory.Unique();
            // The suffixes "1" and "2" make both documents start with the same value, so a search
            // by that value matches both patients.
            await SavePatient(_client, document + "1", "Ana");
            await SavePatient(_client, document + "2", name);

            // rows=1 limits the page to one item while totalRecords still counts both matches, and
            // the test expects the "1" document first.
            var byDocument = (await ApiFactory.Json(_client.GetAsync($"api/Patient/Patients?page=1&rows=1&searchTerm={document}"))).GetProperty("data");
            Assert.Equal(2, byDocument.GetProperty("totalRecords").GetInt32());
            Assert.Equal(document + "1", Assert.Single(byDocument.GetProperty("data").EnumerateArray()).GetProperty("document").GetString());

            // The name value is used for one patient only, so this search must return exactly that
            // one.
            var byName = (await ApiFactory.Json(_client.GetAsync($"api/Patient/Patients?searchTerm={name}"))).GetProperty("data");
            Assert.Equal(document + "2", Assert.Single(byName.GetProperty("data").EnumerateArray()).GetProperty("document").GetString());
        }

        [Fact]
        public async Task GuardarWithAnUnknownDocumentTypeIsABadRequest()
        {
            // 999999 is taken as a document type id that no row has.
            await ApiFactory.AssertBadRequest(_client.PostAsJsonAsync("api/Patient/Guardar",
                new { id = 0, document_type_id = 999999, document = "1", name = "X" }));
        }
    }
}
