using System;

namespace VRPlayer.Utils
{
    public static class EnumExtensions
    {
        /// <summary>
        /// The enum value named by the string, or fallback when it names none.
        /// </summary>
        public static T TryParseEnum<T>(this string value, T fallback) where T : struct
        {
            T result;
            if (!string.IsNullOrEmpty(value) && Enum.TryParse(value, out result) && Enum.IsDefined(typeof(T), result))
            {
                return result;
            }
            return fallback;
        }
    }
}
