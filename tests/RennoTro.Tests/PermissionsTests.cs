/*
 * Checks that api/Permissions returns an empty list before any rows exist. It then writes two
 * Permission rows straight through RemissionContext and expects them back by name, in insertion
 * order, with only id and name fields.
 */
using DataLayer;
using Domain.Models;
using Microsoft.Extensions.DependencyInjection;

namespace RennoTro.Tests
{
    [Collection("api")]
    public class PermissionsTests
    {
        private readonly ApiFactory _api;

        public PermissionsTests(ApiFactory api)
        {
            _api = api;
        }

        [Fact]
        public async Task ListsEveryPermissionAsIdAndName()
        {
            var client = _api.Client();
            var empty = await ApiFactory.Json(client.GetAsync("api/Permissions"));
            // This assertion needs the Permissions set to be empty when the test starts.
            Assert.Equal(0, empty.GetProperty("data").GetArrayLength());

            // The context comes from a new scope, so it is disposed right after SaveChanges.
            using (var scope = _api.Services.CreateScope())
            {
                var context = scope.ServiceProvider.GetRequiredService<RemissionContext>();
                context.Permissions.AddRange(new Permission { Name = "references.create", GuardName = "web" },
                    new Permission { Name = "patients.view", GuardName = "web" });
                context.SaveChanges();
            }

            var data = (await ApiFactory.Json(client.GetAsync("api/Permissions"))).GetProperty("data");
            Assert.Equal(new[] { "references.create", "patients.view" }, data.EnumerateArray().Select(p => p.GetProperty("name").GetString()));
            // Each item must carry exactly id and name, in that order; GuardName is not part of
            // the output.
            Assert.Equal(new[] { "id", "name" }, data[0].EnumerateObject().Select(p => p.Name));
        }
    }
}
