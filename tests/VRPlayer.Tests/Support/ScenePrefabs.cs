using UnityEngine;
using UnityEngine.UI;
using Start = Example.Program;

namespace VRPlayer.Tests
{
    /// <summary>
    /// Registers the prefabs that BaseScene loads from Resources: the start's own, and the full
    /// camera UI of the scenes after Loading, with the children BaseScene looks up by name.
    /// </summary>
    public static class ScenePrefabs
    {
        public static void Register()
        {
            Transform holder = Start.RegisterPrefabs();
            GameObject cameraUI = Start.Make(holder, "VRCameraUI");
            Start.Make(cameraUI.transform, "FadePanel", typeof(Image));
            Start.Make(cameraUI.transform, "GUIReticle", typeof(Image));
            Start.Make(cameraUI.transform, "GUIProgress", typeof(Image));
            Start.Make(cameraUI.transform, "HintPanel", typeof(Text));
            Resources.Register("Prefabs/VRCameraUI", cameraUI);
        }
    }
}
