/*
 * Signs users in and out with ASP.NET Core cookie authentication and rebuilds the current user
 * from the request's auth cookie. SignIn turns a UserModel into claims for ID, name and an
 * optional email, issues the auth ticket, and also writes two plain UserName and UserEmail
 * cookies. GetAuthenticatedUser reads the ticket back into a new UserModel, and SignOut deletes
 * those cookies and the ticket. All three share _cachedUser, so a lookup after SignIn on the same
 * instance returns the model passed to SignIn without touching cookies.
 */
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authentication.Cookies;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using RALVAVEX.Core.Consts;
using RALVAVEX.Core.Extensions;
using RALVAVEX.Utility;
using RALVAVEX.Utility.Helpers;
using RALVAVEX.Web.Core;
using RALVAVEX.Web.Mvc.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Claims;
using System.Text.Json;
using System.Threading.Tasks;

namespace RALVAVEX.Web.Mvc.Authentication
{
    /// <summary>
    /// Represents service using cookie authentication
    /// </summary>
    public class RALVAVEXAuthenticationService : IOHLAuthenticationService
    {
        #region Fields

        private readonly IHttpContextAccessor _httpContextAccessor;
        /// <summary>
        /// Set by SignIn and by a successful GetAuthenticatedUser, cleared by SignOut; it lasts as
        /// long as this service instance.
        /// </summary>
        private UserModel _cachedUser;

        #endregion

        #region Ctor

        public RALVAVEXAuthenticationService(IHttpContextAccessor httpContextAccessor)
        {
            this._httpContextAccessor = httpContextAccessor;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Retrieve authenticated user
        /// </summary>
        public UserModel GetAuthenticatedUser()
        {
            if (_cachedUser != null)
                return _cachedUser;

            // On failure nothing is cached and null is returned, so every later call authenticates
            // again.
            var authResult = _httpContextAccessor.HttpContext.AuthenticateAsync(CookieAuthenticationDefaults.AuthenticationScheme).Result;
            if (!authResult.Succeeded) return null;

            //retrieve user with cookie value
            var user = new UserModel();
            // The identity carries the NameIdentifier, Name and optional Email claims that SignIn
            // writes.
            var identity = authResult.Principal.Identity;
            user.Name = identity.Name;
            user.ID = identity.GetUserId<long>();
            user.Email = identity.GetClaimValue(ClaimTypes.Email);
            _cachedUser = user;

            return _cachedUser;
        }

        /// <summary>
        /// Sign in
        /// </summary>
        /// <param name="user">User</param>
        /// <param name="isPersistent">Whether the authentication session is persisted across multiple requests</param>
        public virtual async Task SignIn(UserModel user, bool isPersistent)
        {
            if (user == null)
            {
                throw new RALVAVEXException(AppErrorCode.SignInError.ToInt(), "登录失败.user对象不能为空");
            }

            //create claims for user's username and role
            var claims = new List<Claim>();

            claims.Add(new Claim(ClaimTypes.NameIdentifier, user.ID.ToString(), ClaimValueTypes.Integer64, CookieAuthenticationDefaults.AuthenticationScheme));

            claims.Add(new Claim(ClaimTypes.Name, user.Name, ClaimValueTypes.String, CookieAuthenticationDefaults.AuthenticationScheme));

            // The email claim is added only when the address is non-blank and passes
            // CommonHelper.IsValidEmail; otherwise the identity has no email claim.
            if (!string.IsNullOrWhiteSpace(user.Email) && CommonHelper.IsValidEmail(user.Email))
            {
                claims.Add(new Claim(ClaimTypes.Email, user.Email, ClaimValueTypes.String, CookieAuthenticationDefaults.AuthenticationScheme));
            }

            var claimsIdentity = new ClaimsIdentity(claims, CookieAuthenticationDefaults.AuthenticationScheme);

            // The ticket expires one day after issue whatever isPersistent is; isPersistent only
            // decides whether the cookie outlives the browser session.
            var authProps = new AuthenticationProperties
            {
                IsPersistent = isPersistent,
                IssuedUtc = DateTime.UtcNow,
                ExpiresUtc = DateTime.UtcNow.AddDays(1)
            };

            await _httpContextAccessor.HttpContext.SignInAsync(CookieAuthenticationDefaults.AuthenticationScheme, new ClaimsPrincipal(claimsIdentity), authProps);
            // These cookies sit apart from the auth ticket; a null email is written as an empty
            // value.
            _httpContextAccessor.HttpContext.Response.Cookies.Append("UserName", user.Name);
            _httpContextAccessor.HttpContext.Response.Cookies.Append("UserEmail", user.Email ?? string.Empty);

            //cache user
            _cachedUser = user;
        }

        /// <summary>
        /// Sign out
        /// </summary>
        public virtual async Task SignOut()
        {
            // Clearing the cache first means a later GetAuthenticatedUser on this instance cannot
            // return the signed-out user from memory.
            _cachedUser = null;
            _httpContextAccessor.HttpContext.Response.Cookies.Delete("UserName");
            _httpContextAccessor.HttpContext.Response.Cookies.Delete("UserEmail");
            await _httpContextAccessor.HttpContext.SignOutAsync(CookieAuthenticationDefaults.AuthenticationScheme);
        }

        #endregion
    }
}
