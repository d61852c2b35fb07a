namespace RALVAVEX.Core.Consts
{
    /// <summary>
    /// Error codes carried by RALVAVEXException.
    /// </summary>
    public enum AppErrorCode
    {
        SignInError = 1
    }
}
