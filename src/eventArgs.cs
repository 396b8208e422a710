/// <summary> Contains arguments for events on the controller or headset.</summary>
public struct ClickedEventArgs
{
	/// <summary>
	/// The controller's index. Could be used to differentiate between left and right controller.
	/// </summary>
	public uint controllerIndex;
	/// <summary>
	/// The trigger flags. Can indicate clicked, app button, home button or touchpad.
	/// </summary>
	public uint flags;
	/// <summary>
	/// The horizontal axis value of the touchpad, in the range -1 to 1, where 0 is centered, -1 is left and +1 is right.
	/// </summary>
	public float padX;
	/// <summary>
	/// The vertical axis value of the touchpad, in the range -1 to 1, where 0 is centered, -1 is down and +1 is up.
	/// </summary>
	public float padY;
}

/// <summary>
/// Defines the delegate of a clicked event.
/// </summary>
public delegate void ClickedEventHandler(object sender, ClickedEventArgs e);

/// <summary>
/// Contains arguments for gaze events.
/// </summary>
public struct GazeEventArgs
{
	/// <summary>
	/// The distance to the gazed target.
	/// </summary>
	public float distance;
}

/// <summary>
/// Defines the delegate of a gaze event.
/// </summary>
public delegate void GazeEventHandler(object sender, GazeEventArgs e);

/// <summary>
/// Contains arguments for pointing events.
/// </summary>
public struct PointerEventArgs
{
	/// <summary>
	/// The controller's index. Could be used to differentiate between left and right controller.
	/// </summary>
	public uint controllerIndex;
	/// <summary>
	/// The trigger flags. 
	/// </summary>
	public uint flags;
	/// <summary>
	/// The distance to the pointed target.
	/// </summary>
	public float distance;
	/// <summary>
	/// The pointed target.
	/// </summary>
	public UnityEngine.Transform target;
}

/// <summary>
/// Defines the delegate of a pointer event.
/// </summary>
public delegate void PointerEventHandler(object sender, PointerEventArgs e);
