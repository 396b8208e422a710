/*
 * Switches a bottom button bar among three layouts: projection choices (2D, 180, 360), stereo
 * layout choices (normal, left-right, up-down), and a tool layout with volume controls plus zoom
 * and screen progress. Awake rejects any unassigned reference, so the layout methods can call
 * SetActive without null checks. Each layout method sets all twelve objects explicitly. Calling
 * any of them therefore fully replaces the layout that was showing, in any order. Only the tool
 * layout reads state from the video controller.
 */
using VRPlayer.MedaiPlayer;
using UnityEngine;

public class ExtendBottomButtonGroup : MonoBehaviour
{
	public VideoPlayController videoPlayController;

	public GameObject button2d;
	public GameObject button180;
	public GameObject button360;
	public GameObject buttonNormal;
	public GameObject buttonLeftRight;
	public GameObject buttonUpDown;
	public GameObject Narrow;
	public GameObject Enlarge;
	public GameObject VolumeDown;
	public GameObject VolumeUp;
	public GameObject VolumeProgress;
	public GameObject ScreenProgress;

	/// <summary>
	/// Throws on the first missing reference in declaration order, so a scene with several
	/// unassigned fields reports only one of them per run.
	/// </summary>
	private void Awake()
	{
		if (videoPlayController == null)
		{
			throw new MissingComponentException("VideoPlayController not attached!");
		}

		if (button2d == null)
		{
			throw new MissingComponentException("2D not attached!");
		}
		
		if (button180 == null)
		{
			throw new MissingComponentException("180 not attached!");
		}
		
		if (button360 == null)
		{
			throw new MissingComponentException("360 not attached!");
		}

		if (buttonNormal == null) {
			throw new MissingComponentException ("normal not attached!");
		}

		if (buttonLeftRight == null) {
			throw new MissingComponentException ("left right not attached!");
		}

		if (buttonUpDown == null) {
			throw new MissingComponentException ("up down not attached!");
		}

		if (Narrow == null) {
			throw new MissingComponentException ("Narrow Button not attached!");
		}

		if (Enlarge == null) {
			throw new MissingComponentException ("Enlarge Button not attached!");
		}

		if (VolumeUp == null) {
			throw new MissingComponentException ("VolumeUp Butotn not attached!");
		}

		if (VolumeDown == null) {
			throw new MissingComponentException ("VolumeDown Button not attached!");
		}

		if (VolumeProgress == null) {
			throw new MissingComponentException ("VolumeProgress Button not attached!");
		}

		if (ScreenProgress == null) {
			throw new MissingComponentException ("ScreenProgress Button not attached!");
		}
	}

	/// <summary>
	/// Shows only the three projection buttons and hides every other object in the bar.
	/// </summary>
	public void ActiveProjection()
	{
		button2d.SetActive(true);
		button180.SetActive(true);
		button360.SetActive(true);
		buttonNormal.SetActive(false);
		buttonLeftRight.SetActive(false);
		buttonUpDown.SetActive(false);
		Narrow.gameObject.SetActive(false);
		Enlarge.gameObject.SetActive(false);
		VolumeUp.gameObject.SetActive(false);
		VolumeDown.gameObject.SetActive(false);
		VolumeProgress.gameObject.SetActive(false);
		ScreenProgress.gameObject.SetActive(false);
	}

	/// <summary>
	/// Shows only the three stereo layout buttons and hides the projection and tool objects.
	/// </summary>
	public void ActiveStereo()
	{
		button2d.SetActive(false);
		button180.SetActive(false);
		button360.SetActive(false);
		buttonNormal.SetActive(true);
		buttonLeftRight.SetActive(true);
		buttonUpDown.SetActive(true);
		Narrow.gameObject.SetActive(false);
		Enlarge.gameObject.SetActive(false);
		VolumeUp.gameObject.SetActive(false);
		VolumeDown.gameObject.SetActive(false);
		VolumeProgress.gameObject.SetActive(false);
		ScreenProgress.gameObject.SetActive(false);
	}

	/// <summary>
	/// Hides both selector groups and always shows the three volume objects; the zoom buttons and
	/// screen progress depend on the render type.
	/// </summary>
	public void ActivieTool()
	{
		button2d.SetActive(false);
		button180.SetActive(false);
		button360.SetActive(false);
		buttonNormal.SetActive(false);
		buttonLeftRight.SetActive(false);
		buttonUpDown.SetActive(false);

		// Reads CurrentVideo without a null check, so a current video must be loaded before this
		// is called.
		string playMode = videoPlayController.CurrentVideo.RenderType;
		// Exact, case-sensitive match against six render types; any other value, including null,
		// hides Narrow, Enlarge and ScreenProgress. Example: "one_eighty_stereo_sbs" shows them,
		// while "ONE_EIGHTY" hides them.
		bool active = 
			playMode == "mono"
			|| playMode == "stereo_sbs"
			|| playMode == "stereo_ou"
			|| playMode == "one_eighty"
			|| playMode == "one_eighty_stereo_ou"
			|| playMode == "one_eighty_stereo_sbs";

		Narrow.gameObject.SetActive(active);
		Enlarge.gameObject.SetActive(active);
		ScreenProgress.gameObject.SetActive(active);

		VolumeUp.gameObject.SetActive(true);
		VolumeDown.gameObject.SetActive(true);
		VolumeProgress.gameObject.SetActive(true);
	}

}
