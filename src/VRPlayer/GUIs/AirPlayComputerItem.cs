/*
 * A selectable list entry for a discovered SSDP device that fades in once it has a label. On
 * enable it resets the label, opacity, selection and start time, and subscribes to the VR item's
 * click, which toggles selection and raises OnClick. GetAndDisplayServerName fetches the device's
 * Location URL and, on success, shows the serverName parsed from the JSON. If the label is still
 * empty more than one second after enabling, Update falls back to the URL's host. Either path
 * starts FadeIn, which the isFadedIn flag lets run only once per enable.
 */
using System;
using System.Collections;
using UnityEngine;
using VRPlayer.MedaiPlayer;
using VRPlayer.Utils;
using VRStandardAssets.Utils;

namespace VRPlayer.GUIs
{
    [RequireComponent(typeof(VRInteractiveItem))]
    public class AirPlayComputerItem : MonoBehaviour
    {
        public const int DefaultTtl = 5;
        private const float FadeInSpeed = 2f;
        public UnityEngine.UI.RawImage icon;
        public UnityEngine.UI.Text text;

        public bool isSelected;
        private VRInteractiveItem vrInteractiveItem;
        private DateTime creationTime;
        private float opacity;
        private bool isFadedIn = false;

        public event Action OnClick;

        public SsdpDevice Device { get; set; }
        public int Ttl { get; set; }

        void OnEnable()
        {
            isFadedIn = false;

            isSelected = false;
            text.text = string.Empty;
            opacity = 0f;
            creationTime = DateTime.Now;
            vrInteractiveItem = GetComponent<VRInteractiveItem>();
            vrInteractiveItem.OnClick += HandleClick;

            UIUtils.SetRawImageAlpha(icon, opacity);
            UIUtils.SetTextAlpha(text, opacity);
        }

        void OnDisable()
        {
            vrInteractiveItem.OnClick -= HandleClick;
        }

        void HandleClick()
        {
            // Clicking toggles the selection, so a second click deselects; OnClick is raised in
            // both cases.
            isSelected = !isSelected;
            if (OnClick != null)
                OnClick();                
        }

        public IEnumerator GetAndDisplayServerName()
        {
            // Device must be set before this coroutine starts, and its Location must be an
            // absolute URI, or the Uri constructor throws.
            var url = new Uri(Device.Location);

            using (var www = new WWW(url.AbsoluteUri))
            {
                yield return www;

                // On a request error the label stays empty, which leaves the one-second fallback
                // in Update to show the host instead.
                if (string.IsNullOrEmpty(www.error))
                {
                    var json = www.text;
                    var entity = VRPlayer.DataModels.LocalStreamingServerConfig.CreateFromJSON(json);
                    text.text = entity.serverName;

                    StartCoroutine(FadeIn());
                }
            }
        }

        public IEnumerator FadeIn()
        {
            if(isFadedIn){
                yield break;
            }

            isFadedIn = true;

            // Opacity rises by 2 per second, so going from 0 to 0.6 takes about 0.3 s. The last
            // step can pass 0.6, and Update caps the applied value with Mathf.Min.
            while (opacity < 0.6f)
            {
                opacity += FadeInSpeed * Time.deltaTime;
                UIUtils.SetRawImageAlpha(icon, opacity);
                UIUtils.SetTextAlpha(text, opacity);
                yield return null;
            }
        }

        void Update()
        {
            if (text.text == string.Empty)
            {
                // Example: an item enabled at t=0 with no server name yet shows its host on the
                // first frame after t=1 s; a name that arrives later overwrites it.
                if ((DateTime.Now - creationTime).TotalSeconds > 1)
                {
                    var url = new Uri(Device.Location);
                    text.text = url.Host;
                    StartCoroutine(FadeIn());
                }
            }

            // Alpha is set every frame, so a selected item is fully opaque and an unselected one
            // follows the fade up to 0.6.
            if (isSelected)
            {
                UIUtils.SetRawImageAlpha(icon, 1);
                UIUtils.SetTextAlpha(text, 1);
            }
            else
            {
                UIUtils.SetRawImageAlpha(icon, Mathf.Min(opacity, 0.6f));
                UIUtils.SetTextAlpha(text, Mathf.Min(opacity, 0.6f));
            }
        }
    }
}
