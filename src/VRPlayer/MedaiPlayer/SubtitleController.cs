/*
 * Shows the subtitle line that matches the current playback position over the video, and loads
 * subtitle files on a worker thread. When the current video changes, Update starts a search of a
 * local video's folder for subtitle files. Every frame it then calls LoadSubtitle and
 * ShowSubtitle, and any exception clears the display. LoadSubtitle reads a local file, or gives a
 * URL to a thread that downloads it. Either thread detects the text encoding, parses the items
 * into m_SubTitleContent and sets needFixSubtitleIndex. ShowSubtitle, on the main thread, then
 * places m_IndexSubtitle at the playback position and moves it forward at most one item per frame.
 */
namespace VRPlayer.MedaiPlayer
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.IO;
	using SubtitlesParser.Classes;
	using SubtitlesParser.Classes.Parsers;
	using System.Threading;
	using UnityEngine;
	using UnityEngine.UI;
	using System.Text;
	using NChardet;

	public class SubtitleController : MonoBehaviour 
	{
		public GUIs.ExtendCanvas subtitleCanvas;
		public GUIs.VideoExtendPanelUI extendPanelUI;
		public GUIs.SubtitleButton subtitleButton;
		public GUIs.SubtitleHint subtitleHint;
		public VideoPlayController videoController;

		/// <summary>
		/// False from the start of each load until ShowSubtitle first finds parsed items, so the
		/// success toast shows once per loaded file.
		/// </summary>
		private bool isLoadSuccess;
		private Text m_SubtitleText;
		private List<SubtitleItem> m_SubTitleContent;
		/// <summary>
		/// Last file a load was started for: the URL for AirPlay videos, or parent path plus file
		/// name for local ones. LoadSubtitle compares against it so that its call on every frame
		/// does nothing until the selection changes.
		/// </summary>
		private string m_CurrentSubtitleFile;
		/// <summary>
		/// Index into m_SubTitleContent of the item being shown or waited for; only
		/// FixSubtitleIndex moves it back, by recomputing from zero.
		/// </summary>
		private int m_IndexSubtitle;
		/// <summary>
		/// True when the text must be rewritten the next time the position falls inside the current
		/// item, so the Text is not set on every frame.
		/// </summary>
		private bool m_NeedUpdateSubtitle;
		private bool m_LoadingSubtitle;
		private bool m_FailedLoadingCurrentSubtitle;
	    /// <summary>
	    /// Most recent loader thread; a loader stores its parse result only while it is still this
	    /// thread.
	    /// </summary>
	    private Thread m_Thread;
		private DataModels.BaseVideoMedia m_SearchedVideo;

		/// <summary>
		/// Set by a loader thread after a successful parse and consumed by ShowSubtitle on the main
		/// thread.
		/// </summary>
		public bool needFixSubtitleIndex { get; set; }

	    private DataModels.BaseVideoMedia CurrentVideo
	    {
	        get { return videoController.CurrentVideo; }
	    }

		/// <summary>
		/// Throws MissingComponentException for any inspector reference left unassigned, so a scene
		/// set up wrongly fails as soon as it loads.
		/// </summary>
		private void Awake()
		{
			if(subtitleCanvas == null)
			{
				throw new MissingComponentException("SubtitleCanvas not attached!");
			}
			if(subtitleButton == null)
			{
				throw new MissingComponentException("SubtitleButton not attached!");
			}
			if(subtitleHint == null)
			{
				throw new MissingComponentException("SubtitleHint not attached!");
			}
			if(videoController == null)
			{
				throw new MissingComponentException("VideoController not attached!");
			}
			if(extendPanelUI == null)
			{
				throw new MissingComponentException("Extend Panel not attached!");
			}
		}

		// Use this for initialization
		private void Start ()
		{
			// The first Text under this object is the display that every other method writes to.
			m_SubtitleText = GetComponentInChildren<Text>();
		}

		/// <summary>
		/// Runs only for a local video that has no subtitle chosen yet. The search runs
		/// synchronously on the main thread, and yielding its array makes Unity wait one frame.
		/// </summary>
		private IEnumerator SearchSubtitles()
		{
			if (CurrentVideo != null && CurrentVideo is DataModels.LocalVideoMedia &&
			    CurrentVideo.CurrentSubtitle == null)
			{
                var video = (DataModels.LocalVideoMedia)CurrentVideo;
			    var subtitles = new string[0];
			    yield return subtitles = PluginUtils.SubtitleUtil.SearchAllFormatSubtitleFiles(video.ParentPath);
				CurrentVideo.InitSubtitle(new List<string>(subtitles));
			}
		    yield return null;
		}
		
		private void Update()
		{
			// The comparison is by reference, so each new video object starts one search, and
			// switching to no video also passes here, where SearchSubtitles does nothing.
			if (CurrentVideo != m_SearchedVideo)
			{
				m_SearchedVideo = CurrentVideo;
				StartCoroutine(SearchSubtitles());
			}

			// With no subtitle files, the displayed text and the parsed items are cleared on every
			// frame.
			subtitleButton.SubtitleEnable = IsVideoHasSubtitleFiles();

			if (!subtitleButton.SubtitleEnable)
			{
                ResetSub();
				return;
			}

			// On most frames LoadSubtitle returns early because the file is unchanged or a load is
			// running; an exception from either call clears the display instead of stopping
			// Update.
			try
			{
				LoadSubtitle(CurrentVideo.CurrentSubtitle);
				ShowSubtitle();	
			}
			catch
			{
				ResetSub();
			}
		}
		
		/// <summary>
		/// With subtitle files, opens the extended panel at its subtitle list and hides the
		/// controller UI; otherwise it shows the hint if the hint is not already visible.
		/// </summary>
		public void ToggleSubtitleFunction()
		{
			if(IsVideoHasSubtitleFiles())
			{
				extendPanelUI.gameObject.SetActive(true);
				extendPanelUI.initSubtitleTitle();
				videoController.DeactivateControllerUI(true);
			}
			else if (!subtitleHint.gameObject.activeSelf)
				subtitleHint.gameObject.SetActive(true);
		}

		/// <summary>
		/// A null file name means no subtitle is selected. Only AirPlay and local videos load; for
		/// other video types nothing happens.
		/// </summary>
		private void LoadSubtitle(string fileName)
		{
			if (m_LoadingSubtitle)
				return;
			if (fileName == null)
			{
                ResetSub();
				return;
			}

		    if (CurrentVideo is DataModels.AirPlayVideoMedia)
		    {
                // For AirPlay the file name is itself the URL passed to HttpLoadFile.
                if (fileName.Equals(m_CurrentSubtitleFile))
		            return;
                isLoadSuccess = false;
                // Set before the thread starts, so the next Update starts no second load.
                m_LoadingSubtitle = true;
                m_CurrentSubtitleFile = fileName;
                m_Thread = new Thread(LoadNetSubtitleImpl);
                m_Thread.Start(fileName);
		    }
		    else if (CurrentVideo is DataModels.LocalVideoMedia)
		    {
		        var video = (DataModels.LocalVideoMedia) CurrentVideo;
                // Folder and name are joined with no separator added, e.g. "/videos/" + "a.srt"
                // gives "/videos/a.srt".
                string path = video.ParentPath + fileName;

                if (path.Equals(m_CurrentSubtitleFile))
					return;

				// The path is recorded before the read, so if the read returns null the same file
				// is not tried again until ResetLoadingSubtitleState clears it.
				isLoadSuccess = false;
                m_CurrentSubtitleFile = video.ParentPath + fileName;
				byte[] bytes = PluginUtils.IOUtils.LoadFile(m_CurrentSubtitleFile);
				if (bytes == null)
					return;
				
                m_Thread = new Thread(LoadSubtitleImpl);
                m_Thread.Start(bytes);
			}
		}

		/// <summary>
		/// Runs on the worker thread with the local file's bytes. It clears the cache, feeds the
		/// bytes in 1024-byte chunks to the charset detector, picks an encoding and parses, and it
		/// keeps the result only if this thread is still m_Thread.
		/// </summary>
		private void LoadSubtitleImpl(object bytes)
		{
			m_LoadingSubtitle = true;

			//Reset cache
			m_IndexSubtitle = 0;
			m_SubTitleContent = null;

			var parser = new SubParser();
		    var det = new Detector();
		    var observer = new CharsetDetectionObserver();
		    det.Init(observer);
		    var data = (byte[]) bytes;
		    var buf = new byte[1024];
		    var len = 0;
		    var done = false;
		    var isAscii = true;

			var arr = new byte[data.Length];
			Array.Copy(data, arr, data.Length);
			Stream copyStream = new MemoryStream(arr);
		        
			// Each chunk is tested for ASCII until one is not; that chunk and the ones after it go
			// to DoIt until DoIt reports done. E.g. a 3000-byte file is read as 1024, 1024 and 952
			// bytes; if only the second chunk has a non-ASCII byte, the second and third chunks
			// reach the detector.
			while ((len = copyStream.Read(buf, 0, buf.Length)) != 0)
			{
				if (isAscii)
					isAscii = det.isAscii(buf, len);
				if (!isAscii)
				{
					if (!done)
					{
						done = det.DoIt(buf, len, false);
					}
				}
			}
		        
			copyStream.Close();
			copyStream.Dispose();
		        
			det.DataEnd();
		        
			// The encoding is ASCII if every chunk was ASCII, else the detected charset, else
			// UTF-8. A charset name that GetEncoding rejects also falls back to UTF-8.
			Encoding enc = Encoding.UTF8;
			try
			{
				if (isAscii)
				{
					enc = Encoding.ASCII;
				}
				else
				{
					if (observer.Charset != null)
						enc = Encoding.GetEncoding(observer.Charset);
				}
			}
			catch(Exception) 
			{
				enc = Encoding.UTF8;
			}

		    try
		    {
			    using (MemoryStream ms = new MemoryStream(data))
			    {
				    var content = parser.ParseStream(ms, enc, null);
				    // Replaced meanwhile (ResetLoadingSubtitleState, a newer load): keeps out of the next video's subtitles.
				    if (m_Thread == Thread.CurrentThread)
					    m_SubTitleContent = content;
			    }
		    }
		    catch
		    {
			    // A parse failure leaves m_SubTitleContent null, so ShowSubtitle shows nothing.
			    m_LoadingSubtitle = false;
			    return;
		    }

			// An empty result, or one dropped as stale, also ends here without asking for an index
			// fix.
			if (m_SubTitleContent == null || m_SubTitleContent.Count == 0)
			{
				m_LoadingSubtitle = false;
				return;
			}

			// FixSubtitleIndex sets the text, a UI object: the main thread's ShowSubtitle runs it.
			needFixSubtitleIndex = true;
			
			m_LoadingSubtitle = false;
		}

		/// <summary>
		/// Works like LoadSubtitleImpl, but the bytes come from the URL: each 1024-byte chunk of
		/// the response is copied into memory while it is fed to detection. m_LoadingSubtitle was
		/// already set by LoadSubtitle.
		/// </summary>
		private void LoadNetSubtitleImpl(object filePath)
		{
		    var parser = new SubParser();
		    var det = new Detector();
		    var observer = new CharsetDetectionObserver();
		    det.Init(observer);
		    var buf = new byte[1024];
		    var len = 0;
		    var done = false;
		    var isAscii = true;

			//Reset cache
			m_IndexSubtitle = 0;
			m_SubTitleContent = null;

		    // A failed request clears the loading flag, but m_CurrentSubtitleFile keeps the URL,
		    // so the same URL is not requested again.
		    Stream st = HttpLoadFile((string)filePath);
		    if (st == null)
		    {
			    m_LoadingSubtitle = false;
			    return;
		    }
		    Stream downloaded = new MemoryStream();
            try
            {
                while ((len = st.Read(buf, 0, buf.Length)) != 0)
                {
                    downloaded.Write(buf, 0, len);
                    if (isAscii)
                        isAscii = det.isAscii(buf, len);
                    if (!isAscii)
                    {
                        if (!done)
                        {
                            done = det.DoIt(buf, len, false);
                        }
                    }
                }
            }
            catch
            {
                // The download broke off: no subtitle, as a failed request.
                st.Dispose();
                m_LoadingSubtitle = false;
                return;
            }

            st.Close();
            st.Dispose();

            det.DataEnd();

            Encoding enc = System.Text.Encoding.UTF8;
            try
            {
                if (isAscii)
                {
                    enc = Encoding.ASCII;
                }
                else
                {
                    if (observer.Charset != null)
                        enc = Encoding.GetEncoding(observer.Charset);
                }
            }
            catch (Exception)
            {
                enc = Encoding.UTF8;
            }

		    try
		    {
                using (Stream stream = downloaded)
			    {
				    var content = parser.ParseStream(stream, enc, null);
				    // Replaced meanwhile (ResetLoadingSubtitleState, a newer load): keeps out of the next video's subtitles.
				    if (m_Thread == Thread.CurrentThread)
					    m_SubTitleContent = content;
			    }
		    }
		    catch
		    {
			    m_LoadingSubtitle = false;
			    return;
		    }

		    if (m_SubTitleContent == null || m_SubTitleContent.Count == 0)
			{
				m_LoadingSubtitle = false;
				return;
			}
			
			// FixSubtitleIndex sets the text, a UI object: the main thread's ShowSubtitle runs it.
			needFixSubtitleIndex = true;

		    m_LoadingSubtitle = false;
        }
		

        /// <summary>
        /// 加载http url
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public static Stream HttpLoadFile(string url)
        {
            var windowsRequest = System.Net.WebRequest.Create(url) as System.Net.HttpWebRequest;
            System.Net.HttpWebResponse windowsResponse;
            try
            {
                windowsResponse = windowsRequest != null ? windowsRequest.GetResponse() as System.Net.HttpWebResponse : null;
            }
            catch (System.Net.WebException)
            {
                // An error answer (404...) or no server: no file, as a missing local one.
                return null;
            }
            if (windowsResponse != null)
            {
                Stream windowsStream = windowsResponse.GetResponseStream();
                if (windowsStream != null)
                {
                    return new BufferedStream(windowsStream);
                }
            }

            return null;
        }

		/// <summary>
		/// Stops at the first item whose EndTime is not before the position, or at the last item.
		/// E.g. items ending at 5, 10 and 15 with the position at 12: the loop passes 5 and 10 and
		/// stops at index 2. It clears the text and sets m_NeedUpdateSubtitle so the found item is
		/// written once the position is inside it.
		/// </summary>
		private void FixSubtitleIndex()
		{
			if (m_SubTitleContent == null || m_SubTitleContent.Count == 0)
				return;
			//把字幕跳到播放时的地方
			m_IndexSubtitle = 0;
			m_SubtitleText.text = string.Empty;
			foreach (SubtitleItem item in m_SubTitleContent)
			{
				if (item.EndTime < videoController.SeekPosition && m_IndexSubtitle < m_SubTitleContent.Count - 1)
					m_IndexSubtitle++;
				else
					break;
			}
			m_NeedUpdateSubtitle = true;
		}

		/// <summary>
		/// Called on every frame. It writes the current item while the position is inside it, moves
		/// on one item when the position has passed it, and otherwise blanks the text.
		/// </summary>
		public void ShowSubtitle()
		{
			if (m_SubTitleContent == null || m_SubTitleContent.Count == 0)
			{
				m_SubtitleText.text = string.Empty;
				return;
			}

			if (!isLoadSuccess)
			{
				isLoadSuccess = true;
				PluginUtils.ToastUtils.Instance.ShowToast(i18n.Translation.GetLanguage("SUBTITLE_LOAD_SUCCESS"));
			}

			if (needFixSubtitleIndex)
			{
				FixSubtitleIndex();
				needFixSubtitleIndex = false;
			}

			var current = m_SubTitleContent[m_IndexSubtitle];
			if (videoController.SeekPosition >= current.StartTime &&
			    videoController.SeekPosition <= current.EndTime)
			{
				if (m_NeedUpdateSubtitle)
				{
					m_SubtitleText.text = string.Join(Environment.NewLine, current.Lines.ToArray());
					m_NeedUpdateSubtitle = false;
				}
			}
			else if (videoController.SeekPosition > current.EndTime && m_IndexSubtitle < m_SubTitleContent.Count - 1)
			{
				m_IndexSubtitle++;
				current = m_SubTitleContent[m_IndexSubtitle];
				if (videoController.SeekPosition >= current.StartTime &&
				    videoController.SeekPosition <= current.EndTime)
				{
					m_SubtitleText.text = string.Join(Environment.NewLine, current.Lines.ToArray());
					m_NeedUpdateSubtitle = false;
				}
			}
			else
			{
				// A gap between items, or the time before the first item: the text is blanked and
				// the next frame inside an item writes it.
				m_SubtitleText.text = string.Empty;
				m_NeedUpdateSubtitle = true;
			}
		}
		
		/// <summary>
		/// Keeps m_CurrentSubtitleFile, so LoadSubtitle does not load the same file again
		/// afterwards.
		/// </summary>
		public void ResetSub()
		{
			m_SubtitleText.text = string.Empty;
			m_IndexSubtitle = 0;
			m_SubTitleContent = null;
		}
		
		/// <summary>
		/// Forgets the last file and clears the loading flag so the next LoadSubtitle starts a new
		/// load. Clearing m_Thread makes a running loader drop its result at its m_Thread check;
		/// Interrupt takes effect only if that thread blocks or sleeps.
		/// </summary>
		public void ResetLoadingSubtitleState()
		{
			m_CurrentSubtitleFile = null;
			m_LoadingSubtitle = false;
            if (m_Thread != null)
            {
                m_Thread.Interrupt();
                m_Thread = null;
            }
		}
	
		public bool IsVideoHasSubtitleFiles()
		{
		    return videoController.CurrentVideo != null && videoController.CurrentVideo.Subtitles != null &&
		           videoController.CurrentVideo.Subtitles.Count > 0;
		}
	}
}
