using UnityEngine;
using UnityEngine.UI;
using VRPlayer.i18n;

namespace VRPlayer.GUIs
{
    /// <summary>
    /// Sets the loading label from the translation table.
    /// </summary>
    public class ProgressAnim : MonoBehaviour
    {
        void Start()
        {
            Text t = GetComponentInChildren<Text>();
            t.text = Translation.GetLanguage("LOADING");
        }
    }
}
