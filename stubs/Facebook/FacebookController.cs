/* Stand-in for the Facebook sign-in service: log-in and invite succeed at once, setting the status fields the game polls. */
using UnityEngine;

public static class FacebookController
{
	/// <summary>Null until the service answers; true on success.</summary>
	public static bool? logInStatus;
	public static bool? inviteStatus;

	public static void LogIn()
	{
		logInStatus = true;
	}

	public static void Like(string url)
	{
		Application.OpenURL(url);
	}

	public static void Invite()
	{
		inviteStatus = true;
	}
}
