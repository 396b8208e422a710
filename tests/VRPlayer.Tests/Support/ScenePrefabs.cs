using System;
using UnityEngine;
using UnityEngine.UI;
using VRStandardAssets.Utils;

namespace VRPlayer.Tests
{
    /// <summary>
    /// Registers the prefabs that BaseScene loads from Resources, with the children it looks up by
    /// name. Like assets they are not in the scene: they sit under an inactive holder kept across
    /// scene loads, and each Instantiate gives an active copy.
    /// </summary>
    public static class ScenePrefabs
    {
        public static void Register()
        {
            var holder = new GameObject("Prefabs");
            holder.SetActive(false);
            UnityEngine.Object.DontDestroyOnLoad(holder);

            GameObject gvrMain = Make(holder.transform, "GvrMain", typeof(GvrViewer));
            Transform mainCamera = Make(gvrMain.transform, "Main Camera", typeof(Camera)).transform;
            Make(mainCamera, "Main Camera Left", typeof(Camera));
            Make(mainCamera, "Main Camera Right", typeof(Camera));
            Resources.Register("GoogleVR/Prefabs/GvrMain", gvrMain);

            GameObject cameraUI = Make(holder.transform, "VRCameraUI");
            Make(cameraUI.transform, "FadePanel", typeof(Image));
            Make(cameraUI.transform, "GUIReticle", typeof(Image));
            Make(cameraUI.transform, "GUIProgress", typeof(Image));
            Make(cameraUI.transform, "HintPanel", typeof(Text));
            Resources.Register("Prefabs/VRCameraUI", cameraUI);

            GameObject cameraUILess = Make(holder.transform, "VRCameraUI Less");
            Make(cameraUILess.transform, "FadePanel", typeof(Image));
            Resources.Register("Prefabs/VRCameraUI Less", cameraUILess);

            GameObject ring = Make(holder.transform, "Ring Progress", typeof(RingProgress));
            Make(ring.transform, "Reticel", typeof(Image));
            Make(ring.transform, "Progress", typeof(Image));
            Make(ring.transform, "Next Page Arrow", typeof(Image));
            Make(ring.transform, "Prev Page Arrow", typeof(Image));
            Resources.Register("Prefabs/Ring Progress", ring);
        }

        private static GameObject Make(Transform parent, string name, params Type[] components)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent, false);
            foreach (Type type in components)
            {
                go.AddComponent(type);
            }
            return go;
        }
    }
}
