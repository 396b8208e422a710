using UnityEngine;

using VRPlayer.Scenes;
using VRStandardAssets.Utils;


/// <summary>
/// Play button on a video item: grows while gazed at and, when clicked, fades the camera and opens
/// the player for its video.
/// </summary>
public class VideoItemPlayButton : MonoBehaviour
{
	private const float CAMERA_FADE_DURATION = 1f;

	//the original value of scale.
	private const float SCALE_ORG_VALUE = .2f;
	//the most value of scale.
	private const float SCALE_MAX_VALUE = .25f;
	//the value of every time of change.
	private const float SCALE_CHANGE_SPEED = .01f;
	//the button signification to click.
	private VRInteractiveItem vrInteractiveItem;

	//the scene that jump from.
	public VRInteractionScene scene;

	//the index of video.
	private int videoIndex;

	private void OnEnable()
	{
		vrInteractiveItem = GetComponent<VRInteractiveItem> ();
		vrInteractiveItem.OnClick += HandleClick;
	}

	private void OnDisable()
	{
		vrInteractiveItem.OnClick -= HandleClick;
	}

	public void SetMediaVideoIndex(int index)
	{
		videoIndex = index;
	}

	private void Awake()
	{
		if (scene == null)
		{
			throw new MissingComponentException("Scene not attached!");
		}
	}

	//management of itself of VRInteractive.
	public VRInteractiveItem GetVRInteractiveItem {
		get {
			return vrInteractiveItem;
		}
	}

	protected void HandleClick()
	{
		// Ignore clicks while a fade is running so the player load is not queued twice.
		if (scene.UsedCameraFade == null || scene.UsedCameraFade.IsFading)
		{
			return;
		}
		
		// The selected index must be set before the fade starts loading the player.
		VRPlayer.Singleton<VRPlayer.MedaiPlayer.VideoSourceManager>.Instance.SetIndex(videoIndex);

		scene.UsedCameraFade.OnFadeComplete += VRPlayer.Utils.SceneUtils.LoadVideoPlayer;
		scene.UsedCameraFade.FadeOut(CAMERA_FADE_DURATION, false);
	}

	/// Update button icon size
	private void Update()
	{
		float current_Width = transform.localScale.x;
		float current_Height = transform.localScale.y;
		//if cursor is on the play button,scale up.
		if (vrInteractiveItem.IsOver) {
			// Grows by 0.01 per frame until just past 0.25; this depends on frame rate, not time.
			if (current_Width <= SCALE_MAX_VALUE && current_Height <= SCALE_MAX_VALUE) {
				current_Width += SCALE_CHANGE_SPEED;
				current_Height += SCALE_CHANGE_SPEED;

				transform.localScale = new Vector3 (current_Width, current_Height, 1f);
			}
		}
		//else scale down.
		else {
			// Shrinks back to about 0.2; the last step may overshoot by up to 0.01.
			if (current_Width >= SCALE_ORG_VALUE && current_Height >= SCALE_ORG_VALUE) {
				current_Width -= SCALE_CHANGE_SPEED;
				current_Height -= SCALE_CHANGE_SPEED;

				transform.localScale = new Vector3 (current_Width, current_Height, 1f);
			}
		}
	}
}
