/*
 * Contract for signing users in and out and reading the currently authenticated user.
 */
using RALVAVEX.Web.Mvc.Models;
using System.Threading.Tasks;

namespace RALVAVEX.Web.Mvc.Authentication
{
    public interface IOHLAuthenticationService
    {
        Task SignIn(UserModel user, bool isPersistent);

        Task SignOut();

        UserModel GetAuthenticatedUser();
    }
}
