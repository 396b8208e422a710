using UnityEngine;
using UnityEngine.UI;

using VRPlayer.DataModels;
using VRPlayer.MedaiPlayer;

using VRStandardAssets.Utils;


namespace VRPlayer.GUIs
{
	public class TopController : MonoBehaviour
	{
		public NavgiationBarController navgiationBarController;
		
		public GameObject back;
		public GameObject refresh;
		public GameObject switchMode;
		public GameObject folder;

		public Image folderIcon;
		public Image flatIcon;

		private VRInteractiveItem backInteractive;
		private VRInteractiveItem refreshInteractive;
		private VRInteractiveItem switchInteractive;

		public ListInfo ListInfo { get; set; }

		private void Awake()
		{
			if (navgiationBarController == null)
			{
				throw new MissingComponentException("NavgiationBarController not attached!");
			}

			if (folderIcon == null)
			{
				throw new MissingComponentException("FolderIcon not attached!");
			}
			if (flatIcon == null)
			{
				throw new MissingComponentException("FlatIcon not attached!");
			}

			if (back == null)
			{
				throw new MissingComponentException("Back not attached!");
			}
			if (refresh == null)
			{
				throw new MissingComponentException("refresh not attached!");
			}
			if (switchMode == null)
			{
				throw new MissingComponentException("switchMode not attached!");
			}
			if (folder == null)
			{
				throw new MissingComponentException("folder not attached!");
			}
		}

		private void OnEnable()
		{
			backInteractive = back.GetComponent<VRInteractiveItem>();
			if (backInteractive != null)
			{
				backInteractive.OnClick += HandleBackClick;
			}

			refreshInteractive = refresh.GetComponent<VRInteractiveItem>();
			if (refreshInteractive != null)
			{
				refreshInteractive.OnClick += HandleRefreshClick;
			}

			switchInteractive = switchMode.GetComponent<VRInteractiveItem>();
			if (switchInteractive != null)
			{
				switchInteractive.OnClick += HandleSwitchClick;
			}
		}

		private void OnDisable()
		{
			if (backInteractive != null)
			{
				backInteractive.OnClick -= HandleBackClick;
			}
			if (refreshInteractive != null)
			{
				refreshInteractive.OnClick -= HandleRefreshClick;
			}
			if (switchInteractive != null)
			{
				switchInteractive.OnClick -= HandleSwitchClick;
			}
		}

		private void HandleSwitchClick()
		{
            if (VideoSourceWrapper.Instance.GetCurrentCategory() == MediaType.FEATURED_VIDEO)
            {
	            return;
            }

#if UNITY_ANDROID
            PluginUtils.Umeng.Event("unity_click_switch_browser_mode");
#endif

			if (VideoSourceWrapper.Instance.IsFlatStyle())
			{
				VideoSourceWrapper.Instance.SetVideoBrowseStyle(VideoBrowseStyle.FolderStyle);

				RenderFolderStyleUI();
			}
			else if (VideoSourceWrapper.Instance.IsFolderStyle())
			{
				VideoSourceWrapper.Instance.SetVideoBrowseStyle(VideoBrowseStyle.FlatStyle);

				RenderFlatStyleUI();
			}

			if (ListInfo != null)
			{
				ListInfo.CylinderListController.ResetAllListDatas();
			}
		}

		private void RenderFlatStyleUI()
		{
			folderIcon.gameObject.SetActive(true);
			flatIcon.gameObject.SetActive(false);
		}

		private void RenderFolderStyleUI()
		{
			folderIcon.gameObject.SetActive(false);
			flatIcon.gameObject.SetActive(true);
		}

		private void HandleRefreshClick()
		{
			VideoSourceWrapper.Instance.StartRefresh();
		}

		public void HandleBackClick()
		{
			if (!VideoSourceWrapper.Instance.IsInFolder())
			{
				return;
			}

			if (ListInfo != null)
			{
				ListInfo.CylinderListController.ResetCurrentList();
			}

			VideoSourceWrapper.Instance.SetCurrentFolder(null);
			
			navgiationBarController.ShowNavBar();
			switchMode.SetActive (true);
			back.gameObject.SetActive(false);
			folder.gameObject.SetActive(false);
		}

		private void Start()
		{
			if (VideoSourceWrapper.Instance.IsInFolder())
			{
				folder.SetActive(true);
				Text folderText = folder.GetComponentInChildren<Text>();
				if (folderText != null)
				{
					folderText.text = VideoSourceWrapper.Instance.GetCurrentFolder().FolderName;
				}
			}
			else
			{
				folder.SetActive(false);
			}

			back.SetActive(VideoSourceWrapper.Instance.IsInFolder());
			
			if (VideoSourceWrapper.Instance.IsFolderStyle())
			{
				RenderFolderStyleUI();
			}
			else if (VideoSourceWrapper.Instance.IsFlatStyle())
			{
				RenderFlatStyleUI();
			}
		}

		public void EnterFolder(string folderName)
		{
			navgiationBarController.HideNavBar();
			back.SetActive(true);
			folder.SetActive(true);
			switchMode.SetActive(false);
			Text folderText = folder.GetComponentInChildren<Text>();
			if (folderText != null)
			{
				folderText.text = folderName;
			}
		}
	}
}
