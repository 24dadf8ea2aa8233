// Stand-in for the phone's native bridge: prints each call; its answers come from the settings below.
using System.Collections.Generic;
using UnityEngine;

/// <summary>Calls into the phone.</summary>
public static class Native
{
	/// <summary>Packages reported as installed.</summary>
	public static HashSet<string> InstalledPackages = new HashSet<string>();
	/// <summary>Whether the network is up.</summary>
	public static bool NetworkConnected = true;
	/// <summary>Whether the user is signed in to Google+.</summary>
	public static bool GooglePlusConnected = false;
	/// <summary>Whether a Google+ sign-in succeeds.</summary>
	public static bool GooglePlusSignInSucceeds = true;

	static void Print (params string[] args) { Host.Print("native " + string.Join(" ", args)); }

	/// <summary>Opens the store review page.</summary>
	public static void goReview () { Print("goReview"); }
	/// <summary>Whether the package is installed.</summary>
	public static bool checkInstallPackage (string package) { Print("checkInstallPackage", package); return InstalledPackages.Contains(package); }
	/// <summary>Tracks an SNS page view.</summary>
	public static void SNSTrackPageView (string page) { Print("SNSTrackPageView", page); }
	/// <summary>Tracks a page view.</summary>
	public static void TrackPageView (string page) { Print("TrackPageView", page); }
	/// <summary>Posts a link to Facebook.</summary>
	public static void postFacebook (string url, string name, string description, string picture) { Print("postFacebook", url, name, description, picture); }
	/// <summary>Posts to Twitter.</summary>
	public static void postTwitter (string message) { Print("postTwitter", message); }
	/// <summary>Posts to LINE.</summary>
	public static void postLine (string message) { Print("postLine", message); }
	/// <summary>Posts to Google+.</summary>
	public static void postGooglePlus (string message) { Print("postGooglePlus", message); }
	/// <summary>Whether the user is signed in to Google+.</summary>
	public static bool isConnectedGooglePlus () { Print("isConnectedGooglePlus"); return GooglePlusConnected; }

	/// <summary>Signs in to Google+ and answers the SNS menu.</summary>
	public static void signInGooglePlus ()
	{
		Print("signInGooglePlus");
		GooglePlusConnected = GooglePlusSignInSucceeds;
		App.UI.SNSMenu.gameObject.SendMessage(GooglePlusSignInSucceeds ? "OnSuccessSigninGooglePlus" : "OnFailedSigninGooglePlus");
	}

	/// <summary>Whether the network is up.</summary>
	public static bool IsConnectedNetwork () { Print("IsConnectedNetwork"); return NetworkConnected; }
	/// <summary>Shows a native message box.</summary>
	public static void ShowMessage (string title, string message, string button) { Print("ShowMessage", title, message, button); }
	/// <summary>Opens a full-screen web view.</summary>
	public static void openWebView (string url) { Print("openWebView", url); }
	/// <summary>Closes the full-screen web view.</summary>
	public static void closeWebView () { Print("closeWebView"); }
	/// <summary>Creates the header web view.</summary>
	public static void createHeaderWebView () { Print("createHeaderWebView"); }
	/// <summary>Destroys the header web view.</summary>
	public static void destroyHeaderWebView () { Print("destroyHeaderWebView"); }
}
