/*
 * Drives one menu item's appearance in two phases: the item first slides forward along local z
 * from 0.5 to 0, then its thumbnails brighten from black to full colour. The owner calls
 * ResetToFadedOutState to start, then Update once per frame until it returns true. HideAndCancel
 * stops the animation and hides the item, and IsFinished records the outcome.
 */
using UnityEngine;

namespace VRPlayer.GUIs
{
    internal class ItemFadeInAnimation
    {
        // Speed of alpha value changing when fading in
        private const float ITEM_ALPAH_CHANGE_SPEED = 2.0f;

        /// <summary>
        /// Units per second for the slide; 0.5 / 4 gives about 0.125 s, or 8 frames at 60 fps.
        /// </summary>
        private const float ITEM_SHOW_UP_SPEED = 4.0f;

        // Initial distance of the item from origin position
        private const float ITEM_HIDE_DISTANCE = 0.5f;

        private readonly MainMenuBaseItem item;

        // Attribution value in each loop
        private float expectedAlpha;

        private float expectedZ;

        public ItemFadeInAnimation(MainMenuBaseItem mainMenuItem)
        {
            expectedAlpha = 0.0f;
            item = mainMenuItem;
        }

        public bool IsFinished { get; private set; }

        public void ResetToFadedOutState()
        {
            expectedZ = ITEM_HIDE_DISTANCE;
            expectedAlpha = 0.0f;
            IsFinished = false;
            // The hidden pose is applied before activation so the item's first visible frame is
            // already pushed back and dark.
            Commit();
            item.gameObject.SetActive(true);
        }

        public void HideAndCancel()
        {
            IsFinished = true;
            item.gameObject.SetActive(false);
        }

        public bool Update()
        {
            // An item deactivated elsewhere counts as finished, so no further frames are spent on
            // it.
            if (!item.gameObject.activeSelf)
            {
                IsFinished = true;
                return true;
            }

            if (IsFinished)
            {
                return true;
            }

            // Brightening starts only after the slide ends, and the clamp to 0 makes the 0.001
            // test end the slide. At 60 fps alpha then rises about 0.033 per frame, reaching 1 in
            // about 30 frames.
            if (expectedZ > 0.001)
            {
                expectedZ -= ITEM_SHOW_UP_SPEED * Time.deltaTime;
                if (expectedZ < 0)
                {
                    expectedZ = 0;
                }
            }
            else if (expectedAlpha < 0.999)
            {
                expectedAlpha += ITEM_ALPAH_CHANGE_SPEED * Time.deltaTime;
                if (expectedAlpha > 1)
                {
                    expectedAlpha = 1;
                }
            }
            else
            {
                IsFinished = true;
                Commit();
                return true;
            }

            Commit();
            return false;
        }

        private void Commit()
        {
            // Set Attribution value form the Image Component
            item.transform.localPosition = new Vector3(item.transform.localPosition.x, item.transform.localPosition.y,
                expectedZ);
            if (item.thumbnailRenderers != null)
            {
                foreach (var render in item.thumbnailRenderers)
                {
                    // The fade value goes into the RGB channels with alpha kept at 1, so the
                    // thumbnail darkens to black rather than turning transparent.
                    render.material.color = new Color(expectedAlpha, expectedAlpha, expectedAlpha, 1.0f);
                }
            }
        }
    }
}
