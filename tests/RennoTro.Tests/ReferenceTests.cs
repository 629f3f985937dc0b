/*
 * Drives the reference endpoints of two controllers with the same theories, each case pairing a
 * route name with its reason catalog. NewBody creates a new patient plus new Cie10, Cup and reason
 * catalog entries, so each test searches only its own rows by the patient's document. Guardar
 * saves through a client built for a chosen user id, while the other calls use the client made in
 * the constructor. A body with id 0 inserts a row, and writing a row's id back into the body turns
 * the next save into an update.
 */
using System.Net.Http.Json;
using System.Text.Json;

namespace RennoTro.Tests
{
    /// <summary>
    /// The same jobs through ReferenceController and ReferenceAgaintsController.
    /// </summary>
    [Collection("api")]
    public class ReferenceTests
    {
        /// <summary>
        /// Reference carries its reason under cod_reason_reference_id, and ReferenceAgaints carries
        /// it under cod_reason_no_reference_id, as NewBody picks.
        /// </summary>
        public static TheoryData<string, string> Controllers = new()
        {
            { "Reference", "CodReasonReference" },
            { "ReferenceAgaints", "CodReasonNoReference" },
        };

        private readonly ApiFactory _api;
        private readonly HttpClient _client;

        public ReferenceTests(ApiFactory api)
        {
            _api = api;
            _client = api.Client();
        }

        /// <summary>A body for a new row of a new patient, whose document is the second item.</summary>
        private async Task<(Dictionary<string, object>, string)> NewBody(string reason)
        {
            var document = ApiFactory.Unique();
            var patient = await PatientTests.SavePatient(_client, document, "Ana");
            // A Dictionary is used so tests can overwrite id or observation, or add
            // remission_status_id, between saves. The id is stored boxed as a long, which the
            // later (long) casts rely on.
            var body = new Dictionary<string, object>
            {
                ["id"] = 0L,
                ["patient_id"] = patient.GetProperty("id").GetInt64(),
                ["cie10_id"] = await ApiFactory.SaveCatalog(_client, "Cie10", ApiFactory.Unique()),
                ["cup_id"] = await ApiFactory.SaveCatalog(_client, "Cup", ApiFactory.Unique()),
                [reason == "CodReasonReference" ? "cod_reason_reference_id" : "cod_reason_no_reference_id"] =
                    await ApiFactory.SaveCatalog(_client, reason, ApiFactory.Unique()),
                ["observation"] = "observation",
            };
            return (body, document);
        }

        /// <summary>
        /// Saves with a client made for userId, 7 unless given, so a test can check which user a
        /// row records.
        /// </summary>
        private Task<JsonElement> Guardar(string controller, Dictionary<string, object> body, long userId = 7)
        {
            return ApiFactory.Post(_api.Client(userId), $"api/{controller}/Guardar", body);
        }

        private async Task<JsonElement> Search(string controller, string document)
        {
            // Page 1 with 10 rows holds every match, since no test saves more than two rows for
            // one document.
            var response = await ApiFactory.Json(_client.GetAsync($"api/{controller}/References?page=1&rows=10&searchTerm={document}"));
            return response.GetProperty("data");
        }

        private async Task<long> NewStatus()
        {
            return await ApiFactory.SaveCatalog(_client, "RemissionStatus", ApiFactory.Unique());
        }

        [Theory]
        [MemberData(nameof(Controllers))]
        public async Task GuardarStoresTheTokensUserAndUpdatesTheRowOfItsId(string controller, string reason)
        {
            var (body, document) = await NewBody(reason);
            Assert.True((await Guardar(controller, body, userId: 41)).GetProperty("isExitoso").GetBoolean());
            var row = (await Search(controller, document)).GetProperty("data")[0];
            // The row saved by user 41 must report userId 41.
            Assert.Equal(41, row.GetProperty("userId").GetInt64());

            // With its own id the body now updates that row. The Single assertion below shows no
            // row was added, and userId changes to the later caller's 42.
            body["id"] = row.GetProperty("id").GetInt64();
            body["observation"] = "seen";
            await Guardar(controller, body, userId: 42);
            var rows = (await Search(controller, document)).GetProperty("data");
            Assert.Equal(42, Assert.Single(rows.EnumerateArray()).GetProperty("userId").GetInt64());
            Assert.Equal("seen", rows[0].GetProperty("observation").GetString());
        }

        [Theory]
        [MemberData(nameof(Controllers))]
        public async Task PendingListsRowsWithoutAStatusOldestFirst(string controller, string reason)
        {
            var (body, document) = await NewBody(reason);
            // Posting the same id-0 body twice inserts two rows for the same patient.
            await Guardar(controller, body);
            await Guardar(controller, body);
            var ids = (await Search(controller, document)).GetProperty("data").EnumerateArray().Select(r => r.GetProperty("id").GetInt64()).ToList();
            // The second row is given a status, so only the first, still without one, is expected
            // in the pending list.
            body["id"] = ids[1];
            body["remission_status_id"] = await NewStatus();
            await Guardar(controller, body);

            var pending = (await ApiFactory.Json(_client.GetAsync($"api/{controller}/ReferencesPending"))).GetProperty("data").EnumerateArray().ToList();
            Assert.Contains(pending, r => r.GetProperty("id").GetInt64() == ids[0]);
            Assert.DoesNotContain(pending, r => r.GetProperty("id").GetInt64() == ids[1]);
            // Comparing createdAt with its sorted copy checks that the list runs oldest first.
            Assert.Equal(pending.Select(r => r.GetProperty("createdAt").GetDateTime()).Order(), pending.Select(r => r.GetProperty("createdAt").GetDateTime()));
            Assert.Equal(document, pending.First(r => r.GetProperty("id").GetInt64() == ids[0]).GetProperty("patient").GetProperty("document").GetString());
        }

        [Theory]
        [MemberData(nameof(Controllers))]
        public async Task ReferenceByIdGivesTheRowWithItsNavigations(string controller, string reason)
        {
            var (body, document) = await NewBody(reason);
            body["remission_status_id"] = await NewStatus();
            await Guardar(controller, body);
            var id = (await Search(controller, document)).GetProperty("data")[0].GetProperty("id").GetInt64();

            var row = (await ApiFactory.Json(_client.GetAsync($"api/{controller}/ReferenceById?Id={id}"))).GetProperty("data");
            Assert.Equal(document, row.GetProperty("patient").GetProperty("document").GetString());
            // The reason navigation is the catalog name with a lowercase first letter, so
            // "CodReasonReference" becomes "codReasonReference". Each listed navigation must be a
            // JSON object, not null.
            foreach (var navigation in new[] { "cie10", "cup", "remissionStatus", char.ToLower(reason[0]) + reason[1..] })
            {
                Assert.Equal(JsonValueKind.Object, row.GetProperty(navigation).ValueKind);
            }
        }

        [Theory]
        [MemberData(nameof(Controllers))]
        public async Task ReferencesGivesTheRowsOfThePatientSearched(string controller, string reason)
        {
            var (body, document) = await NewBody(reason);
            await Guardar(controller, body);
            await Guardar(controller, body);
            // A third row for another new patient must not show up in the search for the first
            // patient's document.
            await Guardar(controller, (await NewBody(reason)).Item1);

            var page = await Search(controller, document);
            Assert.Equal(2, page.GetProperty("totalRecords").GetInt32());
            // body["patient_id"] holds a boxed long, so it is cast back before comparing.
            Assert.All(page.GetProperty("data").EnumerateArray(), r => Assert.Equal((long)body["patient_id"], r.GetProperty("patientId").GetInt64()));
        }

        [Theory]
        [MemberData(nameof(Controllers))]
        public async Task ValidateRefIsFalseWhenThePatientHasThatCupPending(string controller, string reason)
        {
            var (body, document) = await NewBody(reason);
            // ValidateRef is true before any row exists for this patient and cup. It is false once
            // one is saved without a status, and true again when the body carries that row's own
            // id, so the row being edited does not count against itself.
            Assert.True((await ApiFactory.Post(_client, $"api/{controller}/ValidateRef", body)).GetProperty("data").GetBoolean());
            await Guardar(controller, body);
            Assert.False((await ApiFactory.Post(_client, $"api/{controller}/ValidateRef", body)).GetProperty("data").GetBoolean());

            body["id"] = (await Search(controller, document)).GetProperty("data")[0].GetProperty("id").GetInt64();
            Assert.True((await ApiFactory.Post(_client, $"api/{controller}/ValidateRef", body)).GetProperty("data").GetBoolean());
        }

        /// <summary>Saves two rows with a new status and one without; returns the status.</summary>
        private async Task<long> TwoRowsWithANewStatus(string controller, string reason)
        {
            var (body, _) = await NewBody(reason);
            // The first row has no status, so only the two rows saved after it match the returned
            // status.
            await Guardar(controller, body);
            body["remission_status_id"] = await NewStatus();
            await Guardar(controller, body);
            await Guardar(controller, body);
            return (long)body["remission_status_id"];
        }

        [Theory]
        [MemberData(nameof(Controllers))]
        public async Task ReferencesReportFiltersByStatusAndDays(string controller, string reason)
        {
            var status = await TwoRowsWithANewStatus(controller, reason);
            // Dates are sent as yyyy-MM-dd, and rows saved moments ago fall within a range of
            // today to today.
            var today = DateTime.Today.ToString("yyyy-MM-dd");
            var tomorrow = DateTime.Today.AddDays(1).ToString("yyyy-MM-dd");
            // rows = 1 limits the page to one item while totalRecords still counts both matching
            // rows.
            var report = (await ApiFactory.Post(_client, $"api/{controller}/ReferencesReport",
                new { remission_status_id = status, start_date = today, end_date = today, rows = 1 })).GetProperty("data");
            Assert.Equal(2, report.GetProperty("totalRecords").GetInt32());
            Assert.Single(report.GetProperty("data").EnumerateArray());

            var later = (await ApiFactory.Post(_client, $"api/{controller}/ReferencesReport",
                new { remission_status_id = status, start_date = tomorrow })).GetProperty("data");
            Assert.Equal(0, later.GetProperty("totalRecords").GetInt32());
        }

        [Theory]
        [MemberData(nameof(Controllers))]
        public async Task ExportGivesEveryRowOfTheReportUnpaged(string controller, string reason)
        {
            var status = await TwoRowsWithANewStatus(controller, reason);
            // Even with rows = 1 the export must return both matching rows, so paging is not
            // applied to it.
            var export = await ApiFactory.Post(_client, $"api/{controller}/ExportAllReferencesReport", new { remission_status_id = status, rows = 1 });
            Assert.Equal(2, export.GetProperty("data").GetArrayLength());
        }

        [Fact]
        public async Task GuardarWithAnUnknownPatientIsABadRequest()
        {
            // Only the Reference controller is checked here, and 999999 is taken as a patient id
            // that no row has.
            var (body, _) = await NewBody("CodReasonReference");
            body["patient_id"] = 999999L;
            await ApiFactory.AssertBadRequest(_client.PostAsJsonAsync("api/Reference/Guardar", body));
        }
    }
}
