/*
 * Each public method, whether for RawImage, Image or Text, funnels into the one private SetAlpha
 * that does the clamping.
 */
using UnityEngine;
using UnityEngine.UI;

namespace VRPlayer.Utils
{
    /// <summary>
    /// Sets or changes a graphic's alpha, kept within 0..1.
    /// </summary>
    public static class UIUtils
    {
        public static void SetRawImageAlpha(RawImage image, float alpha)
        {
            SetAlpha(image, alpha);
        }

        public static void SetImageAlpha(Image image, float alpha)
        {
            SetAlpha(image, alpha);
        }

        public static void SetTextAlpha(Text text, float alpha)
        {
            SetAlpha(text, alpha);
        }

        public static void ChangeRawImageAlpha(RawImage image, float delta)
        {
            // Adds delta to the current alpha before clamping, so repeated calls stop at the ends:
            // 0.9 plus 0.3 gives 1, not 1.2.
            SetAlpha(image, image.color.a + delta);
        }

        public static void ChangeImageAlpha(Image image, float delta)
        {
            SetAlpha(image, image.color.a + delta);
        }

        public static void ChangeTextAlpha(Text text, float delta)
        {
            SetAlpha(text, text.color.a + delta);
        }

        private static void SetAlpha(Graphic graphic, float alpha)
        {
            // Color is a struct, so a copy is changed and written back; assigning graphic.color.a
            // directly would not compile.
            Color color = graphic.color;
            color.a = Mathf.Clamp(alpha, 0, 1);
            graphic.color = color;
        }
    }
}
