/*
 * Shared interop types: ConnectionState lists connection stages, PluginEvents numbers viewer
 * events from zero, and MiTransform pairs a position with a rotation in declared field order for
 * native code.
 */
using UnityEngine;
using UnityEngine.VR;
using System.Runtime.InteropServices;

namespace TALRIRIX
{
    public enum ConnectionState
    {
        Disconnected,
        Scanning,
        Connecting,
        Connected,
        Error,
    };

	/// <summary>
	/// Hold values corresponding to every viewer event.
	/// </summary>
	public enum PluginEvents
	{
		/// <summary>
		/// Later members take consecutive values, so QuitRenderThread is 10; inserting a member
		/// renumbers every member after it.
		/// </summary>
		InitRenderThread = 0,
		Pause,
		Resume,
		LeftEyeEndFrame,
		RightEyeEndFrame,
		TimeWarp,
		PlatformUI,
		PlatformUIConfirmQuit,
		ResetVrModeParams,
		PlatformUITutorial,
		QuitRenderThread,
	};

    [StructLayout(LayoutKind.Sequential)]
    public struct MiTransform
    {
        public Vector3 Position;
        public UnityEngine.Quaternion Rotation;
    }
}
