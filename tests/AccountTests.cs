/*
 * Runs the whole app in memory and checks sign-in and sign-out end to end over HTTP: a client
 * posts a login form, then reads the signed-in user back from /Account as JSON, relying on the
 * cookies the client keeps between requests. The last test calls the authentication service
 * directly to check its error on a missing user.
 */
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using RALVAVEX.Core.Consts;
using RALVAVEX.Core.Extensions;
using RALVAVEX.Utility;
using RALVAVEX.Web.Mvc.Authentication;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;
using Xunit;

namespace RALVAVEX.Web.Mvc.Tests
{
    public class AccountTests : IClassFixture<WebApplicationFactory<Program>>
    {
        private readonly WebApplicationFactory<Program> _factory;

        public AccountTests(WebApplicationFactory<Program> factory)
        {
            this._factory = factory;
        }

        private async Task<(HttpClient, HttpResponseMessage)> SignIn(string email)
        {
            // Redirects are not followed so the sign-out test can see the 302 that an anonymous
            // request gets.
            var client = _factory.CreateClient(new WebApplicationFactoryClientOptions { AllowAutoRedirect = false });
            // Keys bind by name to the UserModel fields and the isPersistent argument; persistence
            // is why the auth cookie carries an expiry.
            var form = new Dictionary<string, string> { ["ID"] = "42", ["Name"] = "alice", ["Email"] = email, ["isPersistent"] = "true" };
            return (client, await client.PostAsync("/Account/Login", new FormUrlEncodedContent(form)));
        }

        private static async Task<JsonElement> Current(HttpClient client)
        {
            return JsonDocument.Parse(await client.GetStringAsync("/Account")).RootElement;
        }

        [Fact]
        public async Task SignIn_ShowsUserAndSetsCookies()
        {
            var (client, answer) = await SignIn("alice@example.com");
            var cookies = answer.Headers.GetValues("Set-Cookie").ToList();
            Assert.Contains(cookies, c => c.StartsWith(".AspNetCore.Cookies=") && c.Contains("expires="));
            Assert.Contains("UserName=alice; path=/", cookies);
            // The @ in the address is stored percent-encoded as %40.
            Assert.Contains("UserEmail=alice%40example.com; path=/", cookies);

            var current = await Current(client);
            Assert.Equal(42, current.GetProperty("user").GetProperty("id").GetInt64());
            Assert.Equal("alice", current.GetProperty("user").GetProperty("name").GetString());
            Assert.Equal("alice@example.com", current.GetProperty("user").GetProperty("email").GetString());
            Assert.Equal("alice", current.GetProperty("userName").GetString());
        }

        [Fact]
        public async Task SignIn_WithInvalidEmail_LeavesEmailOut()
        {
            var (client, answer) = await SignIn("not-an-email");
            Assert.Equal(HttpStatusCode.OK, answer.StatusCode);
            Assert.Equal(JsonValueKind.Null, (await Current(client)).GetProperty("user").GetProperty("email").ValueKind);
        }

        [Fact]
        public async Task SignOut_RedirectsToLogin()
        {
            var (client, _) = await SignIn("alice@example.com");
            var cookies = (await client.PostAsync("/Account/Logout", null)).Headers.GetValues("Set-Cookie").ToList();
            // A cookie is deleted by resending it empty with an expiry at the Unix epoch.
            Assert.Contains(cookies, c => c.StartsWith("UserName=;") && c.Contains("expires=Thu, 01 Jan 1970"));
            Assert.Contains(cookies, c => c.StartsWith("UserEmail=;") && c.Contains("expires=Thu, 01 Jan 1970"));
            var answer = await client.GetAsync("/Account");
            // Index lacks AllowAnonymous, so once the auth cookie is gone the cookie scheme
            // challenges with a redirect to its default login path.
            Assert.Equal(HttpStatusCode.Redirect, answer.StatusCode);
            Assert.Equal("/Account/Login", answer.Headers.Location.AbsolutePath);
        }

        [Fact]
        public async Task SignIn_WithoutUser_Throws()
        {
            // The service is resolved from a fresh scope, outside any HTTP request.
            using var scope = _factory.Services.CreateScope();
            var service = scope.ServiceProvider.GetRequiredService<IOHLAuthenticationService>();
            var ex = await Assert.ThrowsAsync<RALVAVEXException>(() => service.SignIn(null, false));
            // ToInt turns SignInError into 1, the code the exception must carry.
            Assert.Equal(AppErrorCode.SignInError.ToInt(), ex.Code);
        }
    }
}
