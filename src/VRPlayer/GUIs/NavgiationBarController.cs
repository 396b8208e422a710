/*
 * Runs the three-tab navigation bar (local, featured, air play). A tab click highlights that tab
 * and stores it under LAST_TAB. It then sets which loading, connect and page-hint areas and top
 * controls are visible, switches the cylinder list, and selects the category from index 0. Start
 * registers one listener per data service, then restores the last tab, and then either hides the
 * bar inside a folder or starts loading and refresh. The featured and air play listeners toggle
 * loadingArea directly. The local listener only sets LoadingAreaActive, which Update applies while
 * the local tab is current.
 */
using UnityEngine;
using UnityEngine.UI;
using VRStandardAssets.Utils;
using VRPlayer.DataModels;
using VRPlayer.MedaiPlayer;
using PluginUtils;
using VRPlayer.i18n;

namespace VRPlayer.GUIs
{
	public class NavgiationBarController : MonoBehaviour
	{	
		/// <summary>
		/// These values are stored under LAST_TAB and compared with CurrentNavBar.
		/// </summary>
		public const int TAB_LOCAL = 0;
		public const int TAB_FEATURE = 1;
		public const int TAB_AIRPLAY = 2;
		public CylinderListController cylinderListController;
		public TopController topController;
		public GameObject local;
		public GameObject sample;
		public GameObject airplay;
		public Text settingCategoryText;
		public Text localVideoCategoryText;
		public Text featuredVideoCategoryText;
		public Text airPlayCategoryText;
		public RawImage localIcon;
		public RawImage sampleIcon;
		public RawImage airplayIcon;
		public GameObject airplayArea;
		public GameObject emptArea;
		public GameObject loadingArea;
		public GameObject pageHintArea;
		private VRInteractiveItem localInteractiveItem;
		private VRInteractiveItem sampleInteractiveItem;
		private VRInteractiveItem airplayInteractiveItem;
		/// <summary>
		/// Written by the local listener and applied to loadingArea only in Update.
		/// </summary>
		public bool LoadingAreaActive { get; set;}
		public int CurrentNavBar{ get; set; }
		/// <summary>
		/// White at 40% alpha, used for tabs that are not selected.
		/// </summary>
		private readonly Color transparentColor = new Color(1f,1f,1f,0.4f);

		/// <summary>
		/// Reports local loading through a flag instead of setting loadingArea, so the indicator is
		/// not changed while another tab is shown.
		/// </summary>
		private class LocalListener: LocalDataServiceListener{
			private NavgiationBarController barController;
			
			public LocalListener(NavgiationBarController navgiationBarController){
				barController = navgiationBarController;
			}
			
			public void OnStartLoad(){
				if (barController == null ) {
					return;
				}
				barController.LoadingAreaActive = true;
			}
			
			public void OnLoadDataSuccess() {
				if (barController == null ) {
					return;
				}
				barController.LoadingAreaActive = false;				
			}
			
			public void OnStartSearch() {
				if (barController == null ) {
					return;
				}
				// The refresh control spins while a search runs.
				barController.topController.refresh.GetComponent<AutoSpinningScript>().IsRotate = true;			
			}
			
			public void OnSearchCompleted() {
				if (barController == null ) {
					return;
				}
				barController.topController.refresh.GetComponent<AutoSpinningScript>().IsRotate = false;			
			}
		}
	
	
		/// <summary>
		/// Toggles loadingArea directly, whatever tab is current.
		/// </summary>
		private class Featuredistener: FeaturedDataServiceListener{
			private NavgiationBarController barController;
			
			public Featuredistener(NavgiationBarController navgiationBarController){
				barController = navgiationBarController;
			}
			
			public void OnStartLoad(){
				if (barController == null ) {
					return;
				}
				barController.loadingArea.SetActive(true);
			}
			
			public void OnLoadDataSuccess() {
				if (barController == null ) {
					return;
				}
				barController.loadingArea.SetActive(false);				
			}
			
			public void OnLoadDataError(string wwwError){
				if (barController == null ) {
					return;
				}
				barController.loadingArea.SetActive(false);
			}
		}

		private class AirPlayListener: DataServiceListener{
			private NavgiationBarController barController;

			public AirPlayListener(NavgiationBarController navgiationBarController){
				barController = navgiationBarController;
			}

			/// <summary>
			/// Refresh and mode controls appear only after data loads, not on connect; both only
			/// change the bar while the air play tab is current.
			/// </summary>
			public void OnConnectSuccess() {
				if (barController == null || barController.CurrentNavBar != TAB_AIRPLAY) {
					return;
				}
				barController.pageHintArea.SetActive(true);
				barController.airplayArea.SetActive(false);
				barController.loadingArea.SetActive(true);
				
			}
			
			/// <summary>
			/// A connection error leaves the bar as it is.
			/// </summary>
			public void OnConnectError(string error) {
				if (barController == null ) {
					return;
				}
			}
			
			public void OnLoadDataSuccess() {
				if (barController == null || barController.CurrentNavBar != TAB_AIRPLAY) {
					return;
				}
				barController.topController.refresh.SetActive(true);
				barController.topController.switchMode.SetActive(true);
				barController.airplayArea.SetActive(false);
				barController.loadingArea.SetActive(false);
			}
			
			/// <summary>
			/// A load error hides the loading area without checking the current tab.
			/// </summary>
			public void OnLoadDataError(string wwwError){
				if (barController == null ) {
					return;
				}
			
				barController.loadingArea.SetActive(false);
			}
			
			public void OnStartSearch() {
				if (barController == null ) {
					return;
				}
				barController.topController.refresh.GetComponent<AutoSpinningScript>().IsRotate = true;
			}
			
			public void OnSearchCompleted() {
				if (barController == null ) {
					return;
				}
				barController.topController.refresh.GetComponent<AutoSpinningScript>().IsRotate = false;
			}
		}

		/// <summary>
		/// Stops at the first unassigned reference. The label texts are set only after every check
		/// passes, and airPlayCategoryText keeps the text set in the scene.
		/// </summary>
		void Awake()
		{
			if(topController == null)
			{
				throw new MissingComponentException("topController not attached!");
			}

			if(local == null) {
				throw new MissingComponentException("local not attached!");
			}
			if(sample== null) {
				throw new MissingComponentException("sample not attached!");
			}
			if(airplay == null) {
				throw new MissingComponentException("airplay not attached!");
			}
			if(localIcon == null) {
				throw new MissingComponentException("LocalIcon not attached!");
			}
			if(sampleIcon == null) {
				throw new MissingComponentException("SampleIcon not attached!");
			}
			if(airplayIcon == null) {
				throw new MissingComponentException("AirplayIcon not attached!");
			}			
			if(localVideoCategoryText == null) {
				throw new MissingComponentException("AllCategoryText not attached!");
			}
			if(featuredVideoCategoryText == null) {
				throw new MissingComponentException("VideoCategoryText not attached!");
			}
			if(airPlayCategoryText == null) {
				throw new MissingComponentException("CameraCategoryText not attached!");
			}
			if(settingCategoryText == null) {
				throw new MissingComponentException("SettingCategoryText not attached!");
			}
			if(cylinderListController == null) {
				throw new MissingComponentException("CylinderListController not attached!");
			}
			if(airplayArea == null) {
				throw new MissingComponentException("AirplayArea not attached!");
			}
			if(emptArea == null) {
				throw new MissingComponentException("EmptArea Air Play not attached!");
			}
			if(loadingArea == null) {
				throw new MissingComponentException("Loading not attached!");
			}
			if(pageHintArea == null) {
				throw new MissingComponentException("PageHintArea not attached!");
			}

			localVideoCategoryText.text = VRPlayer.i18n.Translation.GetLanguage("CATEGORY_ALL");
			featuredVideoCategoryText.text = VRPlayer.i18n.Translation.GetLanguage("CATEGORY_CAMERA");
			settingCategoryText.text = "设置";
		}

		/// <summary>
		/// Each click subscription made here is removed in OnDisable.
		/// </summary>
		void OnEnable()
		{
			localInteractiveItem = local.GetComponent<VRInteractiveItem>();
			sampleInteractiveItem = sample.GetComponent<VRInteractiveItem>();
			airplayInteractiveItem = airplay.GetComponent<VRInteractiveItem>();
			localInteractiveItem.OnClick += HandleLocal;
			sampleInteractiveItem.OnClick += HandleFeature;
			airplayInteractiveItem.OnClick += HandleAirPlay;
		}

		void OnDisable()
		{
			localInteractiveItem.OnClick -= HandleLocal;
			sampleInteractiveItem.OnClick -= HandleFeature;
			airplayInteractiveItem.OnClick -= HandleAirPlay;
		}

		/// <summary>
		/// Without a connection the connect area shows and the refresh, mode and page hint controls
		/// are hidden. Another tab's loading indicator is hidden.
		/// </summary>
		void HandleAirPlay()
		{
			CurrentNavBar = TAB_AIRPLAY;
			PlayerPrefs.SetInt("LAST_TAB",TAB_AIRPLAY);
			SwitchButton (airPlayCategoryText, airplayIcon);
			this.loadingArea.SetActive(false);
			// Each control reads the connection state separately: the connect area shows only when
			// there is no connection, and the hint, refresh and mode controls show only when there
			// is one.
			this.airplayArea.SetActive(!VideoSourceWrapper.Instance.AirPlayDataService.AirPlayConnected());
			this.pageHintArea.SetActive(VideoSourceWrapper.Instance.AirPlayDataService.AirPlayConnected());
			this.topController.refresh.GetComponent<AutoSpinningScript>().gameObject.SetActive(VideoSourceWrapper.Instance.AirPlayDataService.AirPlayConnected());
			this.topController.switchMode.SetActive(VideoSourceWrapper.Instance.AirPlayDataService.AirPlayConnected());

			cylinderListController.SwitchToAirplayList ();
			LoadingVideoForCategory (MediaType.AIR_PLAY_VIDEO);	
			Umeng.Event("unity_click_airplayer");
		}

		void HandleFeature()
		{
			// Refresh and mode controls are always hidden on the featured tab.
			CurrentNavBar = TAB_FEATURE;
			PlayerPrefs.SetInt("LAST_TAB",TAB_FEATURE);
			SwitchButton (featuredVideoCategoryText, sampleIcon);
			// Shown again by the featured load, if one starts.
			this.loadingArea.SetActive(false);
			this.pageHintArea.SetActive(true);
			this.airplayArea.SetActive(false);
			this.topController.refresh.GetComponent<AutoSpinningScript>().gameObject.SetActive(false);
			this.topController.switchMode.SetActive(false);
			cylinderListController.SwitchToFeaturedList ();
			LoadingVideoForCategory (MediaType.FEATURED_VIDEO);
			Umeng.Event("unity_click_featured_video");
		}
		
		void HandleLocal()
		{
			CurrentNavBar = TAB_LOCAL; 
			PlayerPrefs.SetInt("LAST_TAB",TAB_LOCAL);
			SwitchButton (localVideoCategoryText, localIcon);
			// Shown at once, but Update replaces it with LoadingAreaActive from the next frame on.
			loadingArea.SetActive(true);
			this.pageHintArea.SetActive(true);
			this.airplayArea.SetActive(false);
			this.topController.refresh.GetComponent<AutoSpinningScript>().gameObject.SetActive(true);
			// The mode switch is hidden while a folder is open.
			this.topController.switchMode.SetActive(!VideoSourceWrapper.Instance.IsInFolder());
			cylinderListController.SwitchToLocalList ();
			LoadingVideoForCategory (MediaType.LOCAL_VIDEO);
			Umeng.Event("unity_click_local_video");
		}

		void Start()
		{
			// Listeners are registered before the tab is restored and before loading starts below,
			// so events from those loads reach them.
			VideoSourceWrapper.Instance.AirPlayDataService.SetDataServiceListener (new AirPlayListener (this));
			VideoSourceWrapper.Instance.SampleDataService.SetDataServiceListener (new Featuredistener (this));
			VideoSourceWrapper.Instance.LocalDataService.SetDataServiceListener (new LocalListener (this));

			// GetInt returns 0 when the key is missing, which is TAB_LOCAL. Any unknown value also
			// falls back to the local tab.
			int lastTab = PlayerPrefs.GetInt("LAST_TAB");

			if(lastTab == TAB_LOCAL){
				HandleLocal();
			}else if(lastTab == TAB_FEATURE){
				HandleFeature();
			}else if(lastTab == TAB_AIRPLAY){
				HandleAirPlay();
			}else{
				HandleLocal();
			}

			// Inside a folder the tabs are hidden and no loading or refresh is started here.
			if (VideoSourceWrapper.Instance.IsInFolder ()) {
				HideNavBar();
			} else {
				VideoSourceWrapper.Instance.StartLoading ();
				VideoSourceWrapper.Instance.StartRefresh();
			}
		}
		
		/// <summary>
		/// The setting label is dimmed as well, though no tab handler brightens it.
		/// </summary>
		private void DisableAllButtons()
		{
			localVideoCategoryText.color = transparentColor;
			featuredVideoCategoryText.color = transparentColor;
			airPlayCategoryText.color = transparentColor;
			settingCategoryText.color = transparentColor;
			
			localIcon.color = transparentColor;
			sampleIcon.color = transparentColor;
			airplayIcon.color = transparentColor;
		}

		/// <summary>
		/// Dims every tab first, so only the chosen text and icon are white afterwards.
		/// </summary>
		private void SwitchButton(Text text, RawImage image)
		{
			DisableAllButtons();
			
			text.color = Color.white;
			image.color = Color.white;
		}

		private void LoadingVideoForCategory(MediaType category)
		{
			// Every tab switch, including clicking the current tab again, restarts the list at
			// index 0.
			VideoSourceWrapper.Instance.SetCurrentCategory(category);
            VideoSourceWrapper.Instance.SetIndex(0);
		}

		public void Update()
		{
			// Only the local tab's indicator is driven by polling. The other tabs' listeners set
			// it directly.
			if(CurrentNavBar == TAB_LOCAL) {
				loadingArea.SetActive(LoadingAreaActive);
			}
		}

		/// <summary>
		/// Hides all three tab buttons. ShowNavBar shows them again.
		/// </summary>
		public void HideNavBar()
		{
			sample.SetActive (false);
			airplay.SetActive (false);
			local.SetActive (false);
		}

		public void ShowNavBar()
		{
			airplay.SetActive (true);
			sample.SetActive (true);
			local.SetActive (true);
		}
	}
}
