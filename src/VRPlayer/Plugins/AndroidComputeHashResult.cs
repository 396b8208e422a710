#if UNITY_ANDROID && !UNITY_EDITOR

using UnityEngine;

namespace VRPlayer.Plugins
{
    /// <summary>
    /// Wraps a Java hash task object. Every property is a synchronous JNI call into that object.
    /// </summary>
    public class AndroidComputeHashResult : IComputeHashResult
    {

        readonly AndroidJavaObject m_javaHashResult;

        public AndroidComputeHashResult(string path)
        {
            AndroidJavaClass dataServiceUtilPluginClass = new AndroidJavaClass("com.vallanor.moonplayer.dataservice.HashV1ResultUtil");
            if (dataServiceUtilPluginClass != null)
            {
                // The Java class makes a task for this path, which is started immediately.
                // Callers then poll IsFinished.
                m_javaHashResult = dataServiceUtilPluginClass.CallStatic<AndroidJavaObject>("AsyncHashV1ResultTask", path);
                m_javaHashResult.Call("start");
            }
        }

    

        public bool IsFinished
        {
            get
            {
                return m_javaHashResult.Call<bool>("isFinished");
            }
        }

        public bool HasError
        {
            get
            {
                return m_javaHashResult.Call<bool>("hasError");
            }
        }

        public string Hash
        {
            get
            {
                return m_javaHashResult.Call<string>("getHash");
            }
        }

        public string ErrorMessage
        {
            get
            {
                return m_javaHashResult.Call<string>("getErrorMessage");
            }
        }

        public long Size
        {
            get
            {
                return m_javaHashResult.Call<long>("getSize");
            }
        }

    }

}

#endif
