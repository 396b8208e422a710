/*
 * Permission scene for reading storage and phone state: Start goes straight to EnterLoadingScene,
 * which records a PERMISSION_CHECK preference and loads the novice help scene. CheckPermission and
 * RequestPermissions are public entry points that walk the permission array by permissionIndex,
 * showing a translated hint for the first permission not granted and leaving the scene once the
 * index runs past the end.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using VRStandardAssets.Utils;
using VRPlayer.i18n;
using VRPlayer.Utils;

namespace VRPlayer.Scenes
{
    public class PermissionsScene : VRInteractionScene
    {
        /// <summary>
        /// Index order matters: the hint texts below assume 0 is storage and 1 is phone state.
        /// </summary>
        private static string[] permissionNames = new string[]{"android.permission.READ_EXTERNAL_STORAGE", "android.permission.READ_PHONE_STATE"};
        private static List<GvrPermissionsRequester.PermissionStatus> permissionList =
            new List<GvrPermissionsRequester.PermissionStatus>();

        public Text permissionNext;
        public Text permissionHint;
        public GameObject permissionButton;

        /// <summary>
        /// Index of the next permission to check; it only grows.
        /// </summary>
        private int permissionIndex = 0;

        public PermissionsScene() {}

        protected override void Awake()
        {
            base.Awake();
        }

        private void Start()
        {
            EnterLoadingScene();
        }

        /// <summary>
        /// Unity maps the Android back key to Escape, so back quits the app from this scene.
        /// </summary>
        private void Update()
        {
            if(Input.GetKey(KeyCode.Escape))
            {
                Application.Quit();
            }

        }

        private void EnterLoadingScene() {
            // The key is stored once; later runs find it and leave it as is.
            if(!PlayerPrefs.HasKey("PERMISSION_CHECK")) {
                PlayerPrefs.SetString("PERMISSION_CHECK", "PERMISSION_CHECK");
            }

            SceneUtils.NoviceHelpScene();
        }

        /// <summary>
        /// Recursion moves past each granted permission: with both granted the index goes 0, 1, 2,
        /// and at 2 the scene is left; if only the second is missing, it stops at 1 and shows the
        /// phone-state hint.
        /// </summary>
        public void CheckPermission(){
            GvrPermissionsRequester handle = GvrPermissionsRequester.Instance;
            if(permissionIndex >= permissionNames.Length) {
                EnterLoadingScene();
                return;
            }

            if(handle != null) {
                bool isGranted = handle.IsPermissionGranted(permissionNames[permissionIndex]);
                if(isGranted) { // 已检查过权限
                    if(permissionIndex < permissionNames.Length) {
                        permissionIndex++;
                        CheckPermission();
                    } else {
                        SceneUtils.NoviceHelpScene();
                    }
                } else {
                    if(permissionIndex == 0) {
                        permissionHint.text = Translation.GetLanguage("PERMISSION_READ_EXTERNAL_STORAGE");
                    } else if(permissionIndex == 1) {
                        permissionHint.text = Translation.GetLanguage("PERMISSION_READ_PHONE_STATE");
                    }

                }
            } else {
                // With no requester instance, only an error hint is shown and the index stays put.
                permissionHint.text = Translation.GetLanguage("PERMISSION_INIT_ERROR");
            }
        }

        public void RequestPermissions(){
            GvrPermissionsRequester handle = GvrPermissionsRequester.Instance;
            if(handle != null) {
                if(permissionIndex >= permissionNames.Length) {
                    return;
                }

                bool isGranted = handle.IsPermissionGranted(permissionNames[permissionIndex]);
                if(!isGranted) {
                    // The whole array is requested at once; in the callback every granted result
                    // advances the index and rechecks, while a denied one shows the denied hint
                    // for the index current at that moment.
                    handle.RequestPermissions(permissionNames, permissionResults => {
                        permissionList.Clear();
                        permissionList.AddRange(permissionResults);

                        foreach(GvrPermissionsRequester.PermissionStatus status in permissionList) {
                            if(!status.Granted) {
                                if(permissionIndex == 0) {
                                    permissionHint.text = Translation.GetLanguage("PERMISSION_READ_EXTERNAL_STORAGE_DENIED");
                                } else if(permissionIndex == 1) {
                                    permissionHint.text = Translation.GetLanguage("PERMISSION_READ_PHONE_STATE_DENIED");
                                }
                            } else {
                                permissionIndex++;
                                CheckPermission();
                            }
                        }
                    });
                }
            }
        }
    }
}
