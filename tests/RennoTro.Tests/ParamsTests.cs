using System.Net;
using System.Net.Http.Json;
using System.Text.Json;

namespace RennoTro.Tests
{
    [Collection("api")]
    public class ParamsTests
    {
        private readonly HttpClient _client;

        public ParamsTests(ApiFactory api)
        {
            _client = api.Client();
        }

        private Task<JsonElement> Get(string url)
        {
            return ApiFactory.Json(_client.GetAsync(url));
        }

        [Theory]
        [InlineData("DocumentType", "{0} - {0}")]
        [InlineData("Cup", "{0} - {0}")]
        [InlineData("Cie10", "{0} - {0}")]
        [InlineData("Ppna", "{0}")]
        [InlineData("CodReasonReference", "{0}")]
        [InlineData("CodReasonNoReference", "{0}")]
        [InlineData("RemissionStatus", "{0}")]
        public async Task SaveStoresANewEntryThenUpdatesItsRow(string model, string filterColumn)
        {
            var name = ApiFactory.Unique();
            var id = await ApiFactory.SaveCatalog(_client, model, name);
            var stored = (await Get($"api/Params/GetById/{id}?model={model}")).GetProperty("data");
            Assert.Equal(string.Format(filterColumn, name), stored.GetProperty("filter_Column").GetString());
            Assert.True(stored.GetProperty("status").GetBoolean());

            Assert.Equal(id, await ApiFactory.SaveCatalog(_client, model, name + "x", id));
            var page = await Get($"api/Params/getAll?model={model}&searchTerm={name}");
            Assert.Equal(1, page.GetProperty("totalRecords").GetInt32());
            Assert.Equal(name + "x", page.GetProperty("data")[0].GetProperty("name").GetString());
        }

        [Fact]
        public async Task GetAllPagesTheMatchingRowsInIdOrder()
        {
            var prefix = ApiFactory.Unique();
            var ids = new List<long>();
            foreach (var suffix in new[] { "a", "b", "c" })
            {
                ids.Add(await ApiFactory.SaveCatalog(_client, "Cup", prefix + suffix));
            }

            var page = await Get($"api/Params/getAll?model=Cup&page=2&rows=1&searchTerm={prefix}");
            Assert.Equal(3, page.GetProperty("totalRecords").GetInt32());
            Assert.Equal(ids[1], Assert.Single(page.GetProperty("data").EnumerateArray()).GetProperty("id").GetInt64());
        }

        [Fact]
        public async Task ParamsListGivesAtMostFifteenMatchesAndNotFoundForAnUnknownModel()
        {
            var prefix = ApiFactory.Unique();
            for (var i = 0; i < 16; i++)
            {
                await ApiFactory.SaveCatalog(_client, "Cie10", prefix + i.ToString("00"));
            }
            await ApiFactory.SaveCatalog(_client, "Cie10", ApiFactory.Unique());

            var list = await Get($"api/ParamsList/Cie10?filter={prefix}");
            Assert.Equal(15, list.GetArrayLength());
            Assert.All(list.EnumerateArray(), row => Assert.StartsWith(prefix, row.GetProperty("name").GetString()));

            Assert.Equal(HttpStatusCode.NotFound, (await _client.GetAsync("api/ParamsList/Nothing")).StatusCode);
        }

        [Fact]
        public async Task SaveWithoutJsonDataIsABadRequest()
        {
            await ApiFactory.AssertBadRequest(_client.PostAsJsonAsync("api/Params/Save", new { model = "Cup" }));
        }
    }
}
