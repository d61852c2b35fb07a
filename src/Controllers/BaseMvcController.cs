/*
 * Abstract base for MVC controllers, where the Authorize attribute makes actions require a
 * signed-in user by default. Helpers read the caller's name and numeric id from the current claims
 * principal, returning null or 0 when the caller is unauthenticated, and get the client IP through
 * a web helper resolved from the engine container.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System;
using RALVAVEX.Core;
using RALVAVEX.Core.Infrastructure;
using System.Security.Claims;
using RALVAVEX.Web.Core;

namespace RALVAVEX.Web.Mvc.Controllers
{
    [Authorize]
    public abstract class BaseMvcController : Controller
    {
        /// <summary>
        /// ユーザ名
        /// </summary>
        protected string UserName
        {
            get
            {
                if (User.Identity.IsAuthenticated)
                {
                    // A "userName" claim, matched case-insensitively, wins over the identity name.
                    return User.FindFirst(a => a.Type.Equals("userName", StringComparison.OrdinalIgnoreCase))?.Value ?? User.Identity.Name;
                }

                return null;
            }
        }

        /// <summary>
        /// クライアントIP
        /// </summary>
        [NonAction]
        protected string GetIP()
        {
            return EngineContext.Current.Resolve<IWebHelper>().GetCurrentIpAddress();
        }


        #region インスタンス変数

        int UserId
        {
            get
            {
                if (User.Identity.IsAuthenticated)
                {
                    return User.Identity.GetUserId<int>();
                }

                return 0;
            }
        }

        #endregion

    }
}
