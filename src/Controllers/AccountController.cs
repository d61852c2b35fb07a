using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using RALVAVEX.Web.Mvc.Authentication;
using RALVAVEX.Web.Mvc.Models;
using System.Threading.Tasks;

namespace RALVAVEX.Web.Mvc.Controllers
{
    /// <summary>
    /// Signs users in and out and shows the signed-in user.
    /// </summary>
    public class AccountController : BaseMvcController
    {
        #region Fields

        private readonly IOHLAuthenticationService _authenticationService;

        #endregion

        #region Ctor

        public AccountController(IOHLAuthenticationService authenticationService)
        {
            this._authenticationService = authenticationService;
        }

        #endregion

        #region Methods

        /// <summary>
        /// The signed-in user, its user name and the client IP
        /// </summary>
        public IActionResult Index()
        {
            return Json(new { user = _authenticationService.GetAuthenticatedUser(), userName = UserName, ip = GetIP() });
        }

        /// <summary>
        /// Sign in
        /// </summary>
        [HttpPost]
        [AllowAnonymous]
        public async Task<IActionResult> Login(UserModel user, bool isPersistent)
        {
            await _authenticationService.SignIn(user, isPersistent);
            return Json(user);
        }

        /// <summary>
        /// Sign out
        /// </summary>
        [HttpPost]
        public async Task<IActionResult> Logout()
        {
            await _authenticationService.SignOut();
            return Ok();
        }

        #endregion
    }
}
