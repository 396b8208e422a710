/*
 * Two static adapter classes expose controller and headset button, touch, orientation and
 * recentering state as properties, and each getter here returns false, a zero Vector2 or a
 * Quaternion with all components zero. VRInput ORs these flags with Unity Input buttons in
 * MainButtonDown, MainButtonUp, TouchpadDown, TouchpadUp, the Cancel properties and IsFingerOn, so
 * while they stay false only Unity's own Fire1 and Cancel buttons and the mouse drive its events.
 */
using UnityEngine;

namespace VRStandardAssets.Utils
{
public class TalriRixInput {   
	/// <summary>
	/// Only this class has HmdButtonUp; VRInput reads it in MainButtonUp alongside the controller
	/// click release.
	/// </summary>
	public static bool HmdButtonUp {
		get {
			return false;
		}
	}

	public static bool ControllerIsTouching
	{
		get
		{
			return false;
		}
	}

	public static bool ControllerTouchDown
	{
		get
		{
			return false;
		}
	}

	public static bool ControllerTouchUp
	{
		get
		{
			return false;
		}
	}

	public static Vector2 ControllerTouchPosition
	{
		get
		{
			return new Vector2();
		}
	}
		
	/// <summary>
	/// new Quaternion() sets x, y, z and w all to zero, which differs from Quaternion.identity;
	/// VRInput.ControllerOrientation returns this value unchanged.
	/// </summary>
	public static Quaternion ControllerOrientation
	{
		get
		{
			return new Quaternion ();
		}
	}

	public static bool ControllerClickButtonState
	{
		get
		{
			return false;
		}
	}

	public static bool ControllerClickButtonDown
	{
		get
		{
			return false;
		}
	}

	public static bool ControllerClickButtonUp
	{
		get
		{
			return false;
		}
	}

	public static bool ControllerAppButtonState
	{
		get
		{
			return false;
		}
	}

	public static bool ControllerAppButtonDown
	{
		get
		{
			return false;
		}
	}

	public static bool ControllerAppButtonUp
	{
		get
		{
			return false;
		}
	}

	public static bool ControllerRecentered
	{
		get
		{
			return false;
		}
	}
}

/// <summary>
/// Like TalriRixInput, every member returns false or a default value.
/// </summary>
public class DaydreamInput
{   
	public static bool ControllerIsTouching
	{
		get
		{
            return false;
		}
	}

	public static bool ControllerTouchDown
	{
		get
		{
            return false;
		}
	}

	public static bool ControllerTouchUp
    {
		get
		{
            return false;
		}
	}

	public static Vector2 ControllerTouchPosition
	{
		get
		{
			return new Vector2();
		}
	}

	public static Quaternion ControllerOrientation
	{
		get
		{
			return new Quaternion ();
		}
	}

	public static bool ControllerClickButtonState
	{
		get
		{
            return false;
		}
	}

	public static bool ControllerClickButtonDown
	{
		get
		{
            return false;
		}
	}

	public static bool ControllerClickButtonUp
	{
		get
		{
            return false;
		}
	}

	public static bool ControllerAppButtonState
	{
		get
		{
            return false;
		}
	}

	public static bool ControllerAppButtonDown
	{
		get
		{
            return false;
		}
	}

	public static bool ControllerAppButtonUp
	{
		get
		{
            return false;
		}
	}

	public static bool ControllerRecentering
	{
		get
		{
            return false;
		}
	}

	public static bool ControllerRecentered
	{
		get
		{
            return false;
		}
	}
}
}
