/*
 * Shows a translated "loading N%" hint and an animation while video loads or buffers. Update polls
 * the controller every frame and uses the isReady and isBuffering flags as edge detectors, so each
 * transition calls StartLoading or CompletedLoaded once. The percentage comes from the
 * UpdatePercent coroutine rather than the player, and it stops at 99. Reaching 99 starts a 3.5
 * second timer that shows a load-failed toast and then completes the hint, unless CompletedLoaded
 * cancels the timer first. Coroutines are started and stopped by their string names, so these
 * method names must stay in step with those strings.
 */
namespace VRPlayer.GUIs
{
	using MedaiPlayer;
	using static MedaiPlayer.PlayCtrl;
	using i18n;
	using System.Collections;
	using UnityEngine;
	using UnityEngine.UI;

	public class CacheProgressController : MonoBehaviour
	{
		public Text progressHint;
		public VideoPlayController videoPlayController;
		public GameObject loadingAnim;

		private int loadingPercent;
		private bool isReady;
		private bool isBuffering;
		private bool isLoadFailed;

		private void Awake()
		{
			if (progressHint == null)
			{
				throw new MissingComponentException("Progress Hint not attached!");
			}

			if (videoPlayController == null)
			{
				throw new MissingComponentException("Video Play Controller not attached!");
			}

			if (loadingAnim == null) {
				throw new MissingComponentException ("Loading Anim not attached!");
			}
		}

		private void Start()
		{
			StartLoading();
		}

		/// <summary>
		/// Clears the ready latch so the next READY state completes the hint again; Update sets the
		/// latch back after one completion.
		/// </summary>
		public void ResetReady()
		{
			isReady = false;
		}

		private void Update()
		{
			if (videoPlayController.VideoCurrentState == PLAYER_STATE.READY && !isReady)
			{
				CompletedLoaded();
				isReady = true;
			}

			// VideoInfo code 701 starts the hint once per buffering period, and 702 completes it
			// only if a 701 was seen first.
			if (videoPlayController.VideoInfo == 701 && !isBuffering)
			{
				StartLoading();
				isBuffering = true;
			}

			if (videoPlayController.VideoInfo == 702 && isBuffering)
			{
				CompletedLoaded();
				PluginUtils.Umeng.Event("unity_caching_count");
				isBuffering = false;
			}

			// The counter sitting at the coroutine's ceiling means no completion arrived;
			// isLoadFailed stops ShowToast from being started on every frame.
			if (loadingPercent == 99 && !isLoadFailed)
			{
				isLoadFailed = true;
				StartCoroutine("ShowToast");
			}
		}

		/// <summary>
		/// Resets the displayed text to 0% but leaves loadingPercent alone, so counting resumes
		/// from the field's value, which is 0 after any completion.
		/// </summary>
		private void StartLoading()
		{
			progressHint.gameObject.SetActive(true);
			loadingAnim.SetActive(true);
			UpdateHint(0);
			StartCoroutine("UpdatePercent");
		}

		private IEnumerator ShowToast()
		{
			yield return new WaitForSeconds(3.5f);
			isLoadFailed = false;
			PluginUtils.ToastUtils.Instance.ShowToast(Translation.GetLanguage("LOAD_FAILED"));
			CompletedLoaded();
		}

		/// <summary>
		/// Shows 100% briefly, then resets the counter to 0 so the next load counts up from 1.
		/// HideHint hides the hint and animation 0.3 seconds later.
		/// </summary>
		private void CompletedLoaded()
		{
			StopCoroutine("UpdatePercent");
			// Loading completed, so a pending load-failed toast is dropped and the stall check re-armed.
			StopCoroutine("ShowToast");
			isLoadFailed = false;
			loadingPercent = 100;
			UpdateHint(loadingPercent);
			loadingPercent = 0;
			StartCoroutine("HideHint");
		}

		private IEnumerator HideHint()
		{
			yield return new WaitForSeconds(0.3f);
			progressHint.gameObject.SetActive(false);
			loadingAnim.SetActive (false);
		}

		private void UpdateHint(int percent)
		{
			progressHint.text = Translation.GetLanguage ("LOADING") + " " + percent + "%";
		}

		/// <summary>
		/// Adds one per step with a random wait of up to 0.25 s between 51 and 75 and up to 0.4 s
		/// otherwise. It ends at 99, so only CompletedLoaded ever shows 100.
		/// </summary>
		private IEnumerator UpdatePercent()
		{
			while (loadingPercent < 99)
			{
				UpdateHint(++loadingPercent);
				float randomMaxValue = 0.1f;
				if (loadingPercent > 50 && loadingPercent <= 75)
				{
					randomMaxValue = 0.25f;
				}
				else
				{
					randomMaxValue = 0.4f;
				}
				yield return new WaitForSeconds(Random.Range(0.0f, randomMaxValue));
			}
		}
	}
}
