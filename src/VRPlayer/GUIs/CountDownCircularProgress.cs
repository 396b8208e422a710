/*
 * Fills a circular image over four seconds alongside a text count from 4 down to 0. StartCountDown
 * runs two coroutines: one grows image.fillAmount by Time.deltaTime / duration each frame and, at
 * full, switches to finishState and raises OnProgressFinish. The other decrements the text once
 * per second. The coroutineRunning flag makes a newly started fill coroutine wait until the
 * previous one exits.
 */
namespace VRPlayer.GUIs
{
	using System.Collections;
	using UnityEngine;
	using UnityEngine.UI;

	public class CountDownCircularProgress : MonoBehaviour
	{
		public enum ProgressState
		{
			CLEAR,
			PROGRESS,
			FULL
		}

		public delegate void ProgressFinish ();

		public ProgressState CurrentProgressState { get; set; }

		public ProgressFinish OnProgressFinish;

		public Image image;
		public Text text;

		private float duration = 4.0f;
		private int countDown = 4;
		private bool coroutineRunning = false;
		private ProgressState finishState = ProgressState.FULL;
		private Coroutine countDownCoroutine;

		private void Awake()
		{
			if (image == null)
			{
				throw new MissingComponentException("Image not attached!");
			}

			if (text == null)
			{
				throw new MissingComponentException("Text not attached!");
			}
		}

		private void Start()
		{ 

		}

		public void StartCountDown()
		{
			CurrentProgressState = ProgressState.PROGRESS;
			StartCoroutine(UpdateProgressBar());
			countDownCoroutine = StartCoroutine(StartCountDownAndUpdateText());
		}

		/// <summary>
		/// Setting CLEAR makes a running fill loop exit at its next check. The text countdown is
		/// stopped through its stored handle, and the text is restored to 4.
		/// </summary>
		public void Reset()
		{
			CurrentProgressState = ProgressState.CLEAR;
			image.fillAmount = 0.0f;
			StopCoroutine(UpdateProgressBar());
			if (countDownCoroutine != null)
			{
				StopCoroutine(countDownCoroutine);
				countDownCoroutine = null;
			}
			countDown = 4;
			text.text = countDown + string.Empty;
		}

		private IEnumerator UpdateProgressBar()
		{
			// Waits for an earlier fill loop to finish so two loops never add to fillAmount at the
			// same time.
			while (coroutineRunning)
			{
				yield return null;
			}

			image.fillAmount = 0.0f;
			coroutineRunning = true;
			while (CurrentProgressState != ProgressState.CLEAR && CurrentProgressState != ProgressState.FULL)
			{
				if (image.fillAmount >= 1.0f)
				{
					CurrentProgressState = finishState;
					if (OnProgressFinish != null)
					{
						OnProgressFinish();
					}

					// With finishState CLEAR the fill restarts from zero and OnProgressFinish
					// fires on every cycle; with the default FULL the loop ends at full.
					if (finishState == ProgressState.CLEAR)
					{
						image.fillAmount = 0.0f;
						CurrentProgressState = ProgressState.PROGRESS;
						continue;
					}
					break;
				}
				// Example: at 60 fps each frame adds about 0.0167 / 4 ≈ 0.0042, so the fill
				// reaches 1.0 after about 240 frames, or four seconds.
				image.fillAmount += Time.deltaTime / duration;
				yield return null;
			}

			coroutineRunning = false;
		}

		private IEnumerator StartCountDownAndUpdateText()
		{
			// Shows 3, 2, 1 and then 0 at one-second steps and ends after showing 0.
			while (countDown >= 1)
			{
				yield return new WaitForSeconds(1.0f);
				text.text = --countDown + string.Empty;
			}
		}
	}
}
