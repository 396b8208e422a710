using UnityEngine;

/// <summary> Defines an interface for providing and managing a page of content.</summary>
public interface IPageProvider {
  /// <summary> Returns the vertical spacing between pages in meters.</summary>
  float GetSpacing();

  /// <summary> Returns the number of pages to show.</summary>
  int GetNumberOfPages();

  /// <summary> Returns a gameobject that will be rendered for a given index.</summary>
  RectTransform ProvidePage(int index);

  /// <summary> Called by the viewer when a page is no longer needed.</summary>
  void RemovePage(int index, RectTransform page);
}
