using System;

namespace RALVAVEX.Core.Extensions
{
    public static class EnumExtensions
    {
        /// <summary>
        /// The number of an enum value
        /// </summary>
        public static int ToInt(this Enum value)
        {
            return Convert.ToInt32(value);
        }
    }
}
