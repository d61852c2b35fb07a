namespace RALVAVEX.Core.Infrastructure
{
    /// <summary>
    /// Gives access to the application's engine.
    /// </summary>
    public static class EngineContext
    {
        public static RALVAVEXEngine Current { get; } = new RALVAVEXEngine();
    }
}
