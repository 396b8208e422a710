/*
 * Answers yes-or-no questions about the device's language, each method reading
 * Application.systemLanguage afresh on every call.
 */
using UnityEngine;

namespace VRPlayer.Utils
{
    /// <summary>
    /// The device language, from Application.systemLanguage.
    /// </summary>
    public static class LocaleLuaguageUtils
    {
        public static bool isCN()
        {
            SystemLanguage language = Application.systemLanguage;
            // Chinese counts in all three forms Unity reports, so plain, Simplified and
            // Traditional settings all give true.
            return language == SystemLanguage.Chinese || language == SystemLanguage.ChineseSimplified || language == SystemLanguage.ChineseTraditional;
        }

        public static bool isJA()
        {
            return Application.systemLanguage == SystemLanguage.Japanese;
        }

        public static bool isKO()
        {
            return Application.systemLanguage == SystemLanguage.Korean;
        }

        public static bool isFR()
        {
            return Application.systemLanguage == SystemLanguage.French;
        }

        /// <summary>
        /// German is tested here; any language not listed, including SystemLanguage.Unknown, gives
        /// false from every method.
        /// </summary>
        public static bool isGE()
        {
            return Application.systemLanguage == SystemLanguage.German;
        }
    }
}
