/*
 * Drives a menu that finds AirPlay servers on the local network and connects to one. OnEnable
 * creates an SsdpLocator and starts a two-second listening coroutine. Update then runs a per-frame
 * state machine: connecting takes priority over merging the locator's devices into the displayed
 * list, and when neither is active it auto-selects the first server, toggles the connect button
 * and starts a new search once more than four seconds have passed. Each merge keeps a TTL per
 * listed item, so servers that stop answering are removed. The search button starts a separate
 * HTTP scan whose progress Update displays, and Update rewrites the status lines every frame from
 * the item count and the selection.
 */
using System;
using System.Collections.Generic;
using Fabric.Answers;
using PluginUtils;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;
using VRPlayer.i18n;
using VRPlayer.MedaiPlayer;
using VRPlayer.Utils;
using VRStandardAssets.Utils;

namespace VRPlayer.GUIs
{
	class LocalStreamingMenu : MonoBehaviour
	{
		/// <summary>
		/// Seconds each SSDP listening pass runs; it is passed to CreateSsdpListener on enable and
		/// on every periodic re-search.
		/// </summary>
		private const int SearchTimeoutS = 2;

		public RawImage connectButton;
		public RawImage searchButton;
		public AirPlayComputerItem airPlayComputerItemPrefab;

		public GameObject deviceList;
		public GameObject noDevicesText;
		public RawImage airDisconnectPlayIcon;
		public RawImage airPlayIcon;

		public Text line0;
		public Text line1;
		public Text line2;
		public Text line3;
		public Text line4;

		public Text connectText;
		public Text searchText;
		public Text progressText;

		/// <summary>
		/// Set by HandleSearch and cleared when the locator reports IsHttpSearched or the menu is
		/// disabled; while it is true, Update shows the scan percentage.
		/// </summary>
		private bool isHttpSearching;

		/// <summary>
		/// Set by HandleConnect and cleared in Update only when the data service reports an
		/// AirPlayError. While it is set, Update skips all search handling and keeps the connect
		/// button disabled.
		/// </summary>
		private bool isSsdpConencting;
		private bool isSsdpSearching;

		/// <summary>
		/// Counts the periodic re-searches started from Update. Once it reaches 2 with no items and
		/// nothing selected, line2 switches to the not-found notice.
		/// </summary>
		private int searchCount;
		DateTime ssdpLastSearchTime;
		SsdpLocator ssdpLocator;
		/// <summary>
		/// Location of the chosen server. Null means nothing is selected, which disables the
		/// connect button; it is also cleared when the selected item expires.
		/// </summary>
		private string selectedDeviceLocation;
		private List<AirPlayComputerItem> airPlayComputerItems;

		/// <summary>
		/// Throws MissingComponentException for any listed inspector reference that is unset, so
		/// later code uses these fields without null checks.
		/// </summary>
		private void Awake ()
		{
			if (connectButton == null) {
				throw new MissingComponentException ("ConnectButton not attached!");
			}
			if (searchButton == null) {
				throw new MissingComponentException ("SearchButton not attached!");
			}
			if (airPlayComputerItemPrefab == null) {
				throw new MissingComponentException ("AirPlayComputerItemPrefab not attached!");
			}
			if (airDisconnectPlayIcon == null) {
				throw new MissingComponentException("Air Disconnect Play Icon not attached!");
			}
			if (deviceList == null) {
				throw new MissingComponentException ("DeviceList not attached!");
			}
			if (noDevicesText == null) {
				throw new MissingComponentException ("NoDevicesText not attached!");
			}
			if (airPlayIcon == null) {
				throw new MissingComponentException ("AirPlayIcon not attached!");
			}
			if (line1 == null || line2 == null || line3 == null || line4 == null) {
				throw new MissingComponentException ("Lines not attached!");
			}
			if (connectText == null) {
				throw new MissingComponentException ("ConnectText not attached!");
			}
			if (progressText == null) {
				throw new MissingComponentException ("ProgressText not attached!");
			}
			if (searchText == null) {
				throw new MissingComponentException ("SearchText not attached!");
			}
		}

		/// <summary>
		/// Fills the status texts. If the data service already holds a loaded server, that location
		/// is selected and a connection starts at once.
		/// </summary>
		void Start ()
		{
			airPlayComputerItems = new List<AirPlayComputerItem> ();

			line0.text = Tr("PHONE_IP_ADDRESS") + NetUtils.ip();
			line4.text = Tr("AIR_PLAY_NOTICE_LINE4");

			line1.text = Tr("AIR_PLAY_NOTICE_LINE1");
			line2.text = Tr("FOUNDING");
			line3.text = Tr("AIR_PLAY_NOTICE_LINE3");
			line1.gameObject.SetActive(false);
			line2.gameObject.SetActive(true);
			line3.gameObject.SetActive(false);

			connectText.text = Tr("AIR_PLAY_CONNECT");
			progressText.text = Tr("SEARCH_PROGRESS");
			searchText.text = Tr("SEARCH");

			if (!string.IsNullOrEmpty(VideoSourceWrapper.Instance.AirPlayDataService.LoadedAirPlayServer))
			{
				selectedDeviceLocation = VideoSourceWrapper.Instance.AirPlayDataService.LoadedAirPlayServer;
				HandleConnect();
			}
		}

		/// <summary>
		/// Runs on every enable, so each time the menu is shown a fresh SsdpLocator is created and
		/// a search begins immediately. The click handlers attached here are detached in OnDisable,
		/// so repeated enables do not stack them.
		/// </summary>
		private void OnEnable ()
		{
			isSsdpSearching = true;
			ssdpLastSearchTime = DateTime.Now;
			ssdpLocator = new SsdpLocator ();
			connectButton.GetComponent<VRInteractiveItem>().OnClick += HandleConnect;
			searchButton.GetComponent<VRInteractiveItem>().OnClick += HandleSearch;
            StartCoroutine(ssdpLocator.CreateSsdpListener(SearchTimeoutS));
		}

		/// <summary>
		/// Reverses OnEnable: it detaches the handlers and stops the locator. Clearing the HTTP
		/// flag makes Update hide the progress text after a re-enable.
		/// </summary>
		private void OnDisable ()
		{
			if (connectButton != null) {
				connectButton.GetComponent<VRInteractiveItem>().OnClick -= HandleConnect;
			}
			if (searchButton != null) {
				searchButton.GetComponent<VRInteractiveItem>().OnClick -= HandleSearch;
			}
			if (ssdpLocator != null) {
				ssdpLocator.StopSearching ();
				isHttpSearching = false;
			}
		}

		void Update ()
		{
			if (isSsdpConencting) {
				DisableConnectButton ();
				// A non-empty AirPlayError ends the connecting state. The error is cleared after
				// it is shown, so it is handled only once.
				if (!string.IsNullOrEmpty (VideoSourceWrapper.Instance.AirPlayDataService.AirPlayError)) {
					isSsdpConencting = false;
					line2.text = Tr ("AIR_PLAY_CONNECT_FAILED");
					VideoSourceWrapper.Instance.AirPlayDataService.AirPlayError = null;
				}
			} else if (isSsdpSearching) {
				// The locator's Devices are merged into the displayed list only after its
				// listening pass has finished.
				if (ssdpLocator.IsStartFinished) {
					isSsdpSearching = false;
					//Removing extra servers
					List<AirPlayComputerItem> airPlayServerList = airPlayComputerItems;
					List<AirPlayComputerItem> airPlayFilteredServerList = new List<AirPlayComputerItem> ();
					// Devices are matched by Location. A known server has its TTL refreshed. An
					// unknown server gets a new item with the default TTL, and that item is added
					// only after the expiry pass, so this merge does not decrement it.
					for (int i = 0; i < ssdpLocator.Devices.Count; i++) {
						string location = ssdpLocator.Devices [i].Location;
						bool isNewDevice = true;
						for (int j = 0; j < airPlayServerList.Count; j++) {
							if (airPlayServerList [j].Device.Location == location) {
								// A server seen again gets its TTL reset to 6; each merge lowers
								// every listed item by one, so a server missing from five searches
								// in a row drops out.
								airPlayServerList [j].Ttl = 6;
								isNewDevice = false;
								break;
							}
						}
						if (isNewDevice) {
							AirPlayComputerItem item = Instantiate (airPlayComputerItemPrefab);
							airPlayFilteredServerList.Add(item);
							item.Device = ssdpLocator.Devices [i];
							item.Ttl = AirPlayComputerItem.DefaultTtl;
							// Clicking an item makes it the only selection and clears line2. This
							// also removes a shown connection-failure message, so Update rewrites
							// line2 with the selection text.
							item.OnClick += ()=>{
								DeselectAllItems();
								item.isSelected=true;
								selectedDeviceLocation = item.Device.Location;
								line2.text= string.Empty;
							};
						}
					}
					//Updating TTLs
					for (int i = airPlayComputerItems.Count - 1; i >= 0; i--) {
						if ((--airPlayServerList [i].Ttl) == 0) {
							if (selectedDeviceLocation == airPlayComputerItems [i].Device.Location) {
								selectedDeviceLocation = null;
							}
							Destroy (airPlayServerList [i].gameObject);
							airPlayServerList.RemoveAt (i);
						}
					}
					//Place to its place in the list
					airPlayServerList.AddRange (airPlayFilteredServerList);
					// Lays out every item under deviceList, moving 0.42 down per row: rows 0, 1
					// and 2 sit at y 0.42, 0 and -0.42. Each merge restarts the name lookup for
					// every item.
					for (int i = 0; i < airPlayServerList.Count; ++i) {
						AirPlayComputerItem item = airPlayServerList [i];
						item.gameObject.transform.SetParent (deviceList.transform, false);
						item.gameObject.transform.localPosition = new Vector3 (0, 0.42f - 0.42f * i, 0);
						item.gameObject.SetActive (true);
						// Restores the highlight on the selected server after the re-layout.
						if (selectedDeviceLocation != null && selectedDeviceLocation == item.Device.Location) {
							item.isSelected = true;
						}
						StartCoroutine (item.GetAndDisplayServerName());
						airPlayFilteredServerList.Add (item);
					}
					if (airPlayServerList.Count == 0) {
						noDevicesText.SetActive (true);
					} else {
						noDevicesText.SetActive (false);
					}
				}
			} else
			{
				// In the idle branch, with nothing selected, the first listed server is picked
				// automatically, so the connect button becomes usable as soon as one server is
				// known.
				if (selectedDeviceLocation == null && airPlayComputerItems.Count > 0) {
					selectedDeviceLocation = airPlayComputerItems [0].Device.Location;
					airPlayComputerItems [0].isSelected = true;
				}
				if (selectedDeviceLocation != null) {
					EnableConnectButton ();
				} else {
					DisableConnectButton ();
				}
				// ssdpLastSearchTime is taken when a search starts. A new search therefore begins
				// more than 4 seconds after the previous one began, but only once that one has
				// finished merging, because this branch runs only when no search is pending.
				if ((DateTime.Now - ssdpLastSearchTime).TotalSeconds > 4) {
					searchCount++;
					isSsdpSearching = true;
					ssdpLastSearchTime = DateTime.Now;
					StartCoroutine(ssdpLocator.CreateSsdpListener(SearchTimeoutS));
				}
			}
			// The progress text is rebuilt every frame from the locator's percentage until
			// IsHttpSearched reports completion.
			if (isHttpSearching) {
				if (ssdpLocator.IsHttpSearched) {
					isHttpSearching = false;
					progressText.gameObject.SetActive (false);
					progressText.text = string.Empty;
				} else {
					progressText.gameObject.SetActive (true);
					progressText.text = Tr ("SEARCH_PROGRESS") + ssdpLocator.GetSearchProgress () + "%";
				}
			} else {
				progressText.gameObject.SetActive (false);
				progressText.text = string.Empty;
			}
			if (airPlayComputerItems.Count > 0) {
				airPlayIcon.gameObject.SetActive (true);
				airDisconnectPlayIcon.gameObject.SetActive (false);
				line1.gameObject.SetActive (true);
				line2.gameObject.SetActive (true);
				line3.gameObject.SetActive (true);
				line1.text = string.Empty;
				line3.text = string.Empty;
				// line1 fills the format with the item count, plus the plural suffix text only
				// when the count is above one. For example, 3 items give 3 and the plural key's
				// text; 1 item gives 1 and an empty suffix.
				line1.text = string.Format (Tr ("AIR_PLAY_DISCOVERED_DEVICE"), airPlayComputerItems.Count,(airPlayComputerItems.Count>1)?Tr("AIR_PLAY_DISCOVERED_DEVICE_PLURAL"):string.Empty);
				string failedMsg = Tr("AIR_PLAY_CONNECT_FAILED");
				// A failed connection stays on line2 until a server is clicked; otherwise line2
				// shows the selection state.
				if (line2.text != failedMsg) {
					line2.text = selectedDeviceLocation == null ? Tr ("AIR_PLAY_CONNECT") : Tr ("AIR_PLAY_DEVICE_SELECTED");
				}
				UIUtils.SetTextAlpha (line1, 255);
				UIUtils.SetTextAlpha (line2, 255);
				UIUtils.SetTextAlpha (line3, 255);
			} else {
				// With no servers, the IP address and notice lines are refreshed every frame.
				// line2 shows the searching text until at least two periodic re-searches have run
				// with nothing selected.
				line0.text = Tr ("PHONE_IP_ADDRESS")+NetUtils.ip ();
				line1.text = Tr ("AIR_PLAY_NOTICE_LINE1");
				if (searchCount >= 2 && selectedDeviceLocation == null) {
					line1.gameObject.SetActive (true);
					line2.gameObject.SetActive (true);
					line3.gameObject.SetActive (true);
					line2.text = Tr ("AIR_PLAY_NOTICE_LINE2");
				} else {
					line2.text = Tr ("FOUNDING");
				}
				line3.text = Tr ("AIR_PLAY_NOTICE_LINE3");
			}
		}

		private string Tr (string key)
		{
			return Translation.GetLanguage (key);
		}

		/// <summary>
		/// Disabling the BoxCollider keeps physics raycasts from hitting the button; the 0.6 alpha
		/// only dims its image.
		/// </summary>
		private void DisableConnectButton()
		{
			connectButton.GetComponent<BoxCollider> ().enabled = false;
			UIUtils.SetRawImageAlpha (connectButton, 0.6f);
		}

		private void EnableConnectButton()
		{
			connectButton.GetComponent<BoxCollider> ().enabled = true;
			UIUtils.SetRawImageAlpha (connectButton, 1);
		}

		private void DisableSearchButton()
		{
			searchButton.GetComponent<BoxCollider> ().enabled = false;
			UIUtils.SetRawImageAlpha (searchButton, 0.6f);
		}

		private void EnableSearchButton()
		{
			searchButton.GetComponent<BoxCollider> ().enabled = true;
			UIUtils.SetRawImageAlpha (searchButton, 1);
		}

		private void DeselectAllItems()
		{
			for (int i = 0; i < airPlayComputerItems.Count; ++i) {
				airPlayComputerItems [i].isSelected = false;
			}
		}

		/// <summary>
		/// Presses are ignored while a scan runs, so only one HTTP search is active at a time.
		/// </summary>
		private void HandleSearch()
		{
			if (isHttpSearching) {
				return;
			}
			ssdpLocator.StartHttpSearch ();
			isHttpSearching = true;
			progressText.gameObject.SetActive (true);
			Umeng.Event ("unity_http_search_airplayer");
		}

		/// <summary>
		/// Requires a selection and ignores repeat presses while a connection is in progress.
		/// Update observes only the failure outcome, through AirPlayError. Each attempt is then
		/// reported as an event to three analytics services.
		/// </summary>
		private void HandleConnect()
		{
			if (selectedDeviceLocation == null) {
				return;
			}
			if (isSsdpConencting) {
				return;
			}
			isSsdpConencting = true;
			VideoSourceWrapper.Instance.ConnectToServer (selectedDeviceLocation);
			Analytics.CustomEvent ("air_play_connect", new Dictionary<string, object> ());
			Answers.LogCustom ("air_play_connect", new Dictionary<string, object> ());
			Umeng.Event ("unity_connect_airplayer");
		}
	}
}
