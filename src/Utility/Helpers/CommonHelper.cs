using System.Text.RegularExpressions;

namespace RALVAVEX.Utility.Helpers
{
    public static class CommonHelper
    {
        /// <summary>
        /// Whether the text is an e-mail address
        /// </summary>
        public static bool IsValidEmail(string email)
        {
            return email != null && Regex.IsMatch(email.Trim(), @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
        }
    }
}
