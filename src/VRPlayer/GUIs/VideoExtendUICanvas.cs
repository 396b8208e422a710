/*
 * Grows the player's controller background canvas to make room for one of two extra button groups.
 * Hovering the definition or extend button slides the canvas right and widens it, and hovering the
 * projection, stereo or tool button lowers it and makes it taller. Update reads hover state each
 * frame, picks a direction and starts an animation; ExtendRightButtonGroup or
 * ExtendBottomButtonGroup then steps the RectTransform once per frame, shows the matching panel
 * when fully extended, and snaps back to the origin after collapsing. The two groups share
 * clampFinish and extendControllerUIFinish, so only one animates at a time: hovering the other
 * group first collapses the open one. Reset runs on both enable and disable.
 */
using UnityEngine;
using VRPlayer.MedaiPlayer;
using VRStandardAssets.Utils;

namespace VRPlayer.GUIs
{
	[RequireComponent(typeof(Canvas))]
	public class VideoExtendUICanvas : MonoBehaviour
	{
		const float EXTEND_ACTIVATE_BOUNDARY_Y = 0.16F;
		const float EXTEND_ACTIVATE_BOUNDARY_X = 0.08F;
		const float EXTEND_SUBTITLE_ACTIVATE_BOUNDARY_Y = 0.12F;
		const float EXTEND_SUBTITLE_ACTIVATE_BOUNDARY_X = 0.055F;

		const float CONTROLLER_UI_WIDTH_MIN = 1.1F;
		const float CONTROLLER_SUBTITLE_UI_WIDTH_MAX = 1.5F;
		const float CONTROLLER_DEFINITION_UI_WIDTH_MAX = 1.22F;
		const float CONTROLLER_UI_HEIGHT_MIN = 0.4F;
		const float CONTROLLER_UI_HEIGHT_MAX = 0.5F;

		const float CONTROLLER_RENDER_UI_EXTEND_SPEED = 0.02F;
		const float CONTROLLER_SUBTITLE_UI_EXTEND_SPEED = 0.04F;

		const float CONTROLLER_UI_ORIGIN_POSITION_Y = 0F;
		const float CONTROLLER_UI_ORIGIN_POSITION_X = 0f;
		const float CONTROLLER_UI_EXTEND_POSITION_Y = -0.05F;
		const float CONTROLLER_SUBTITLE_UI_EXTEND_POSITION_X = 0.2F;
		const float CONTROLLER_DEFINITION_UI_EXTEND_POSITION_X = 0.06F;

		public VideoContainer videoContainer;
		public ExtendBottomButtonGroup extendBottomUIPanel;
		public ExtendRightButtonGroup extendRightUIPanel;

		public VRVideoGUIInteractiveItem stereoButton;
		public VRVideoGUIInteractiveItem projectionButton;
		public VRVideoGUIInteractiveItem definitionButton;
		public VRVideoGUIInteractiveItem toolButton;
		public VRVideoGUIInteractiveItem extendButton;
		public VRVideoGUIInteractiveItem subtitleButton;


		/// <summary>
		/// True while no extension is running or waiting to collapse; Update starts a new extension
		/// only when it is true, and each group's snap-back step sets it again once the canvas is
		/// back at its origin.
		/// </summary>
		private bool clampFinish = true;

		private bool renderExtBottomActivate = false;
		private bool renderExtRightActivate = false;

		private Canvas backgroundUICanvas;

		/// <summary>
		/// Shared by both groups: set true once the active group reaches its extended position,
		/// which is what makes its panel appear, and set false when a collapse reaches the origin.
		/// </summary>
		private bool extendControllerUIFinish = false;

		/// <summary>
		/// Keep Update calling the matching step method every frame until that group's collapse has
		/// finished and snapped back.
		/// </summary>
		private bool extendingBottomRenderPanel = false;
		private bool extendingRightRenderPanel = false;

		/// <summary>
		/// Running canvas size, changed together with sizeDelta so that growth and shrinking
		/// accumulate across frames.
		/// </summary>
		private float controllerUIHeight = CONTROLLER_UI_HEIGHT_MIN;
		private float controllerUIWidth = CONTROLLER_UI_WIDTH_MIN;


		/// <summary>
		/// Fails on missing inspector references and caches the Canvas that RequireComponent
		/// guarantees, before OnEnable's Reset uses it.
		/// </summary>
		private void Awake ()
		{
			if (videoContainer == null) {
				throw new MissingComponentException ("VideoContainer not attached!");
			}
			if (extendBottomUIPanel == null) {
				throw new MissingComponentException ("ExtendUIPanel not attached!");
			}
			if (extendButton == null) {
				throw new MissingComponentException ("ExtendButton not attached!");
			}
			if (stereoButton == null) {
				throw new MissingComponentException ("StereoButton not attached!");
			}
			if (projectionButton == null) {
				throw new MissingComponentException ("ProjectionButton not attached!");
			}
			if (definitionButton == null) {
				throw new MissingComponentException ("ProjectionButton not attached!");
			}
			if (toolButton == null) {
				throw new MissingComponentException ("ToolButton not attached!");
			}
			if (subtitleButton == null) {
				throw new MissingComponentException ("SubtitleButton not attached!");
			}

			backgroundUICanvas = GetComponent<Canvas> ();
		}

		private void Update ()
		{
			if (definitionButton.IsOver || extendButton.IsOver) {
				if (definitionButton.IsOver) {
					extendRightUIPanel.ActiveDefinition ();
				}
					
				if (extendButton.IsOver) {
					extendRightUIPanel.ActiveExtend ();
				}
					
				// Hovering a right-group button marks the bottom group inactive, so an open bottom
				// group starts collapsing on its next step. Leaving the buttons does not collapse
				// anything; only hovering the other group or a Reset clears an activate flag.
				renderExtBottomActivate = false;

				// A new extension starts only when the canvas is idle, so if the bottom group is
				// still open this hover waits until its collapse sets clampFinish again.
				if (clampFinish) {
					renderExtRightActivate = true;
					clampFinish = false;
					VideoControllerUIStateWrapper.Instance.ActivateUIInteractive ();
					extendingRightRenderPanel = true;
				}
			}

			if (projectionButton.IsOver || stereoButton.IsOver || toolButton.IsOver) {
				if (projectionButton.IsOver) {
					extendBottomUIPanel.ActiveProjection ();
				}
					
				if (stereoButton.IsOver) {
					extendBottomUIPanel.ActiveStereo ();
				}
					
				if (toolButton.IsOver) {
					extendBottomUIPanel.ActivieTool ();
				}
					
				renderExtRightActivate = false;

				if (clampFinish) {
					renderExtBottomActivate = true;
					clampFinish = false;
					VideoControllerUIStateWrapper.Instance.ActivateUIInteractive ();
					extendingBottomRenderPanel = true;
				}
			}
				

			// Only a group whose animation Update started runs here; its flag is cleared by its
			// own snap-back step after collapsing.
			if (extendingBottomRenderPanel) {
				ExtendBottomButtonGroup ();
			}
				

			if (extendingRightRenderPanel) {
				ExtendRightButtonGroup ();
			}
		}

		/// <summary>
		/// Snaps the canvas to its origin and minimum size, hides both panels and clears every
		/// animation flag, so each enable starts from a collapsed, idle state.
		/// </summary>
		private void Reset ()
		{
			if (extendBottomUIPanel.gameObject.activeSelf) {
				extendBottomUIPanel.gameObject.SetActive (false);
			}
			if (extendRightUIPanel.gameObject.activeSelf) {
				extendRightUIPanel.gameObject.SetActive (false);
			}

			RectTransform backgroundUIRT = backgroundUICanvas.GetComponent<RectTransform> ();
			backgroundUIRT.localPosition = new Vector3 (CONTROLLER_UI_ORIGIN_POSITION_X, CONTROLLER_UI_ORIGIN_POSITION_Y, backgroundUIRT.localPosition.z);
			backgroundUIRT.sizeDelta = new Vector2 (CONTROLLER_UI_WIDTH_MIN, CONTROLLER_UI_HEIGHT_MIN);
			controllerUIHeight = CONTROLLER_UI_HEIGHT_MIN;
			controllerUIWidth = CONTROLLER_UI_WIDTH_MIN;
			clampFinish = true;
			renderExtRightActivate = false;
			renderExtBottomActivate = false;
			extendControllerUIFinish = false;
			extendingBottomRenderPanel = false;
			extendingRightRenderPanel = false;
		}

		private void OnEnable ()
		{
			Reset ();
		}

		private void OnDisable ()
		{
			Reset ();
		}




		/// <summary>
		/// Extending from x = 0, each step adds 0.02 to x and 0.04 to width, so after about three
		/// steps x reaches 0.06, width is about 1.22 and extendControllerUIFinish is set.
		/// Collapsing takes back 0.01 from x and 0.02 from width per step, about six steps.
		/// </summary>
		private void ExtendRightButtonGroup ()
		{
			if (renderExtRightActivate) {
				if (!extendControllerUIFinish) {
					RectTransform backgroundUIRT = backgroundUICanvas.GetComponent<RectTransform> ();
					if (backgroundUIRT.localPosition.x < CONTROLLER_DEFINITION_UI_EXTEND_POSITION_X) {
						backgroundUIRT.localPosition = new Vector3 (backgroundUIRT.localPosition.x + CONTROLLER_RENDER_UI_EXTEND_SPEED, backgroundUIRT.localPosition.y, backgroundUIRT.localPosition.z);
						controllerUIWidth += CONTROLLER_SUBTITLE_UI_EXTEND_SPEED;
						backgroundUIRT.sizeDelta = new Vector2 (controllerUIWidth, CONTROLLER_UI_HEIGHT_MIN);
					} else {
						extendControllerUIFinish = true;
					}
				}
			}


			// A collapse hides the panel at once, before the canvas has shrunk.
			if (!renderExtRightActivate) {
				RectTransform backgroundUIRT = backgroundUICanvas.GetComponent<RectTransform> ();
				if (backgroundUIRT.localPosition.x > CONTROLLER_UI_ORIGIN_POSITION_X) {
					backgroundUIRT.localPosition = new Vector3 (backgroundUIRT.localPosition.x - 0.01f, backgroundUIRT.localPosition.y, backgroundUIRT.localPosition.z);
					controllerUIWidth -= CONTROLLER_RENDER_UI_EXTEND_SPEED;
					backgroundUIRT.sizeDelta = new Vector2 (controllerUIWidth, CONTROLLER_UI_HEIGHT_MIN);
				} else {
					extendControllerUIFinish = false;
				}

				if (extendRightUIPanel.gameObject.activeSelf) {
					extendRightUIPanel.gameObject.SetActive (false);
				}
			}

			// Runs in the same frame the collapse reaches x <= 0. It snaps away any float
			// remainder in position and width, marks the canvas idle and stops Update calling this
			// method.
			if (!renderExtRightActivate && !extendControllerUIFinish && !clampFinish) {
				RectTransform backgroundUIRT = backgroundUICanvas.GetComponent<RectTransform> ();
				backgroundUIRT.localPosition = new Vector3 (CONTROLLER_UI_ORIGIN_POSITION_X, backgroundUIRT.localPosition.y, backgroundUIRT.localPosition.z);
				backgroundUIRT.sizeDelta = new Vector2 (CONTROLLER_UI_WIDTH_MIN, CONTROLLER_UI_HEIGHT_MIN);
				controllerUIWidth = CONTROLLER_UI_WIDTH_MIN;
				clampFinish = true;
				extendingRightRenderPanel = false;

			}


			// The panel only appears after the canvas has finished growing.
			if (renderExtRightActivate && extendControllerUIFinish) {
				if (!extendRightUIPanel.gameObject.activeSelf) {
					extendRightUIPanel.gameObject.SetActive (true);
				}
			}
		}

		/// <summary>
		/// Bottom counterpart of the right group. Each step lowers y by 0.01 and adds 0.02 to
		/// height, so from y = 0 about five steps reach -0.05 with height near 0.5; collapsing
		/// reverses the same amounts.
		/// </summary>
		private void ExtendBottomButtonGroup ()
		{
			if (renderExtBottomActivate) {
				if (!extendControllerUIFinish) {
					RectTransform backgroundUIRT = backgroundUICanvas.GetComponent<RectTransform> ();
					if (backgroundUIRT.localPosition.y > CONTROLLER_UI_EXTEND_POSITION_Y) {
						backgroundUIRT.localPosition = new Vector3 (backgroundUIRT.localPosition.x, backgroundUIRT.localPosition.y - 0.01f, backgroundUIRT.localPosition.z);
						controllerUIHeight += CONTROLLER_RENDER_UI_EXTEND_SPEED;
						backgroundUIRT.sizeDelta = new Vector2 (CONTROLLER_UI_WIDTH_MIN, controllerUIHeight);
					} else {
						extendControllerUIFinish = true;
					}
				}
			}


			if (!renderExtBottomActivate) {
				RectTransform backgroundUIRT = backgroundUICanvas.GetComponent<RectTransform> ();
				if (backgroundUIRT.localPosition.y < CONTROLLER_UI_ORIGIN_POSITION_Y) {
					backgroundUIRT.localPosition = new Vector3 (backgroundUIRT.localPosition.x, backgroundUIRT.localPosition.y + 0.01f, backgroundUIRT.localPosition.z);
					controllerUIHeight -= CONTROLLER_RENDER_UI_EXTEND_SPEED;
					backgroundUIRT.sizeDelta = new Vector2 (CONTROLLER_UI_WIDTH_MIN, controllerUIHeight);
				} else {
					extendControllerUIFinish = false;
				}

				if (extendBottomUIPanel.gameObject.activeSelf) {
					extendBottomUIPanel.gameObject.SetActive (false);
				}
			}

			// As in the right group, this snaps y and height back exactly, then frees clampFinish
			// so a hover on the other group can start its extension on the next Update.
			if (!renderExtBottomActivate && !extendControllerUIFinish && !clampFinish) {
				RectTransform backgroundUIRT = backgroundUICanvas.GetComponent<RectTransform> ();
				backgroundUIRT.localPosition = new Vector3 (backgroundUIRT.localPosition.x, CONTROLLER_UI_ORIGIN_POSITION_Y, backgroundUIRT.localPosition.z);
				backgroundUIRT.sizeDelta = new Vector2 (CONTROLLER_UI_WIDTH_MIN, CONTROLLER_UI_HEIGHT_MIN);
				controllerUIHeight = CONTROLLER_UI_HEIGHT_MIN;
				clampFinish = true;
				extendingBottomRenderPanel = false;
			}


			if (renderExtBottomActivate && extendControllerUIFinish) {
				if (!extendBottomUIPanel.gameObject.activeSelf) {
					extendBottomUIPanel.gameObject.SetActive (true);
				}
			}
		}
	}
}
