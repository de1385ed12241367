/*
 * The free crystals of the free gold panel: a watched video (any number of times), connecting to
 * and liking on Facebook, liking on Google+ and inviting friends (once each). An action makes its
 * reward eligible; claiming pays it. The flags are kept in PlayerPrefs.
 */
using UnityEngine;

public class FreeItemsManager
{
	public static readonly GSReward watchVideoReward = new GSReward(GSRewardType.Crystals, 5);
	public static readonly GSReward connectToFacebookReward = new GSReward(GSRewardType.Crystals, 20);
	public static readonly GSReward likeOnFacebookReward = new GSReward(GSRewardType.Crystals, 10);
	public static readonly GSReward likeGPlusReward = new GSReward(GSRewardType.Crystals, 10);
	public static readonly GSReward inviteFriendsReward = new GSReward(GSRewardType.Crystals, 15);

	public static readonly FreeItemsManager instance = new FreeItemsManager();

	/// <summary>
	/// The video has no claimed flag, so it can be earned and paid again after every claim. The
	/// other four are paid at most once each.
	/// </summary>
	public bool isEligable_videoWatched, isEligable_fbConnected, isEligable_fbLiked, isEligable_gplusLiked, isEligable_fbFriendsInvited;
	public bool isClaimed_fbConnect, isClaimed_fbLike, isClaimed_gplusLike, isClaimed_fbInvite;

	/// <summary>
	/// Every flag starts from its saved value. A key that was never saved reads as false.
	/// </summary>
	FreeItemsManager()
	{
		isEligable_videoWatched = Get("videoWatched");
		isEligable_fbConnected = Get("fbConnected");
		isEligable_fbLiked = Get("fbLiked");
		isEligable_gplusLiked = Get("gplusLiked");
		isEligable_fbFriendsInvited = Get("fbFriendsInvited");
		isClaimed_fbConnect = Get("claimed.fbConnect");
		isClaimed_fbLike = Get("claimed.fbLike");
		isClaimed_gplusLike = Get("claimed.gplusLike");
		isClaimed_fbInvite = Get("claimed.fbInvite");
	}

	/// <summary>
	/// Only a stored 1 counts as true; 0, any other value or a missing key give false.
	/// </summary>
	static bool Get(string key)
	{
		return PlayerPrefs.GetInt("freeItems." + key, 0) == 1;
	}

	/// <summary>
	/// Writes all nine flags and flushes them together, so any single change persists the whole
	/// set.
	/// </summary>
	void Save()
	{
		PlayerPrefs.SetInt("freeItems.videoWatched", isEligable_videoWatched ? 1 : 0);
		PlayerPrefs.SetInt("freeItems.fbConnected", isEligable_fbConnected ? 1 : 0);
		PlayerPrefs.SetInt("freeItems.fbLiked", isEligable_fbLiked ? 1 : 0);
		PlayerPrefs.SetInt("freeItems.gplusLiked", isEligable_gplusLiked ? 1 : 0);
		PlayerPrefs.SetInt("freeItems.fbFriendsInvited", isEligable_fbFriendsInvited ? 1 : 0);
		PlayerPrefs.SetInt("freeItems.claimed.fbConnect", isClaimed_fbConnect ? 1 : 0);
		PlayerPrefs.SetInt("freeItems.claimed.fbLike", isClaimed_fbLike ? 1 : 0);
		PlayerPrefs.SetInt("freeItems.claimed.gplusLike", isClaimed_gplusLike ? 1 : 0);
		PlayerPrefs.SetInt("freeItems.claimed.fbInvite", isClaimed_fbInvite ? 1 : 0);
		PlayerPrefs.Save();
	}

	public void VideoWatch()
	{
		isEligable_videoWatched = true;
		Save();
	}

	public void FbConnect()
	{
		// After the claim, repeating the action sets eligibility to false. Connecting again then
		// earns nothing.
		isEligable_fbConnected = !isClaimed_fbConnect;
		Save();
	}

	public void FbLike()
	{
		isEligable_fbLiked = !isClaimed_fbLike;
		Save();
	}

	public void GPlusLike()
	{
		isEligable_gplusLiked = !isClaimed_gplusLike;
		Save();
	}

	public void FbInvitedFriends()
	{
		isEligable_fbFriendsInvited = !isClaimed_fbInvite;
		Save();
	}

	/// <summary>
	/// Does nothing unless a video was watched since the last claim. It pays 5 crystals and clears
	/// the flag, so another watch is needed before the next claim.
	/// </summary>
	public void ClaimVideoWatched()
	{
		if (!isEligable_videoWatched)
			return;
		isEligable_videoWatched = false;
		PlayerInfo.Award(watchVideoReward);
		Save();
	}

	/// <summary>
	/// Pays 20 crystals once. The claimed flag it sets keeps FbConnect from making the reward
	/// eligible again.
	/// </summary>
	public void ClaimFbConnect()
	{
		if (!isEligable_fbConnected)
			return;
		isEligable_fbConnected = false;
		isClaimed_fbConnect = true;
		PlayerInfo.Award(connectToFacebookReward);
		Save();
	}

	/// <summary>
	/// Pays 10 crystals once, in the same way as the Facebook connect claim.
	/// </summary>
	public void ClaimFbLike()
	{
		if (!isEligable_fbLiked)
			return;
		isEligable_fbLiked = false;
		isClaimed_fbLike = true;
		PlayerInfo.Award(likeOnFacebookReward);
		Save();
	}

	/// <summary>
	/// Pays 10 crystals once, in the same way as the Facebook connect claim.
	/// </summary>
	public void ClaimGPlusLike()
	{
		if (!isEligable_gplusLiked)
			return;
		isEligable_gplusLiked = false;
		isClaimed_gplusLike = true;
		PlayerInfo.Award(likeGPlusReward);
		Save();
	}

	/// <summary>
	/// Pays 15 crystals once. Later invites leave the reward ineligible.
	/// </summary>
	public void ClaimFbInvited()
	{
		if (!isEligable_fbFriendsInvited)
			return;
		isEligable_fbFriendsInvited = false;
		isClaimed_fbInvite = true;
		PlayerInfo.Award(inviteFriendsReward);
		Save();
	}
}
