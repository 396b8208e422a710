using UnityEngine;
using VRPlayer.Scenes;

namespace VRPlayer.Controller
{
    /// <summary>
    /// 动态交互Controller
    /// </summary>
    public class MiController : MonoBehaviour
    {
        public VRInteractionScene vrScene;
        

        // Use this for initialization
        void Start () {
			// Throwing once at start surfaces a missing vrScene immediately, instead of as a null
			// error in every Update.
			if (vrScene == null) {
				throw(new MissingComponentException("VR Scene is not attached!"));
			}
        }
        	
        // Update is called once per frame
        void Update () {
            Quaternion orientation = vrScene.UsedVRInput.ControllerOrientation;
            transform.rotation = new Quaternion (orientation.x,orientation.y,0,orientation.w);
        }
    }
}
