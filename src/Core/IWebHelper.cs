namespace RALVAVEX.Core
{
    /// <summary>
    /// Facts about the current request.
    /// </summary>
    public interface IWebHelper
    {
        string GetCurrentIpAddress();
    }
}
