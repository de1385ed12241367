/*
 * Drives the free premium currency panel. Each reward row shows either its amount or a claimed
 * state, and its claim button appears once the shared FreeItemsManager marks that reward as
 * eligible. Rewards become eligible through the handlers: Facebook login and invite results are
 * read by polling FacebookController's nullable status fields, likes are recorded as soon as they
 * are opened, and a watched video is recorded when the rewarded-video-shown event arrives. Claim
 * clicks call the matching Claim method on the manager and then re-read its flags. While the panel
 * is enabled, a coroutine refreshes the video status label every two seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;


public class GSPanelFreeGold : MonoBehaviour
{
    //texts
    public Text textWatchVideoPlaceholder;
    public Text textFbConnectPlaceholder;
    public Text textFbLikePlaceholder;
    public Text textGplusLikePlaceholder;
    public Text textFbInvitePlaceholder;
    public Text textWatchVideoReward;
    public Text textFbConnectReward;
    public Text textFbLikeReward;
    public Text textGplusLikeReward;
    public Text textFbInviteReward;

    //crystals
    public GameObject fbConnectCrystal;
    public GameObject fbLikeCrystal;
    public GameObject gpLikeCrystal;
    public GameObject fbInviteCrystal;

    //buttons CLAIM
    public GameObject buttonClaimWatchVideo;
    public GameObject buttonClaimFbConnect;
    public GameObject buttonClaimFbLike;
    public GameObject buttonClaimGplusLike;
    public GameObject buttonClaimFbInvite;

    //checks
    public GameObject fbConnectClaimed;
    public GameObject fbLikeClaimed;
    public GameObject gplusLikeClaimed;
    public GameObject fbInviteClaimed;
    public GameObject videoClaimed;
    private const string FB_PAGE_URI = "https://www.facebook.com/examplegamestudio";
    private const string FB_SHARE_URI = "https://www.facebook.com/sharer/sharer.php?u=https://www.facebook.com/examplegamestudio";
    private const string FB_LIKE_URI = "https://www.facebook.com/examplegamestudio";
    private const string GPLUS_LIKE_URI = "https://plus.google.com/+ExampleGameStudio/about";
    string textClaimed = "Claimed";


    // flags ad position
    private bool isUpdating = false;
    private bool isUpdated = false;

    void Show()
    {
        Setup();
    }

    void Update()
    {

    }

    /// <summary>
    /// UpdateUI writes the video reward amount into textWatchVideoReward, and UpdateAd then
    /// replaces it with a status label, so in this order the status is what stays visible.
    /// </summary>
    void OnEnable()
    {
        UpdateUI();
        UpdateAd();
        // Paired with the unsubscribe in OnDisable, so each enable adds exactly one handler and a
        // shown video is handled once however often the panel reopens.
        MoPubManager.onRewardedVideoShownEvent += ReciveReward;
        // isUpdating stays true while LateAdUpdate runs, so re-enabling never starts a second
        // loop; OnDisable clears it as it stops the coroutines.
        if (!isUpdating)
        {
            StartCoroutine(LateAdUpdate());
            isUpdating = true;
        }
        // Hidden here because a ShowClaimedInfo coroutine stopped by OnDisable can leave the
        // notice active.
        videoClaimed.SetActive(false);
    }

    /// <summary>
    /// Picks the video status. Online with a ready video and permission gives TAP HERE. Online
    /// without permission gives WAIT, whether or not a video is loaded. Online with permission but
    /// no video gives NO VIDEO. Offline gives NO CONNECTION.
    /// </summary>
    void UpdateAd()
    {
        if (Device.IsConnected())
        {
            if (AdManager.isVideoReady() && AdManager.AllowedToWatchVideo())
            {
                textWatchVideoReward.text = "TAP HERE";
            }
            else if (!AdManager.AllowedToWatchVideo())
            {
                textWatchVideoReward.text = "WAIT";
            }
            else
            {
                textWatchVideoReward.text = "NO VIDEO";
            }
        }
        else
        {
            textWatchVideoReward.text = "NO CONNECTION";
        }
    }

    /// <summary>
    /// The first check comes 2 s after enabling, because OnEnable has just run one.
    /// </summary>
    IEnumerator LateAdUpdate()
    {
        while (gameObject.activeInHierarchy)
        {
            yield return new WaitForSeconds(2);
            UpdateAd();
        }
    }

    /// <summary>
    /// StopAllCoroutines also ends a pending FBWaitForConnect or FBWaitForInvite, whose status
    /// field then is neither read nor reset to null.
    /// </summary>
    void OnDisable()
    {
        MoPubManager.onRewardedVideoShownEvent -= ReciveReward;
        isUpdating = false;
        StopAllCoroutines();
    }

    public void UpdateUI()
    {
        SetActiveButtons();
        Setup();
    }

    /// <summary>
    /// Handler for the rewarded-video-shown event; the status argument is not read. It records the
    /// watch with FreeItemsManager, refreshes the buttons and brings this panel to the front if
    /// another panel is active.
    /// </summary>
    private void ReciveReward(string status)
    {
        FreeItemsManager.instance.VideoWatch();
        SetActiveButtons();
        if (!GSMenuManager.instance.GetActivePanel().Is(GSMenuManager.MenuPanelType.FreeGold))
        {
            GSMenuManager.instance.ShowPanel(GSMenuManager.MenuPanelType.FreeGold);
        }
    }


    //Setup crystals and reward counters
    void Setup()
    {
        // The next UpdateAd call replaces this amount with a status label, and OnEnable makes that
        // call right after this.
        textWatchVideoReward.text = FreeItemsManager.watchVideoReward.amountOrId.ToString();
        
        // A claimed social row shows the Claimed text and hides its crystal, otherwise its reward
        // amount; this class only ever hides crystals and never shows them again.
        if (FreeItemsManager.instance.isClaimed_fbConnect)
        {
            textFbConnectReward.text = textClaimed;
            fbConnectCrystal.SetActive(false);
        }
        else
        {
            textFbConnectReward.text = FreeItemsManager.connectToFacebookReward.amountOrId.ToString();
        }
        if (FreeItemsManager.instance.isClaimed_fbLike)
        {
            textFbLikeReward.text = textClaimed;
            fbLikeCrystal.SetActive(false);
        }
        else
        {
            textFbLikeReward.text = FreeItemsManager.likeOnFacebookReward.amountOrId.ToString();
        }
        if (FreeItemsManager.instance.isClaimed_gplusLike)
        {
            textGplusLikeReward.text = textClaimed;
            gpLikeCrystal.SetActive(false);

        }
        else
        {
            textGplusLikeReward.text = FreeItemsManager.likeGPlusReward.amountOrId.ToString();
        }
        if (FreeItemsManager.instance.isClaimed_fbInvite)
        {
            textFbInviteReward.text = textClaimed;
            fbInviteCrystal.SetActive(false);

        }
        else
        {
            textFbInviteReward.text = FreeItemsManager.inviteFriendsReward.amountOrId.ToString();
        }

        fbConnectClaimed.SetActive(FreeItemsManager.instance.isClaimed_fbConnect);
        fbLikeClaimed.SetActive(FreeItemsManager.instance.isClaimed_fbLike);
        gplusLikeClaimed.SetActive(FreeItemsManager.instance.isClaimed_gplusLike);
        fbInviteClaimed.SetActive(FreeItemsManager.instance.isClaimed_fbInvite);
    }

    //Check if db got some rewards that are eligable for taking 
    void SetActiveButtons()
    {
        // Claim buttons follow the eligible flags and check marks follow the claimed flags, both
        // read fresh from FreeItemsManager, so calling this after any manager change resyncs every
        // row.
        buttonClaimWatchVideo.SetActive(FreeItemsManager.instance.isEligable_videoWatched);
        buttonClaimFbConnect.SetActive(FreeItemsManager.instance.isEligable_fbConnected);
        buttonClaimFbLike.SetActive(FreeItemsManager.instance.isEligable_fbLiked);
        buttonClaimGplusLike.SetActive(FreeItemsManager.instance.isEligable_gplusLiked);
        buttonClaimFbInvite.SetActive(FreeItemsManager.instance.isEligable_fbFriendsInvited);
        fbConnectClaimed.SetActive(FreeItemsManager.instance.isClaimed_fbConnect);
        fbLikeClaimed.SetActive(FreeItemsManager.instance.isClaimed_fbLike);
        gplusLikeClaimed.SetActive(FreeItemsManager.instance.isClaimed_gplusLike);
        fbInviteClaimed.SetActive(FreeItemsManager.instance.isClaimed_fbInvite);
    }

    //Claim rewards in exchange into premium coins
    public void OnClick_claimFbConnect()
    {
        // Sets this row's label and crystal directly instead of running Setup, then re-reads the
        // flags so the buttons reflect the state after the claim.
        FreeItemsManager.instance.ClaimFbConnect();
        textFbConnectReward.text = textClaimed;
        fbConnectCrystal.SetActive(false);
        SetActiveButtons();
    }

    public void OnClick_claimFbLike()
    {
        FreeItemsManager.instance.ClaimFbLike();
        textFbLikeReward.text = textClaimed;
        fbLikeCrystal.SetActive(false);
        SetActiveButtons();
    }

    public void OnClick_claimGPlusLike()
    {
        FreeItemsManager.instance.ClaimGPlusLike();
        textGplusLikeReward.text = textClaimed;
        gpLikeCrystal.SetActive(false);
        SetActiveButtons();
    }

    public void OnClick_claimFbInvited()
    {
        FreeItemsManager.instance.ClaimFbInvited();
        textFbInviteReward.text = textClaimed;
        fbInviteCrystal.SetActive(false);
        SetActiveButtons();
    }

    public void OnClick_claimWatchedVideo()
    {
        // The video row has no crystal or Claimed label; the claimed notice flashes instead.
        FreeItemsManager.instance.ClaimVideoWatched();
        SetActiveButtons();
        videoClaimed.SetActive(true);
        StartCoroutine(ShowClaimedInfo());
    }

    IEnumerator ShowClaimedInfo()
    {
        Color starting = videoClaimed.GetComponent<Image>().color;
        videoClaimed.GetComponent<Image>().CrossFadeColor(new Color(starting.r, starting.g, starting.b, 0), 2f, false, true);
        // The notice is hidden after 1.5 s, before the 2 s fade ends, and its colour is set back
        // so the next claim starts from the original colour.
        yield return new WaitForSeconds(1.5f);
        videoClaimed.SetActive(false);
        videoClaimed.GetComponent<Image>().color = starting;
        videoClaimed.GetComponent<Image>().CrossFadeColor(starting, 0f, false, true);

    }

    //Watch video that will be exchange into premim coins
    public void OnClick_watchVideo()
    {
        // Taps are ignored while the claimed notice is showing.
        if (videoClaimed.activeInHierarchy)
            return;
            if (Device.IsConnected())
            {
                if (AdManager.isVideoReady() && AdManager.AllowedToWatchVideo())
                {
                    textWatchVideoReward.text = "TAP HERE";
                    // A video starts only when no earned video reward is waiting to be claimed;
                    // otherwise the tap only refreshes the label.
                    if (!buttonClaimWatchVideo.activeSelf)
                        AdManager.ShowVideo(true);
                }
                else if (!AdManager.AllowedToWatchVideo())
                {
                    textWatchVideoReward.text = "WAIT";
                }
                else
                {
                    textWatchVideoReward.text = "NO VIDEO";
                }
            }
            else
            {
                textWatchVideoReward.text = "NO CONNECTION"; 
            }
            isUpdated = false;  
       
        
    }

    public void OnClick_fbConnect()
    {
        // The login result arrives later in FacebookController.logInStatus, which FBWaitForConnect
        // polls.
        FacebookController.LogIn();
        StartCoroutine(FBWaitForConnect());
    }

    public void OnClick_fbLike()
    {
        FacebookController.Like(FB_LIKE_URI);
        // The like is recorded right after the like call, without waiting for any result; the
        // Google+ row does the same after opening its page.
        FreeItemsManager.instance.FbLike();

        SetActiveButtons();
    }

    public void OnClick_gplusLike()
    {
        Application.OpenURL(GPLUS_LIKE_URI);

        FreeItemsManager.instance.GPlusLike();

        SetActiveButtons();
    }

    public void OnClick_fbInvite()
    {

        FacebookController.Invite();
        StartCoroutine(FBWaitForInvite());
    }

    /// <summary>
    /// Waits frame by frame until logInStatus is set, and only true calls FbConnect. Resetting it
    /// to null lets the next login be waited for, because a leftover value would end the wait at
    /// once.
    /// </summary>
    IEnumerator FBWaitForConnect() 
    {
        while (FacebookController.logInStatus == null)
        {
            yield return null;
        }
        if (FacebookController.logInStatus == true)
        {
            FreeItemsManager.instance.FbConnect();
            SetActiveButtons();
        }
        FacebookController.logInStatus = null;
    }
    
     /// <summary>
     /// Same wait-and-reset pattern as FBWaitForConnect, applied to inviteStatus.
     /// </summary>
     IEnumerator FBWaitForInvite()
    {
        while (FacebookController.inviteStatus == null)
        {
            yield return null;
        }
        if (FacebookController.inviteStatus == true)
        {
            FreeItemsManager.instance.FbInvitedFriends();
            SetActiveButtons();
        }
        FacebookController.inviteStatus = null;
    }

}
