/*
 * Callbacks for the start, success and failure of a featured-data load.
 */
namespace VRPlayer.DataModels
{
    public interface FeaturedDataServiceListener
    {
        void OnStartLoad();
        void OnLoadDataSuccess();
        void OnLoadDataError(string wwwError);
    }
}
