using System.Net;
using System.Net.Http.Headers;

namespace RennoTro.Tests
{
    [Collection("api")]
    public class AuthTests
    {
        private readonly ApiFactory _api;

        public AuthTests(ApiFactory api)
        {
            _api = api;
        }

        [Fact]
        public async Task AuthorizeEndpointNeedsAValidTokenSignedWithTheKey()
        {
            var client = _api.CreateClient();
            Assert.Equal(HttpStatusCode.Unauthorized, (await client.GetAsync("api/Permissions")).StatusCode);
            Assert.Equal(HttpStatusCode.Unauthorized, (await client.GetAsync("api/ReferenceAgaints/ReferencesPending")).StatusCode);

            Assert.Equal(HttpStatusCode.OK, (await _api.Client().GetAsync("api/Permissions")).StatusCode);

            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer",
                _api.Token(7, key: "another-key-that-the-api-does-not-know-0123456789abcdef"));
            Assert.Equal(HttpStatusCode.Unauthorized, (await client.GetAsync("api/Permissions")).StatusCode);

            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", _api.Token(7, hours: -1));
            Assert.Equal(HttpStatusCode.Unauthorized, (await client.GetAsync("api/Permissions")).StatusCode);
        }
    }
}
