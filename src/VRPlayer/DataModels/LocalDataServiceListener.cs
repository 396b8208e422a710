/*
 * Callbacks marking the start and success of local data loading and of a search.
 */
namespace VRPlayer.DataModels
{
    public interface LocalDataServiceListener
    {        
        void OnStartLoad();        
        void OnLoadDataSuccess();        
        void OnStartSearch();         
        void OnSearchCompleted();       
    }
}
