/*
 * Drives a side menu of text buttons for a video controller: it shows either the subtitle and
 * track entries or one definition entry for each quality level the current featured video offers.
 * Awake refuses to run unless every reference is set, Start fills in the localized labels, and the
 * two public methods switch between the two menus. Each definition button is stacked downward
 * under this object the first time it is shown, and the five flags together with the shared
 * mLocaiton cursor remember which buttons already have a slot.
 */
using UnityEngine;
using UnityEngine.UI;
using VRPlayer.DataModels;
using VRPlayer.Constants;
using VRPlayer.i18n;
using VRPlayer.MedaiPlayer;
using VRStandardAssets.Utils;

public class ExtendRightButtonGroup : MonoBehaviour {
    public VideoPlayController videoPlayController;

    public Text buttonLD;
    public Text buttonSD;
    public Text buttonHD;
    public Text buttonFHD;
    public Text button4k;
    public Text subtitleButton;
    public Text trackButton;

    /// <summary>
    /// Local position for the next definition button to be placed. Its y drops by VERTICAL_SIZE
    /// after each placement and is never raised again, so slots go out in order of first
    /// appearance.
    /// </summary>
    Vector3 mLocaiton = new Vector3 (0, 0.1f, 0);
    const float VERTICAL_SIZE = 0.05f;
    /// <summary>
    /// One flag per definition button. Each is set once its button has been reparented and given a
    /// slot, so later calls leave that button where it is.
    /// </summary>
    bool ldTransform;
    bool sdTransform;
    bool hdTransform;
    bool fhdTransform;
    bool _4kTransform;

    void Awake () {
        if (videoPlayController == null) {
            throw new MissingComponentException ("VideoPlayController not attached!");
        }

        if (buttonLD == null) {
            throw new MissingComponentException ("LD not attached!");
        }

        if (buttonSD == null) {
            throw new MissingComponentException ("SD not attached!");
        }

        if (buttonHD == null) {
            throw new MissingComponentException ("HD not attached!");
        }

        if (buttonFHD == null) {
            throw new MissingComponentException ("FHD not attached!");
        }
        
        if (button4k == null) {
            throw new MissingComponentException ("4K not attached!");
        }

        if (subtitleButton == null) {
            throw new MissingComponentException ("subtitle not attached!");
        }

        if (trackButton == null) {
            throw new MissingComponentException ("track not attached!");
        }
    }

	// Use this for initialization
	void Start () {
        buttonLD.text = Translation.GetLanguage ("DEFINITION_LD");
        buttonSD.text = Translation.GetLanguage ("DEFINITION_SD");
        buttonHD.text = Translation.GetLanguage ("DEFINITION_HD");
        buttonFHD.text = Translation.GetLanguage ("DEFINITION_FHD");
        button4k.text = Translation.GetLanguage ("DEFINITION_4K");
        subtitleButton.text = Translation.GetLanguage ("SUBTITLES");
        trackButton.text = Translation.GetLanguage ("TRACKS");
      
	}

    /// <summary>
    /// Shows only the subtitle and track entries and hides all five definition buttons.
    /// </summary>
    public void ActiveExtend () {
        buttonLD.gameObject.SetActive (false);        
        buttonSD.gameObject.SetActive (false);
        buttonHD.gameObject.SetActive (false);
        buttonFHD.gameObject.SetActive (false);
        button4k.gameObject.SetActive (false);
        subtitleButton.gameObject.SetActive (true);
        trackButton.gameObject.SetActive (true);
    }

    /// <summary>
    /// Hides everything, then shows one definition button for each quality found in the current
    /// video's sources. A video that is not featured, or that has no sources, ends with every
    /// button hidden.
    /// </summary>
    public void ActiveDefinition () {
        subtitleButton.gameObject.SetActive (false);
        trackButton.gameObject.SetActive (false);

        buttonLD.gameObject.SetActive (false);        
        buttonSD.gameObject.SetActive (false);
        buttonHD.gameObject.SetActive (false);
        buttonFHD.gameObject.SetActive (false);
        button4k.gameObject.SetActive (false);
        
        if (!(this.videoPlayController.CurrentVideo is FeaturedVideoMedia))
            return;
        
        FeaturedVideoMedia featuredVideo = (FeaturedVideoMedia)this.videoPlayController.CurrentVideo;
        if (featuredVideo == null || featuredVideo.Sources == null)
            return;

        // A quality that appears more than once in Sources just activates the same button again.
        foreach (Source s in featuredVideo.Sources) {
            if (s.quality == VideoDefinitionType.LD) {
                buttonLD.gameObject.SetActive (true);
            }
            if (s.quality == VideoDefinitionType.SD) {
                buttonSD.gameObject.SetActive (true);
            }
            if (s.quality == VideoDefinitionType.HD) {
                buttonHD.gameObject.SetActive (true);
            }
            if (s.quality == VideoDefinitionType.FHD) {
                buttonFHD.gameObject.SetActive (true);
            }
            if (s.quality == VideoDefinitionType._4K) {
                button4k.gameObject.SetActive (true);
            }
        }

        // Placement follows the fixed order LD, SD, HD, FHD, 4K, and SetParent with false keeps
        // local values, so localPosition is used as given. Example: if the first call finds only
        // SD and HD, SD goes to y 0.1 and HD to y 0.05; an LD that appears in a later call gets y
        // 0.0, below both.
        if (buttonLD.IsActive() && !ldTransform) {
            buttonLD.gameObject.transform.SetParent (this.gameObject.transform, false);
            buttonLD.gameObject.transform.localPosition = mLocaiton;
            mLocaiton.y -= VERTICAL_SIZE;
            ldTransform = true;
        }
        if (buttonSD.IsActive () && !sdTransform) {
            buttonSD.gameObject.transform.SetParent (this.gameObject.transform, false);
            buttonSD.gameObject.transform.localPosition = mLocaiton;
            mLocaiton.y -= VERTICAL_SIZE;
            sdTransform = true;
        }
        if (buttonHD.IsActive () && !hdTransform) {
            buttonHD.gameObject.transform.SetParent (this.gameObject.transform, false);
            buttonHD.gameObject.transform.localPosition = mLocaiton;
            mLocaiton.y -= VERTICAL_SIZE;
            hdTransform = true;
        }
        if (buttonFHD.IsActive () && !fhdTransform) {
            buttonFHD.gameObject.transform.SetParent (this.gameObject.transform, false);
            buttonFHD.gameObject.transform.localPosition = mLocaiton;
            mLocaiton.y -= VERTICAL_SIZE;
            fhdTransform = true;
        }
        if (button4k.IsActive () && !_4kTransform) {
            button4k.gameObject.transform.SetParent (this.gameObject.transform, false);
            button4k.gameObject.transform.localPosition = mLocaiton;
            mLocaiton.y -= VERTICAL_SIZE;
            _4kTransform = true;
        }
    }
}
