using System.Collections.Generic;
using UnityEngine;

namespace VRPlayer.GUIs
{
    /// <summary>
    /// Holds the previous and next page objects and requires both to be set.
    /// </summary>
    public class CenterController : MonoBehaviour
    {
        public GameObject PrePage;
        public GameObject NextPage;

        void Awake()
        {
            if (PrePage == null)
            {
                throw new MissingComponentException("PrePage not attached!");
            }

            if (NextPage == null)
            {
                throw new MissingComponentException("NextPage not attached!");
            }
        }
    }

    /// <summary>
    /// Layout for one page: per-item positions, popup positions and rotations, matched by index.
    /// </summary>
    public class PageItemTransform
    {
        public List<Vector3> PositionItems { get; set; }
        public List<Vector3> PopupPositionItems { get; set; }
        public List<Quaternion> RotationItems { get; set; }
    }

    /// <summary>
    /// Paging state for one page, linked to the list it belongs to.
    /// </summary>
    public class PageInfo
    {
        public ListInfo ListInfo { get; set; }
        public int Page { get; set; }
        public bool IsPrepareTurnPage { get; set; }
        public PageItemTransform ItemTransform { get; set; }
    }

    /// <summary>
    /// Shared state for a cylindrical list of pages, including the rotation flags and the current
    /// page.
    /// </summary>
    public class ListInfo
    {
        public CylinderListController CylinderListController { get; set; }
        /// <summary>
        /// Named a deque, but a Queue only adds at the back and removes from the front.
        /// </summary>
        public Queue<PageCanvas> PageDeque = new Queue<PageCanvas>();
        public List<PageCanvas> PageCanvases = new List<PageCanvas>();
        public int Angle { get; set; }
        public bool IsInitialized { get; set; }
        public bool IsRotating { get; set; }
        public bool IsPreRotating { get; set; }
        public int CurrentPage { get; set; }
        public Transform ParentTransform { get; set; }
    }
}
