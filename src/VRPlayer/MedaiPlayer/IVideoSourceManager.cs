using System.Collections.Generic;
using VRPlayer.DataModels;

namespace VRPlayer.MedaiPlayer
{
    public enum VideoBrowseStyle
    {
        FlatStyle = 0,
        FolderStyle = 1
    }

    public interface IVideoSourceManager
    {
        void StartLoading();
        void StartRefresh();

        IVideoSourceManager SetIndex(int index);
        int           GetIndex();

        int CurrentVideoCount();
        int CurrentFolderCount();
        int CurrentItemCount();

        IVideoSourceManager SetVideoBrowseStyle(VideoBrowseStyle style);
        VideoBrowseStyle GetVideoBrowseStyle();
        bool IsFolderStyle();
        bool IsFlatStyle();

        // Video folders
        IVideoSourceManager SetCurrentFolder(VideoFolder folder);
        bool IsInFolder();
        VideoFolder GetCurrentFolder();
        List<VideoFolder> GetVideoFolderList();

        // Category (VR, PhotoSphere, SurroundVideo)
        bool IsCurrentCategory(MediaType category);
        bool HasCategory(MediaType category);
        MediaType GetCurrentCategory();
        IVideoSourceManager SetCurrentCategory(MediaType category);

        bool HasNextVideo();         // True if ForwardVideo can be called
        bool HasPreviousVideo();     // True if BackwardVideo can be called

        // Video files in the current folder properties.
        BaseVideoMedia GetCurrentVideoMedia();
        List<BaseVideoMedia> GetVideoMediaList();

        // Actions.
        IVideoSourceManager ForwardVideo();
        IVideoSourceManager BackwardVideo();

        BaseVideoMedia IntentVideo { get; set; }

        // Video from outside links
        BaseVideoMedia OutsideChainVideo { get; set; }
        // NoviceHelp
        BaseVideoMedia NoviceHelpVideo { get; set; }
        OutsideChain OutsideChain { get; set; }
        bool IsIntentType();

        // Each type of source has its own data service.
        FeaturedDataService SampleDataService { get; set; }
        NoviceHelpDataService NoviceHelpDataService { get; set; }
        AirPlayDataService AirPlayDataService { get; set; }
        LocalDataService LocalDataService { get; set; }

#if UNITY_ANDROID && !UNITY_EDITOR
        void ConnectToServer(string selectedDeviceLocation);
#endif
        void RequestOutsideChain();
    }
}
