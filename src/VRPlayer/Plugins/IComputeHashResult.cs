#if UNITY_ANDROID && !UNITY_EDITOR

using System;

namespace VRPlayer.Plugins
{
    public interface IComputeHashResult
    {
        bool     IsFinished   { get; }
        bool     HasError     { get; }

        String   Hash         { get; }
        long     Size         { get; }
        String   ErrorMessage { get; }
    }
}

#endif
