using Microsoft.AspNetCore.Http;

namespace RALVAVEX.Core
{
    /// <summary>
    /// Reads facts about the current request through IHttpContextAccessor.
    /// </summary>
    public class WebHelper : IWebHelper
    {
        private readonly IHttpContextAccessor _httpContextAccessor;

        public WebHelper(IHttpContextAccessor httpContextAccessor)
        {
            this._httpContextAccessor = httpContextAccessor;
        }

        /// <summary>
        /// The remote address of the current request
        /// </summary>
        public string GetCurrentIpAddress()
        {
            return _httpContextAccessor.HttpContext?.Connection.RemoteIpAddress?.ToString();
        }
    }
}
