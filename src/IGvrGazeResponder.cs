using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>Provides an interface for a VR gaze pointer data receiver.</summary>
public interface IGvrGazeResponder {
  /// <summary>Called when the user's look starts hitting this object.</summary>
  void OnGazeEnter();

  /// <summary>Called when the user's look stops hitting this object.</summary>
  void OnGazeExit();

  /// <summary>Called when the user performs a trigger action while looking at this object.</summary>
  void OnGazeTrigger();
}

/// <summary>Provides an interface for receiving VR pointer hover event notifications.</summary>
public interface IGvrPointerHoverHandler : IEventSystemHandler {
  /// <summary>Processes pointer hover events.</summary>
  void OnGvrPointerHover(PointerEventData eventData);
}
