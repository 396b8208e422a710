using UnityEngine;

/// <summary> Interface for pointers that can be used with the GvrPointerPhysicsRaycaster.
/// </summary>
public interface IGvrPointer {
  /// <summary> Whether the pointer should use the exit radius for raycast calculations. This keeps
  /// objects from being exited unless far enough outside the original enter radius.</summary>
  bool ShouldUseExitRadiusForRaycast { get; set; }

  /// <summary> Called by GvrPointerInputModule every frame when the module is activated.</summary>
  void OnInputModuleEnabled();

  /// <summary> Called by GvrPointerInputModule every frame when the module is deactivated.</summary>
  void OnInputModuleDisabled();

  /// <summary> Called by GvrPointerInputModule when pointer enters this object.</summary>
  void OnPointerEnter(GameObject targetObject, Vector3 intersectionPosition,
      Ray intersectionRay, bool isInteractive);

  /// <summary> Called by GvrPointerInputModule when pointer is over this object. This is called
  /// every frame between OnPointerEnter and OnPointerExit.</summary>
  void OnPointerHover(GameObject targetObject, Vector3 intersectionPosition,
      Ray intersectionRay, bool isInteractive);

  /// <summary> Called by GvrPointerInputModule when pointer exits this object.</summary>
  void OnPointerExit(GameObject targetObject);

  /// <summary> Called by GvrPointerInputModule when pointer button is clicked down.</summary>
  void OnPointerClickDown();

  /// <summary> Called by GvrPointerInputModule when pointer button is clicked up.</summary>
  void OnPointerClickUp();

  /// <summary> Return max distance for creating raycasts.</summary>
  float GetMaxPointerDistance();

  /// <summary> Return transform to use for pointer ray, or null to use default.</summary>
  Transform GetPointerTransform();

  /// <summary> Return the enter and exit radii to use for testing whether the pointer is
  /// intersecting an object.</summary>
  void GetPointerRadius(out float enterRadius, out float exitRadius);
}
