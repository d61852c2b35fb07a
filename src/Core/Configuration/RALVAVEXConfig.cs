namespace RALVAVEX.Core.Configuration
{
    /// <summary>
    /// Application settings handed to every dependency registrar.
    /// </summary>
    public class RALVAVEXConfig
    {
    }
}
