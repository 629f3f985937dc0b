using System.Net;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json;
using DataLayer;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.IdentityModel.JsonWebTokens;
using Microsoft.IdentityModel.Tokens;
using MySqlConnector;

namespace RennoTro.Tests
{
    /// <summary>
    /// The program on a database of its own, remission_test, dropped and created again once per run.
    /// </summary>
    public class ApiFactory : WebApplicationFactory<Program>
    {
        private readonly IConfiguration _settings = new ConfigurationBuilder().AddJsonFile("appsettings.json").Build();
        private readonly string _connection;

        public ApiFactory()
        {
            var connection = new MySqlConnectionStringBuilder(_settings.GetConnectionString("DefaultConnection"));
            connection.Database += "_test";
            _connection = connection.ConnectionString;
            using var scope = Services.CreateScope();
            var database = scope.ServiceProvider.GetRequiredService<RemissionContext>().Database;
            database.EnsureDeleted();
            database.EnsureCreated();
        }

        protected override void ConfigureWebHost(IWebHostBuilder builder)
        {
            builder.UseSetting("ConnectionStrings:DefaultConnection", _connection);
        }

        public string Token(long userId, string key = null, int hours = 1)
        {
            return new JsonWebTokenHandler().CreateToken(new SecurityTokenDescriptor
            {
                Claims = new Dictionary<string, object> { ["id"] = userId.ToString() },
                NotBefore = DateTime.UtcNow.AddHours(-2),
                Expires = DateTime.UtcNow.AddHours(hours),
                SigningCredentials = new SigningCredentials(
                    new SymmetricSecurityKey(Encoding.UTF8.GetBytes(key ?? _settings["Jwt:Key"])), SecurityAlgorithms.HmacSha256)
            });
        }

        public HttpClient Client(long userId = 7)
        {
            var client = CreateClient();
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", Token(userId));
            return client;
        }

        public static async Task<JsonElement> Json(Task<HttpResponseMessage> request)
        {
            return await (await request).Content.ReadFromJsonAsync<JsonElement>();
        }

        public static Task<JsonElement> Post(HttpClient client, string url, object body)
        {
            return Json(client.PostAsJsonAsync(url, body));
        }

        /// <summary>Saves a catalog entry through api/Params/Save and returns its id.</summary>
        public static async Task<long> SaveCatalog(HttpClient client, string model, string name, long id = 0)
        {
            var jsonData = JsonSerializer.Serialize(new { id, name, code = name, short_name = name });
            await Post(client, "api/Params/Save", new { model, jsonData });
            var page = await Json(client.GetAsync($"api/Params/getAll?model={model}&searchTerm={name}"));
            return page.GetProperty("data")[0].GetProperty("id").GetInt64();
        }

        public static async Task AssertBadRequest(Task<HttpResponseMessage> request)
        {
            var response = await request;
            Assert.Equal(HttpStatusCode.BadRequest, response.StatusCode);
            var body = await response.Content.ReadFromJsonAsync<JsonElement>();
            Assert.False(body.GetProperty("isExitoso").GetBoolean());
            Assert.DoesNotContain("Exception", body.GetProperty("errorMenssages")[0].GetString());
        }

        public static string Unique()
        {
            return Guid.NewGuid().ToString("N")[..10];
        }
    }

    [CollectionDefinition("api")]
    public class ApiCollection : ICollectionFixture<ApiFactory>
    {
    }
}
