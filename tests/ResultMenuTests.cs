// The result screen's retry, title, ranking, privacy policy, share and recommended apps.
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;
using static TestGame;

/// <summary>The result and menu screens, and the rules they rest on.</summary>
public class ResultMenuTests
{
	const string LinePackage = "jp.naver.line.android";
	const string Url = "https://play.example/store/apps/details?id=jp.example.endokiswim";
	const string Common = "Can you outswim the shark? Play Shark Swim! ";

	// Plays the run until the shark has caught the diver and the result is shown.
	static void Result()
	{
		TestGame.StartRun();
		for (int i = 0; i < 1500 && TestGame.Find<UIResultClear>() == null; i++) Host.Step();
		Assert.NotNull(TestGame.Find<UIResultClear>());
	}

	static int Spawned()
	{
		return new[] { typeof(SeaObjectBase), typeof(Dolphin), typeof(SharkFriend) }.Sum(t => Object.FindObjectsOfType(t).Length);
	}

	static void Type(string name) { Scene.Find("Panel RegisterRanking/Input Name/Label").GetComponent<UILabel>().text = name; }

	static bool Has(string start) { return Host.Lines.Any(l => l.StartsWith(start)); }

	// Clicks an object even when it is hidden.
	static void Press(string path)
	{
		Host.Click(Host.Objects.First(g => Scene.Path(g).EndsWith(path)));
		Host.Step();
	}

	static void Until(System.Func<bool> done)
	{
		for (int i = 0; i < 500 && !done(); i++) { Host.Step(); Thread.Sleep(10); }
	}

	// Serves the ads reply with one ad per icon size, and the icons as PNG headers; returns the prefix.
	static string Serve(HttpListener listener, List<string> asked, params int[] sizes)
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		string prefix = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
		probe.Stop();
		string json = "{\"ads\":[" + string.Join(",", sizes.Select((s, i) =>
			"{\"url\":\"https://apps.example/" + i + "\",\"title\":\"App" + i + "\",\"icon\":\"" + prefix + "icon/" + s + "/" + i + "\"}")) + "]}";
		listener.Prefixes.Add(prefix);
		listener.Start();
		Task.Run(() =>
		{
			try
			{
				while (true)
				{
					HttpListenerContext c = listener.GetContext();
					string path = c.Request.Url.AbsolutePath;
					lock (asked) asked.Add(path);
					byte[] body = Encoding.UTF8.GetBytes(json);
					if (path.StartsWith("/icon/"))
					{
						byte s = byte.Parse(path.Split('/')[2]);
						body = new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10, 0, 0, 0, 13, (byte)'I', (byte)'H', (byte)'D', (byte)'R', 0, 0, 0, s, 0, 0, 0, s };
					}
					c.Response.OutputStream.Write(body, 0, body.Length);
					c.Response.Close();
				}
			}
			catch (HttpListenerException) { }
			catch (System.ObjectDisposedException) { }
		});
		Property.ApiUrl = prefix;
		return prefix;
	}

	/// <summary>Retry clears the run and starts afresh at 0 m; title clears it and shows the menu.</summary>
	[Fact]
	public void RetryAndTitle()
	{
		TestGame.New();
		SaveData.SystemSaveData.RegisterFlag = true;
		Result();
		Assert.True(Spawned() > 0);
		TestGame.Click("Result(Clone)/Panel Rank/Button Retry");
		Host.Run(0.6f);
		Assert.Equal(0, Spawned());
		Assert.Null(TestGame.Find<UIResultClear>());
		Assert.Single(Object.FindObjectsOfType(typeof(Player)));
		Host.Run(0.6f);
		Assert.Equal(2, Host.Lines.Count(l => l == "sound InGame"));
		Assert.InRange(TestGame.Controller.distance, 0.1f, 2f);
		for (int i = 0; i < 1500 && TestGame.Find<UIResultClear>() == null; i++) Host.Step();
		TestGame.Click("Result(Clone)/Panel Rank/Button Title");
		Host.Run(1.2f);
		Assert.True(Shown("Panel Menu"));
		Assert.False(Shown("Panel Game"));
		Assert.Equal(0, Spawned());
		Assert.Null(TestGame.Find<Player>());
		Assert.Null(TestGame.Find<Shark>());
		Assert.Null(TestGame.Find<UIResultClear>());
	}

	/// <summary>First leave asks for a name; a bad one alerts, a good one is saved and sent, later results send at once.</summary>
	[Fact]
	public void RankingNameEntry()
	{
		string prefs = System.IO.Path.GetTempFileName();
		TestGame.New(prefs);
		Result();
		Assert.False(Has("ranking send"));
		TestGame.Click("Result(Clone)/Panel Rank/Button Title");
		Assert.True(Shown("Panel RegisterRanking"));
		Type("");
		TestGame.Click("Panel RegisterRanking/Button OK");
		Assert.True(Shown("Name Alert"));
		TestGame.Click("Name Alert/Button Alert OK");
		Type("Player01");
		TestGame.Click("Panel RegisterRanking/Button OK");
		Assert.False(Shown("Panel RegisterRanking"));
		Assert.True(Has("ranking send Player01 "));
		Host.Run(1.2f);
		Assert.True(Shown("Panel Menu"));
		TestGame.New(prefs);
		Assert.Equal("Player01", SaveData.SystemSaveData.UserName);
		Result();
		Assert.True(Has("ranking send Player01 "));
		TestGame.Click("Result(Clone)/Panel Rank/Button Title");
		Assert.False(Shown("Panel RegisterRanking"));
	}

	/// <summary>A best of 123.47 m is sent as 1234 and shown back as "123.4 m".</summary>
	[Fact]
	public void RankingScore()
	{
		TestGame.New();
		PlayerPrefs.SetFloat("HighScore", 123.47f);
		SaveData.SystemSaveData.UserName = "Player01";
		Result();
		Assert.Contains("ranking send Player01 1234", Host.Lines);
		Assert.Contains("ranking highscore 123.4 m", Host.Lines);
	}

	/// <summary>Offline shows the network error; online opens the policy, whose close restores the header web view.</summary>
	[Fact]
	public void PrivacyPolicy()
	{
		TestGame.New();
		Native.NetworkConnected = false;
		Result();
		TestGame.Click("Result(Clone)/Panel Rank/Button Title");
		TestGame.Click("Panel RegisterRanking/Button Privacy");
		Assert.Contains("native ShowMessage Network error Could not connect. Please check your network and try again. OK", Host.Lines);
		Assert.False(Shown("Panel PrivacyPolicy"));
		Native.NetworkConnected = true;
		TestGame.Click("Panel RegisterRanking/Button Privacy");
		Assert.True(Shown("Panel PrivacyPolicy"));
		Assert.Contains("native destroyHeaderWebView", Host.Lines);
		Assert.True(Has("native openWebView "));
		TestGame.Click("Panel PrivacyPolicy/Button Close");
		Assert.False(Shown("Panel PrivacyPolicy"));
		Assert.Contains("native closeWebView", Host.Lines);
		Assert.Contains("native createHeaderWebView", Host.Lines);
		Assert.True(Shown("Panel RegisterRanking"));
	}

	/// <summary>The menu shares the common texts, the result its distance and rank, on all four services.</summary>
	[Fact]
	public void Share()
	{
		TestGame.New();
		Native.InstalledPackages.Add(LinePackage);
		TestGame.Click("Panel Menu/Button SNS");
		Assert.False(Shown("Panel SNS/Scale/Button GooglePlus"));
		TestGame.Click("Panel SNS/Scale/Button Twitter");
		Assert.Contains("native postTwitter " + Common + Url + "\n#SharkSwim", Host.Lines);
		TestGame.Click("Panel SNS/Scale/Button Close");
		Host.Run(0.4f);
		Result();
		string text = "I swam " + TestGame.Label("Panel Middle/Label Score") + " and earned the title " + TestGame.Label("Panel Rank/Label Rank") + "! ";
		TestGame.Click("Result(Clone)/Panel Background/Button SNS");
		TestGame.Click("Panel SNS/Scale/Button Twitter");
		TestGame.Click("Panel SNS/Scale/Button Line");
		TestGame.Click("Panel SNS/Scale/Button Facebook");
		Press("Panel SNS/Scale/Button GooglePlus");
		Assert.Contains("native postTwitter " + text + Url + "\n#SharkSwim", Host.Lines);
		Assert.Contains("native postLine " + text + Url, Host.Lines);
		Assert.True(Has("native postFacebook " + Url + " Shark Swim " + text));
		int signIn = Host.Lines.IndexOf("native signInGooglePlus");
		Assert.InRange(signIn, 0, Host.Lines.IndexOf("native postGooglePlus " + text + Url));
	}

	/// <summary>One button per ad with its title, a click opens and tracks it; with the server down the panel hides.</summary>
	[Fact]
	public void RecommendedApps()
	{
		string prefix;
		using (HttpListener listener = new HttpListener())
		{
			TestGame.New();
			prefix = Serve(listener, new List<string>(), 64, 64);
			Result();
			Until(() => Shown("Panel Ads/AdsIcon_1") && Shown("Panel Ads/AdsIcon_0"));
			Assert.Equal("App1", Scene.Find("Panel Ads/AdsIcon_1").GetComponentInChildren<TextMesh>().text);
			TestGame.Click("Panel Ads/AdsIcon_1");
			Assert.Contains("url https://apps.example/1", Host.Lines);
			Assert.Contains("native TrackPageView /result_ad/App1", Host.Lines);
		}
		TestGame.New();
		Property.ApiUrl = prefix;
		Result();
		Assert.True(Shown("Result(Clone)/Panel Ads"));
		Until(() => !Shown("Result(Clone)/Panel Ads"));
		Assert.False(Shown("Result(Clone)/Panel Ads"));
	}

	/// <summary>Name check: empty, a space and a surrogate pair alert (each alert releases OK); "Player01" is saved.</summary>
	[Fact]
	public void NameCheck()
	{
		TestGame.New();
		App.UI.RegisterRanking.Open();
		foreach (string bad in new[] { "", "ab c", "\uD83D\uDC1F" })
		{
			Type(bad);
			TestGame.Click("Panel RegisterRanking/Button OK");
			Assert.True(Shown("Name Alert"));
			TestGame.Click("Name Alert/Button Alert OK");
			Assert.False(Shown("Name Alert"));
		}
		Type("Player01");
		TestGame.Click("Panel RegisterRanking/Button OK");
		Assert.False(Shown("Panel RegisterRanking"));
		Assert.Equal("Player01", SaveData.SystemSaveData.UserName);
	}

	/// <summary>Cancel goes on without a name, and the name is not asked again.</summary>
	[Fact]
	public void NameAskedAtMostOnce()
	{
		TestGame.New();
		Result();
		TestGame.Click("Result(Clone)/Panel Rank/Button Title");
		TestGame.Click("Panel RegisterRanking/Button Cancel");
		Assert.False(Shown("Panel RegisterRanking"));
		Host.Run(1.2f);
		Assert.True(Shown("Panel Menu"));
		Result();
		TestGame.Click("Result(Clone)/Panel Rank/Button Retry");
		Assert.False(Shown("Panel RegisterRanking"));
		Host.Run(1.2f);
		Assert.True(Shown("Panel Game"));
		Assert.False(Has("ranking send"));
		Assert.Equal("", SaveData.SystemSaveData.UserName);
	}

	/// <summary>A point of ERROR_SCORE is sent neither by the result nor by name entry's OK.</summary>
	[Fact]
	public void ErrorScoreNotSent()
	{
		TestGame.New();
		PlayerPrefs.SetFloat("HighScore", -0.05f);
		App.UI.CreateResult("0.0 m", "x", false);
		TestGame.Click("Result(Clone)/Panel Rank/Button Title");
		Type("Player01");
		TestGame.Click("Panel RegisterRanking/Button OK");
		Assert.Equal(RankingController.ERROR_SCORE, SaveData.SystemSaveData.CurrentRankingPoint);
		App.UI.CreateResult("0.0 m", "x", false);
		Assert.Equal("Player01", SaveData.SystemSaveData.UserName);
		Assert.False(Has("ranking send"));
	}

	/// <summary>The result's and the share menu's LINE buttons show only with the LINE app installed.</summary>
	[Fact]
	public void LineButtonOnlyWithApp()
	{
		foreach (bool installed in new[] { false, true })
		{
			TestGame.New();
			if (installed) Native.InstalledPackages.Add(LinePackage);
			App.UI.CreateResult("0.0 m", "x", false);
			Assert.Equal(installed, Shown("Panel Rank/Button Line"));
			TestGame.Click("Result(Clone)/Panel Background/Button SNS");
			Assert.Equal(installed, Shown("Panel SNS/Scale/Button Line"));
		}
	}

	/// <summary>Google+ from the menu: a failed sign-in does nothing; a good one opens the panel, whose share posts; signed in skips it.</summary>
	[Fact]
	public void GooglePlusSignIn()
	{
		TestGame.New();
		Native.GooglePlusSignInSucceeds = false;
		TestGame.Click("Panel Menu/Button SNS");
		Press("Panel SNS/Scale/Button GooglePlus");
		Assert.Contains("native signInGooglePlus", Host.Lines);
		Assert.False(Shown("Panel GooglePlus"));
		Native.GooglePlusSignInSucceeds = true;
		Press("Panel SNS/Scale/Button GooglePlus");
		Assert.True(Shown("Panel GooglePlus"));
		Assert.False(Has("native postGooglePlus"));
		TestGame.Click("Panel GooglePlus/Button Share");
		Assert.Contains("native postGooglePlus " + Common + Url, Host.Lines);
		Assert.False(Shown("Panel GooglePlus"));
		Press("Panel SNS/Scale/Button GooglePlus");
		Assert.True(Shown("Panel GooglePlus"));
		Assert.Equal(2, Host.Lines.Count(l => l == "native signInGooglePlus"));
	}

	/// <summary>Only the first three ads are fetched, and an 8x8 icon gets no button.</summary>
	[Fact]
	public void AdsCutAtThreeAndDummySkipped()
	{
		List<string> asked = new List<string>();
		using (HttpListener listener = new HttpListener())
		{
			TestGame.New();
			Serve(listener, asked, 64, 8, 64, 64);
			App.UI.CreateResult("0.0 m", "x", false);
			Until(() => Shown("Panel Ads/AdsIcon_2") && Shown("Panel Ads/AdsIcon_0") && asked.Count == 4);
			for (int i = 0; i < 10; i++) { Host.Step(); Thread.Sleep(10); }
		}
		Assert.False(Shown("Panel Ads/AdsIcon_1"));
		Assert.False(Shown("Panel Ads/AdsIcon_3"));
		Assert.Equal(new[] { "/ads/recommendations", "/icon/64/0", "/icon/64/2", "/icon/8/1" }, asked.OrderBy(p => p, System.StringComparer.Ordinal));
	}
}
