/*
 * Holds the catalogue of videos the player browses, grouped by media type (local, featured,
 * AirPlay) and, for local and AirPlay, by folder. It also tracks which category, folder and index
 * the user is on. The constructor creates the SSDP locator, the four data services (each given
 * this manager) and the three category entries. VideoSourceWrapper exposes the singleton as
 * IVideoSourceManager. Chainable setters change the browsing state, and the count, list and
 * navigation methods then pick a folder or flat path through IsFolderStyle and IsFlatStyle.
 * Featured videos are always flat and come from the featured service's current page. Loading and
 * refresh run as coroutines on this object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using VRPlayer.DataModels;
using VRPlayer.Utils;
namespace VRPlayer.MedaiPlayer
{
    /// <summary>
    /// Lets callers reach the singleton typed as the interface, not as the concrete class.
    /// </summary>
    public static class VideoSourceWrapper
    {
        public static IVideoSourceManager Instance { get { return VideoSourceManager.Instance; } }
    }

    public class VideoSourceManager : Singleton<VideoSourceManager>, IVideoSourceManager
    {
        private MediaType currentCategory = MediaType.LOCAL_VIDEO;
        /// <summary>
        /// Only the three categories added in the constructor exist, and AddVideoToCategory throws
        /// for any other key.
        /// </summary>
        private Dictionary<MediaType, VideoCategory> videoCategoryDict = new Dictionary<MediaType, VideoCategory>();
        /// <summary>
        /// Keyed by the folder path that StringUtils derives from a video's path. Entries are
        /// created on demand by GetFolderFromVideo, and ClearLocalData empties this one.
        /// </summary>
        private Dictionary<string, VideoFolder> localFolderDict = new Dictionary<string, VideoFolder>();
        private Dictionary<string, VideoFolder> airPlayFolderDict = new Dictionary<string, VideoFolder>();
        /// <summary>
        /// Null means the user is at the folder-list level. CurrentFolderCount and IsInFolder
        /// depend on this.
        /// </summary>
        private VideoFolder currentFolder;
        private VideoBrowseStyle videoBrowseStyle;
        /// <summary>
        /// Position within the current folder or category list. Changing the category or folder
        /// leaves it as it was, so callers set it with SetIndex.
        /// </summary>
        private int index;
        public SsdpLocator ssdpLocator;

        /// <summary>
        /// The data services are created before the category entries exist, and each receives this
        /// manager.
        /// </summary>
        public VideoSourceManager()
        {
            ssdpLocator = new SsdpLocator();
            //init data services
            SampleDataService = new FeaturedDataService(this);
            NoviceHelpDataService = new NoviceHelpDataService(this);
            AirPlayDataService = new AirPlayDataService(this);
            LocalDataService = new LocalDataService(this);
            //init video category dictionary 
            videoCategoryDict.Add(MediaType.LOCAL_VIDEO, new VideoCategory());
            videoCategoryDict.Add(MediaType.FEATURED_VIDEO, new VideoCategory());
            videoCategoryDict.Add(MediaType.AIR_PLAY_VIDEO, new VideoCategory());

        }

        public FeaturedDataService SampleDataService { get; set; }
        public NoviceHelpDataService NoviceHelpDataService { get; set; }
        public AirPlayDataService AirPlayDataService { get; set; }
        public LocalDataService LocalDataService { get; set; }


        public BaseVideoMedia IntentVideo { get; set; }

        public BaseVideoMedia OutsideChainVideo { get; set; }
        public BaseVideoMedia NoviceHelpVideo { get; set; }
        public OutsideChain OutsideChain { get; set; }
        #region Loading Method
        public void StartLoading()
        {
            // The local service's loading enumerator runs as a coroutine on this MonoBehaviour.
            StartCoroutine(LocalDataService.LoadingLocalVideo());
        }

        public void StartRefresh()
        {
            StartCoroutine(Refresh());
        }


        #region Persist Method
        /// <summary>
        /// Returns the manager's own dictionary, so changes made through it change the catalogue.
        /// </summary>
        public Dictionary<MediaType, VideoCategory> VideoCategoryDict()
        {
            return this.videoCategoryDict;
        }

        public void AddVideoToCategory(BaseVideoMedia video, MediaType category)
        {
            // An unknown category throws instead of creating a new entry.
            if (!this.videoCategoryDict.ContainsKey(category))
            {
                throw new KeyNotFoundException();
            }
            VideoCategory videoCategory = this.videoCategoryDict[category];
            videoCategory.AddVideo(video);
        }

        #endregion


        #region Index Access Method
        /// <summary>
        /// Returns this for chaining, as in SetCurrentCategory(c).SetIndex(0). The value is not
        /// range-checked here; reads compare it against list counts.
        /// </summary>
        public IVideoSourceManager SetIndex(int index)
        {
            this.index = index;
            return this;
        }

        public int GetIndex()
        {
            return this.index;
        }

        /// <summary>
        /// The featured count comes from the service's current page, not from the dictionary entry.
        /// </summary>
        public int CurrentVideoCount()
        {
            if (HasCategory(this.currentCategory))
            {
                if (this.currentCategory == MediaType.FEATURED_VIDEO)
                {
                    return this.SampleDataService.GetCurrentPageFeaturedVideoCount();
                }
                return videoCategoryDict[this.currentCategory].VideoMediaList.Count;
            }
            return 0;
        }

        /// <summary>
        /// At folder-list level this counts the folders of the current category: the AirPlay
        /// dictionary for AirPlay, and the local one for any other category. Inside a folder it
        /// counts that folder's videos.
        /// </summary>
        public int CurrentFolderCount()
        {
            if (this.currentFolder == null)
            {
                if (GetCurrentCategory() == MediaType.AIR_PLAY_VIDEO)
                {
                    return airPlayFolderDict.Keys.Count;
                }
                return localFolderDict.Keys.Count;
            }
            return this.currentFolder.VideoMediaList.Count;
        }


        /// <summary>
        /// The two style checks never both hold. If the style is neither value and the category
        /// isn't featured, both fail and the count is 0.
        /// </summary>
        public int CurrentItemCount()
        {
            if (IsFolderStyle())
            {
                return CurrentFolderCount();
            }
            else if (IsFlatStyle())
            {
                return CurrentVideoCount();
            }
            else
            {
                return 0;
            }
        }
        #endregion

        #region Category Access Method
        public IVideoSourceManager SetCurrentCategory(MediaType category)
        {
            this.currentCategory = category;

            // Featured data is requested only while IsLoadedFeatured is false. The request starts
            // as a coroutine, and this method returns without waiting for it.
            if (this.currentCategory == MediaType.FEATURED_VIDEO && !SampleDataService.IsLoadedFeatured)
            {
                StartCoroutine(SampleDataService.RequestFeatureData());
            }
            return this;
        }
        #endregion

        #region Folder Access Method
        public IVideoSourceManager SetCurrentFolder(VideoFolder folder)
        {
            this.currentFolder = folder;
            return this;
        }

        public bool IsInFolder()
        {
            return (this.GetCurrentFolder() != null);
        }
        #endregion
        #endregion

        #region Misc Method

        public VideoBrowseStyle GetVideoBrowseStyle()
        {
            return this.videoBrowseStyle;
        }

        public IVideoSourceManager SetVideoBrowseStyle(VideoBrowseStyle style)
        {
            this.videoBrowseStyle = style;
            // Saves the enum's name as a string under this key.
            PlayerPrefs.SetString("BROWSE_STYLE_PREF_KEY", videoBrowseStyle.ToString());
            return this;
        }

        public bool IsFlatStyle()
        {
            // The featured category counts as flat whatever style is chosen, and IsFolderStyle
            // excludes it to match.
            return this.videoBrowseStyle == VideoBrowseStyle.FlatStyle || this.currentCategory == MediaType.FEATURED_VIDEO;
        }

        public bool IsFolderStyle()
        {
            return this.videoBrowseStyle == VideoBrowseStyle.FolderStyle && this.currentCategory != MediaType.FEATURED_VIDEO;
        }

        public MediaType GetCurrentCategory()
        {
            return this.currentCategory;
        }

        public bool IsCurrentCategory(MediaType category)
        {
            return category == this.currentCategory;
        }

        public VideoFolder GetCurrentFolder()
        {
            return this.currentFolder;
        }

        public bool HasCategory(MediaType category)
        {
            return this.videoCategoryDict.ContainsKey(category);
        }

        public bool IsOutsideChainType()
        {
            return this.OutsideChainVideo != null;
        }

        public bool IsIntentType()
        {
            return this.IntentVideo != null;
        }

        #endregion


        #region Level 2: Video Presenter
        /// <summary>
        /// Priority order: the novice-help video when the "NOVICEING" key exists with any value,
        /// then the outside-chain video, then the intent video, and only then the indexed video of
        /// the current folder or category.
        /// </summary>
        public BaseVideoMedia GetCurrentVideoMedia()
        {
            if (PlayerPrefs.HasKey("NOVICEING") && NoviceHelpVideo != null)
            {
                return NoviceHelpVideo;
            }
            if (IsOutsideChainType())
            {
                return OutsideChainVideo;
            }
            if (IsIntentType())
            {
                return IntentVideo;
            }
            if (IsFolderStyle())
            {
                if (this.currentFolder == null)
                {
                    return null;
                }
                // An index past the end yields null rather than throwing.
                if (this.index >= this.currentFolder.VideoMediaList.Count)
                {
                    return null;
                }
                return this.currentFolder.VideoMediaList[this.index];
            }
            else
            {
                if (!HasCategory(this.currentCategory))
                {
                    return null;
                }

                if (this.currentCategory == MediaType.FEATURED_VIDEO)
                {
                    // Featured lookup is delegated to the service, which holds the current page.
                    return SampleDataService.GetFeaturedVideoAtIndex(this.index);
                }
                VideoCategory videoCategory = videoCategoryDict[this.currentCategory];
                if (this.index >= videoCategory.VideoMediaList.Count)
                {
                    return null;
                }
                return videoCategory.VideoMediaList[this.index];
            }
        }
        #endregion

        #region Level 2: Video List Presenter

        /// <summary>
        /// Builds a new list on each call, in the dictionary's enumeration order, from the AirPlay
        /// or local folders depending on the category.
        /// </summary>
        public List<VideoFolder> GetVideoFolderList()
        {
            var list = new List<VideoFolder>();

            if (GetCurrentCategory() == MediaType.AIR_PLAY_VIDEO)
            {
                Debug.Log(airPlayFolderDict.Keys);
                foreach (string path in airPlayFolderDict.Keys)
                {
                    list.Add(airPlayFolderDict[path]);
                }
            }
            else
            {
                foreach (string path in localFolderDict.Keys)
                {
                    list.Add(localFolderDict[path]);
                }
            }
            return list;
        }

        /// <summary>
        /// Returns the live list of the category or folder rather than a copy. When nothing
        /// matches, it returns a new empty list.
        /// </summary>
        public List<BaseVideoMedia> GetVideoMediaList()
        {
            List<BaseVideoMedia> list = new List<BaseVideoMedia>();
            if (IsFlatStyle())
            {
                if (HasCategory(this.currentCategory))
                {
                    list = videoCategoryDict[this.currentCategory].VideoMediaList;
                }
            }
            else if (IsFolderStyle())
            {
                if (this.currentFolder != null)
                {
                    list = this.currentFolder.VideoMediaList;
                }
            }
            return list;
        }

        /// <summary>
        /// An intent video turns off forward navigation. Worked example: in a folder of 5 videos,
        /// index 3 gives true and index 4 gives false.
        /// </summary>
        public bool HasNextVideo()
        {
            if (IsIntentType())
            {
                return false;
            }
            if (IsFolderStyle())
            {
                if (this.currentFolder == null)
                {
                    return false;
                }
                return this.index < this.currentFolder.VideoMediaList.Count - 1;
            }
            if (IsFlatStyle())
            {
                if (!HasCategory(this.currentCategory))
                {
                    return false;
                }
                if (this.currentCategory == MediaType.FEATURED_VIDEO)
                {
                    return this.index < this.SampleDataService.GetCurrentPageFeaturedVideoCount() - 1;
                }
                return this.index < videoCategoryDict[this.currentCategory].VideoMediaList.Count - 1;
            }
            return false;
        }

        /// <summary>
        /// Only the lower bound matters here: any index above 0 can step back, once a category or
        /// folder is available.
        /// </summary>
        public bool HasPreviousVideo()
        {
            if (IsIntentType())
            {
                return false;
            }
            else
            {
                if (IsFlatStyle() && !HasCategory(this.currentCategory))
                {
                    return false;
                }
                if (IsFolderStyle() && this.currentFolder == null)
                {
                    return false;
                }
                return this.index > 0;
            }
        }


        /// <summary>
        /// At the last video this leaves the index unchanged instead of wrapping, and still returns
        /// this for chaining.
        /// </summary>
        public IVideoSourceManager ForwardVideo()
        {
            if (HasNextVideo())
            {
                index++;
            }
            return this;
        }

        public IVideoSourceManager BackwardVideo()
        {
            if (HasPreviousVideo())
            {
                index--;
            }
            return this;
        }

        #endregion

        #region Privatge Method

        /// <summary>
        /// Finds or creates the folder that holds a video, in the dictionary that matches the
        /// current category.
        /// </summary>
        public VideoFolder GetFolderFromVideo(BaseVideoMedia video)
        {
            if (GetCurrentCategory() == MediaType.AIR_PLAY_VIDEO)
            {
                return GetFolderFromVideo(airPlayFolderDict, video);
            }
            return GetFolderFromVideo(localFolderDict,video);
        }

        private VideoFolder GetFolderFromVideo(Dictionary<string, VideoFolder> dict, BaseVideoMedia video)
        {
            // Folders are keyed by the video's parent path, so videos in the same directory share
            // one VideoFolder object.
            string folderPath = StringUtils.GetFolderPathFromAbsolutePath(video.Path);
            if (dict.ContainsKey(folderPath))
            {
                return dict[folderPath];
            }

            string folderName = StringUtils.GetFolderNameFromAbsolutePath(video.Path);
            // The display name goes through the AirPlay path helper and then URL unescaping, so
            // encoded characters such as %20 appear as spaces.
            folderName = Uri.UnescapeDataString(StringUtils.GetFolderNameFromAirPlayPath(folderName));
            VideoFolder newFolder = new VideoFolder(folderPath, folderName);

            // The new folder is registered for later lookups, but the video is not added to it
            // here.
            dict.Add(folderPath, newFolder);
            return newFolder;
        }
        #endregion

      
        /// <summary>
        /// Yields the chosen service's enumerator so Unity runs it as a nested coroutine. The
        /// featured category does nothing.
        /// </summary>
        public IEnumerator Refresh()
        {
            if (GetCurrentCategory() == MediaType.LOCAL_VIDEO)
            {
                yield return LocalDataService.RefreshLocalVideo();
            }
            else if (GetCurrentCategory() == MediaType.AIR_PLAY_VIDEO)
            {
                yield return AirPlayDataService.RefreshAirplayData();
            }
        }

       

        public void ConnectToServer(string selectedDeviceLocation)
        {
            // The connection runs as a coroutine, so this returns before the connection completes.
            StartCoroutine(AirPlayDataService.ConnectToServer(selectedDeviceLocation));
        }

        /// <summary>
        /// Only local data is cleared: the local folders and the local category list. AirPlay and
        /// featured data stay as they are.
        /// </summary>
        public void ClearLocalData()
        {
            localFolderDict.Clear();
            videoCategoryDict[MediaType.LOCAL_VIDEO].VideoMediaList.Clear();
        }

        public void RequestOutsideChain()
        {
            StartCoroutine(AirPlayDataService.RequestOutsideChain());
        }

    }
}
