using System;

namespace RALVAVEX.Utility
{
    /// <summary>
    /// An application error with its error code.
    /// </summary>
    public class RALVAVEXException : Exception
    {
        public RALVAVEXException(int code, string message) : base(message)
        {
            this.Code = code;
        }

        public int Code { get; }
    }
}
