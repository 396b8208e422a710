/*
 * Callbacks a data service invokes on connection, data loading and search outcomes; the error
 * callbacks carry a message string.
 */
namespace VRPlayer.DataModels
{
    public interface DataServiceListener
    {         
        void OnConnectSuccess();      
        void OnConnectError(string error);        
        void OnLoadDataSuccess();       
        void OnLoadDataError(string wwwError);    
        void OnStartSearch();           
        void OnSearchCompleted();
    }
}
