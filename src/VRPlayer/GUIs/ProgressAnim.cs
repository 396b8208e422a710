/*
 * On start, fills the first child Text with the translated LOADING string.
 */
using UnityEngine;
using UnityEngine.UI;
using VRPlayer.i18n;

namespace VRPlayer.GUIs
{
    public class ProgressAnim : MonoBehaviour
    {
        void Start()
        {
            GetComponentInChildren<Text>().text = Translation.GetLanguage("LOADING");
        }
    }
}
