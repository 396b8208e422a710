/*
 * Declares a contract for starting, stopping, binding and refreshing a video data service and
 * querying whether it is searching, plus a callback contract that receives published videos,
 * thumbnail updates, search completion and full video lists.
 */
using System.Collections.Generic;
using VRPlayer.DataModels;

namespace VRPlayer.Plugins
{
    public interface IDataServiceMedium
    {
        void StartRefresh();
        void StopRefresh();

        void StartService();
        void StopService();
        void BindService();
        void UnbindService();

        bool IsSearching();

        void GetVideosByCallback();

        void SetDataServiceMediumCallback(AndroidDataServiceMediumCallback dataServiceMediumCallback);
    }

    public interface IDataServiceMediumCallBack
    {
        void OnPublishVideoMedia(LocalVideoMedia videoMedia);
        void OnUpdateThumbnailData(LocalVideoMedia videoMedia);
        void OnSearchCompleted();
        void OnGetVideosCompleted(List<LocalVideoMedia> videoMedias);
    }
}
