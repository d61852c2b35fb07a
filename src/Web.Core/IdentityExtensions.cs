using System;
using System.Globalization;
using System.Security.Claims;
using System.Security.Principal;

namespace RALVAVEX.Web.Core
{
    public static class IdentityExtensions
    {
        /// <summary>
        /// The user id claim converted to T
        /// </summary>
        public static T GetUserId<T>(this IIdentity identity)
        {
            var value = identity.GetClaimValue(ClaimTypes.NameIdentifier);
            return value == null ? default : (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The value of a claim, or null when the identity lacks it
        /// </summary>
        public static string GetClaimValue(this IIdentity identity, string claimType)
        {
            return (identity as ClaimsIdentity)?.FindFirst(claimType)?.Value;
        }
    }
}
