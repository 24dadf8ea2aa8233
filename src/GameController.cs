/*
 * Holds the run's shared state (pause, scroll speed, distance, game over) that other components
 * read each frame, and drives each run through the base class's fade callbacks. A fade start stops
 * the spawner and this object's coroutines; a completed fade-out destroys everything left from the
 * last run and either respawns player and shark or, for the title, only resets; a completed
 * fade-in starts spawning, music and the tutorial. GameFinished or GameFinishedSharkFriend ends a
 * run with the shark's eat, then shows the result, saves a higher score and fills the strings the
 * share messages use.
 */
using UnityEngine;
using System.Collections;

public class GameController : GameControllerBase
{
	/// <summary>
	/// Raised by OnPushGamePause and OnRequestClosePauseMenu; AnimationController hooks them to
	/// stop and restart its animation.
	/// </summary>
	public event System.EventHandler OnPause;				// ポーズ
	public event System.EventHandler OnResume;				// 解除
	
	[SerializeField] private ObjectSpawner	objectSpawner;	// 海中オブジェクト生成
	[SerializeField] private ColorChanger	colorChanger;	// 色変更
	
	[SerializeField] private Player			playerPrefab;	// 主人公
	[SerializeField] private Shark			sharkPrefab;	// サメ
	
	// エフェクト
	[SerializeField] private GameObject hitEffectPrefab;	// 障害物ヒットエフェクト
	
	/// <summary>
	/// Created on each start or retry fade-out and destroyed by OnClean; GameFinished destroys the
	/// player's GameObject directly.
	/// </summary>
	private Player player = null;							// 主人公
	private Shark shark   = null;							// サメ
	
	// ------------------------------------------------------------
	//	読み取り専用------------------------------------------------
	public bool paused     { get; private set; }			// ポーズ中か
	public float scrollSpeed { get; private set; }			// 移動速度
	public float distance  { get; private set; }			// 進んだ距離
	public bool gameOver   { get; private set; }			// ゲームオーバー
	// ------------------------------------------------------------
	
	private float force;
	/// <summary>
	/// False from each reset until the fade-in completes; pausing is refused while it is false.
	/// </summary>
	private bool gameStart;	// ゲーム開始演出終了
	
	// 障害物割合
	private float itemPercentage = 40f;

	// インターバル
	private float obstacleInterval	= 0.5f;					// サメ
	private float  squidInterval	= 2f;					// イカ
	private float    fishInterval	= 1f;					// お魚
	
	/// <summary>
	/// Filled by ShowResult; the result share messages use them, so before the first result they
	/// add empty text.
	/// </summary>
	private string resultDistance	= string.Empty;			// リザルト　飛んだ距離
	private string resultRankTitle	= string.Empty;			// リザルト　ランク

	//----------------------------------------------------------
	// Awake
	//----------------------------------------------------------
	void Awake()
	{
		// Registered in Awake so the base class's BaseInstance is set before any component's Start
		// runs.
		BaseInstance = this;
	}
	
	//----------------------------------------------------------
	// Start
	//----------------------------------------------------------
	private void Start()
	{
		scrollSpeed = 1.4f;
	}
	
	/// <summary>
	/// Facebook共有用のデータ設定
	/// </summary>
	public void SetFaceBookData()
	{
		Facebook.LinkName = App.UI.GetGameMessage(Message.Game_msg.GAME_TITLE);
		Facebook.LinkURL = App.UI.GetGameMessage(Message.Game_msg.ANDROID_URL);
	}
	
	/// <summary>
	/// Twitter共有用メッセージ作成（共通）
	/// <para>オーバーライドして、Twitter共有用のメッセージを作成する</para>
	/// </summary>
	protected override void OnRequestCreateTwitterMessage()
	{
		// Concatenates the common text, the ANDROID_URL message, a line feed and the hashtag
		// message, in that order.
		m_TwitterMessage = App.UI.GetGameMessage(Message.Game_msg.COMMON_SNS_MSG) 
			+ App.UI.GetGameMessage(Message.Game_msg.ANDROID_URL)
			+ App.UI.GetCommonMessage(Message.Common_msg.LINE_FEED)
			+ App.UI.GetGameMessage(Message.Game_msg.SNS_HASH_TAG);
	}
	
	/// <summary>
	/// Twitter共有用メッセージ作成（リザルト）
	/// <para>オーバーライドして、Twitter共有用のメッセージを作成する</para>
	/// </summary>
	protected override void OnRequestCreateResultTwitterMessage()
	{ 
		// The stored distance and rank title sit between the three RESULT_SNS parts; a 57.3 m run
		// inserts "57.3 m" and the RANK_4 title.
		m_TwitterMessage = App.UI.GetGameMessage(Message.Game_msg.RESULT_SNS_00_MSG)
			+ resultDistance
			+ App.UI.GetGameMessage(Message.Game_msg.RESULT_SNS_01_MSG)
			+ resultRankTitle
			+ App.UI.GetGameMessage(Message.Game_msg.RESULT_SNS_02_MSG)
			+ App.UI.GetGameMessage(Message.Game_msg.ANDROID_URL)
			+ App.UI.GetCommonMessage(Message.Common_msg.LINE_FEED)
			+ App.UI.GetGameMessage(Message.Game_msg.SNS_HASH_TAG);
	}
	
	/// <summary>
	/// Line共有用メッセージ作成（共通）
	/// <para>オーバーライドして、Line共有用のメッセージを作成する</para>
	/// </summary>
	protected override void OnRequestCreateLineMessage()
	{ 
		m_LineMessage = App.UI.GetGameMessage(Message.Game_msg.COMMON_SNS_MSG) 
			+ App.UI.GetGameMessage(Message.Game_msg.ANDROID_URL);
	}
	
	/// <summary>
	/// Line共有用メッセージ作成（リザルト）
	/// <para>オーバーライドして、Line共有用のメッセージを作成する</para>
	/// </summary>
	protected override void OnRequestCreateResultLineMessage()
	{
		m_LineMessage = App.UI.GetGameMessage(Message.Game_msg.RESULT_SNS_00_MSG)
			+ resultDistance
			+ App.UI.GetGameMessage(Message.Game_msg.RESULT_SNS_01_MSG)
			+ resultRankTitle
			+ App.UI.GetGameMessage(Message.Game_msg.RESULT_SNS_02_MSG)
			+ App.UI.GetGameMessage(Message.Game_msg.ANDROID_URL);
	}
	
	/// <summary>
	/// GooglePlus共有用メッセージ作成（共通）
	/// <para>オーバーライドして、GooglePlus共有用のメッセージを作成する</para>
	/// </summary>
	protected override void OnRequestCreateGooglePlusMessage()
	{
		m_GooglePlusMessage = App.UI.GetGameMessage(Message.Game_msg.COMMON_SNS_MSG) 
			+ App.UI.GetGameMessage(Message.Game_msg.ANDROID_URL);
	}
	
	/// <summary>
	/// GooglePlus共有用メッセージ作成（リザルト）
	/// <para>オーバーライドして、GooglePlus共有用のメッセージを作成する</para>
	/// </summary>
	protected override void OnRequestCreateResultGooglePlusMessage()
	{
		m_GooglePlusMessage = App.UI.GetGameMessage(Message.Game_msg.RESULT_SNS_00_MSG)
			+ resultDistance
			+ App.UI.GetGameMessage(Message.Game_msg.RESULT_SNS_01_MSG)
			+ resultRankTitle
			+ App.UI.GetGameMessage(Message.Game_msg.RESULT_SNS_02_MSG)
			+ App.UI.GetGameMessage(Message.Game_msg.ANDROID_URL);
	}
	
	/// <summary>
	/// Facebook共有用メッセージ作成
	/// <para>オーバーライドして、Facebook共有用のメッセージを作成する</para>
	/// </summary>
	protected override void OnRequestCreateFacebookInfo()
	{
		Facebook.Description = App.UI.GetGameMessage(Message.Game_msg.COMMON_SNS_MSG);
	}
	
	/// <summary>
	/// Facebook共有用メッセージ作成（リザルト）
	/// <para>オーバーライドして、Facebook共有用のメッセージを作成する</para>
	/// </summary>
	protected override void OnRequestCreateResultFacebookInfo()
	{
		Facebook.Description = App.UI.GetGameMessage(Message.Game_msg.RESULT_SNS_00_MSG)
			+ resultDistance
			+ App.UI.GetGameMessage(Message.Game_msg.RESULT_SNS_01_MSG)
			+ resultRankTitle
			+ App.UI.GetGameMessage(Message.Game_msg.RESULT_SNS_02_MSG);
	}
	
	/// <summary>
	/// 自分の記録作成
	/// <para>オーバーライドして、自分の記録を作成する</para>
	/// </summary>
	protected override void OnRequestCreateMyHighScore()
	{
		// Round-trips the saved high score through the ranking encode and decode so the record is
		// shown in the same format as ranking data.
		App.GameControl.RankingHighScore = OnRequestDecordRankingRecieveData(OnRequestEncordRankingSendData());
	}
	
	/// <summary>
	/// ＜ランキング＞ 送信データ生成
	/// <para>オーバーライドして、ランキング送信用のデータを作成する</para>
	/// </summary>
	protected override int OnRequestEncordRankingSendData()
	{
		// Sends tenths as an int, floored: 123.47 becomes 1234; with no saved score, 0.
		return Mathf.FloorToInt(PlayerPrefs.GetFloat("HighScore", 0) * 10f);
	}
	
	/// <summary>
	/// ＜ランキング＞ 受信データ生成
	/// <para>オーバーライドして、ランキング受信用のデータを作成する</para>
	/// <para>【通信方法がSocketの場合】</para>
	/// <para>受信データは送信データに決められた方法で編集されています。</para>
	/// <para>そのため冒頭で編集を解除し、編集を解除したデータを利用してください。</para>
	/// </summary>
	/// <param name="score">編集されたスコア</param>
	protected override string OnRequestDecordRankingRecieveData(int score)
	{
		// Reverses the encoding: 1234 becomes "123.4 m".
		return (score / 10f).ToString("0.0") + " m";
	}
	
	/// <summary>
	/// 掃除
	/// </summary>
	private void OnClean()
	{
		// オブジェクトスポナー
		objectSpawner.StopSpawner();
		
		// 主人公
		if (player != null)					Destroy(player.gameObject);
		if (shark != null)					Destroy(shark.gameObject);
		// Every instance of each spawned type is removed by scanning the scene; FindObjectsOfType
		// does not return inactive objects.
		Fish[] fishs = (Fish[])FindObjectsOfType(typeof(Fish));
		foreach (Fish fish in fishs)		Destroy(fish.gameObject);
		SurfaceFish[] surfaceFishs = (SurfaceFish[])FindObjectsOfType(typeof(SurfaceFish));
		foreach (SurfaceFish surfaceFish in surfaceFishs)		Destroy(surfaceFish.gameObject);
		
		// ウニ
		Echinoidea[] echinoideas = (Echinoidea[])FindObjectsOfType(typeof(Echinoidea));
		foreach (Echinoidea echinoidea in echinoideas)			Destroy(echinoidea.gameObject);
		// イカ
		Squid[] squids = (Squid[])FindObjectsOfType(typeof(Squid));
		foreach (Squid squid in squids)							Destroy(squid.gameObject);
		// サメ友達
		SharkFriend[] sharkfriends = (SharkFriend[])FindObjectsOfType(typeof(SharkFriend));
		foreach (SharkFriend sharkfriend in sharkfriends)		Destroy(sharkfriend.gameObject);
		// 海流
		SeaCurrent[] seacurrents = (SeaCurrent[])FindObjectsOfType(typeof(SeaCurrent));
		foreach (SeaCurrent seacurrent in seacurrents)			Destroy(seacurrent.gameObject);
		// イルカ
		Dolphin[] dolphins = (Dolphin[])FindObjectsOfType(typeof(Dolphin));
		foreach (Dolphin dolphin in dolphins)					Destroy(dolphin.gameObject);
	}
	
	//----------------------------------------------------------
	// ゲームスタート カーテンクローズ終了時
	//----------------------------------------------------------
	protected override void OnCompleteGameStartFadeOut()
	{
		// Clears the previous run before resetting state, so nothing from it remains when the new
		// player appears.
		OnClean();
		
		gameStart	= false;
		paused		= false;
		gameOver	= false;
		scrollSpeed	= 1.4f;
		distance	= 0;
		
		// The shark starts 0.55 units left of the player at the same height.
		player =  (Player)Instantiate(playerPrefab);
		player.transform.position = new Vector3(-0.25f, 0.4f, 0);
		
		shark = (Shark)Instantiate(sharkPrefab);
		shark.transform.position = new Vector3(-0.8f, 0.4f, 0);
		
		// The spawner stays stopped until OnCompleteGameStartFadeIn, so no objects appear while
		// the curtain opens.
		objectSpawner.StopSpawner();
		colorChanger.ResetChanger();
	}
	
	//----------------------------------------------------------
	// リトライ カーテンクローズ終了時
	//----------------------------------------------------------
	protected override void OnCompleteRetryFadeOut()
	{
		// Retry rebuilds the run exactly like a fresh start.
		OnCompleteGameStartFadeOut();
	}
	
	//----------------------------------------------------------
	// ゲームスタート カーテンオープン終了時
	//----------------------------------------------------------
	protected override void OnCompleteGameStartFadeIn()
	{
		// Marks the start so OnPushGamePause now accepts pauses.
		gameStart = true;
		objectSpawner.StartSpawner();
		App.Sound.PlayBGM("InGame");
		
		// Only until it has been seen once; started by name so StopAllCoroutines in the fade-start
		// handlers can end it.
		if (GetTutorialStatus()) StartCoroutine("Tutorial");
	}
	
	//----------------------------------------------------------
	// リトライ カーテンオープン終了時
	//----------------------------------------------------------
	protected override void OnCompleteRetryFadeIn()
	{
		OnCompleteGameStartFadeIn();
	}
	
	//----------------------------------------------------------
	// タイトルへ カーテンクローズ終了時
	//----------------------------------------------------------
	protected override void OnCompleteTitleFadeOut()
	{
		// Same cleanup and reset as a start, but no player or shark is spawned.
		OnClean();
		
		scrollSpeed = 1.4f;
		distance	= 0;
		paused		= false;
		gameOver	= false;
		gameStart	= false;
	}
	
	//----------------------------------------------------------
	// タイトルへ カーテンクローズ開始時
	//----------------------------------------------------------
	protected override void OnRequestTitleFadeStart()
	{
		objectSpawner.StopSpawner();
		// Ends any running finish or tutorial coroutine so it cannot show a result or touch the
		// tutorial sprite after the reset.
		StopAllCoroutines();
	}
	
	/// <summary>
	/// リトライ カーテンクローズ開始時
	/// <para>オーバーライドすると、カーテンクローズ開始時に特定のメソッドを呼び出すことが出来る</para>
	/// </summary>
	protected override void OnRequestRetryFadeStart()
	{
		objectSpawner.StopSpawner();
		// Same as the title fade start: stop spawning and end this object's coroutines before the
		// retry reset.
		StopAllCoroutines();
	}
	
	//----------------------------------------------------------
	// ゲームオーバー
	//----------------------------------------------------------
	public void GameFinished()
	{
		// The player is removed at once; the shark's eat sequence and the result follow in the
		// coroutine.
		Destroy(player.gameObject);
		StartCoroutine(_GameFinished());
	}
	
	private IEnumerator _GameFinished()
	{
		// 食べる
		shark.paused = true;
		shark.Eat();
		
		App.Sound.StopBGM("InGame");
		objectSpawner.StopSpawner();
		
		// gameOver stays false during this wait, so the pause menu can still open until the result
		// appears.
		yield return StartCoroutine(Utility.WaitForSecondsWithPause(4));
		
		gameOver = true;
		ShowResult();
		
		yield break;
	}
	
	public void GameFinishedSharkFriend()
	{
		Destroy(player.gameObject);
		StartCoroutine(_GameFinishedSharkFriend());
	}
	
	private IEnumerator _GameFinishedSharkFriend()
	{
		// A SharkFriend must exist when this starts: its height sets where the shark eats, and the
		// coroutine later waits for it to be gone.
		SharkFriend friend = (SharkFriend)FindObjectOfType(typeof(SharkFriend));
		
		shark.paused = true;
		
		float t = 0;
		Vector3 from = shark.transform.position;
		// First leg: the shark moves by (-2, -4, -4) from where it is.
		Vector3 to = shark.transform.position + new Vector3(-2f, -4, -4);
		Vector3 eatPosition = shark.GetDefaultPosition();
		eatPosition.y = friend.transform.position.y;
		
		while (t < 1f)
		{
			// Eased by t squared over 2 seconds of unpaused time: at t = 0.5 the shark is a
			// quarter of the way.
			shark.transform.position = Vector3.Lerp(from, to, Mathf.Pow(t, 2));
			if (!paused) t += Time.deltaTime * 0.5f;
			yield return null;
		}
		t = 1f;
		shark.transform.position = Vector3.Lerp(from, to, t);
		// Waits until the friend object is destroyed elsewhere, which Unity's null comparison
		// reports.
		while (friend != null)
		{
			yield return null;
		}
		yield return StartCoroutine(Utility.WaitForSecondsWithPause(0.5f));
		
		t = 0;
		// Second leg: slides in from 2 units left of eatPosition over 1 second of unpaused time,
		// then eats as in _GameFinished.
		from = eatPosition + new Vector3(-2f,0,0);
		to = eatPosition;
		while (t < 1f)
		{
			shark.transform.position = Vector3.Lerp(from, to, t);
			if (!paused) t += Time.deltaTime;
			yield return null;
		}
		shark.paused = true;
		shark.transform.position = Vector3.Lerp(from, to, 1f);
		
		shark.Eat();
		
		App.Sound.StopBGM("InGame");
		objectSpawner.StopSpawner();
		
		yield return StartCoroutine(Utility.WaitForSecondsWithPause(4));
		
		gameOver = true;
		ShowResult();
		
		yield break;
	}
	
	/// <summary>
	/// リザルト表示
	/// </summary>
	private void ShowResult()
	{
		App.Sound.PlaySE("Jingle");

		// 距離
		float prev		= PlayerPrefs.GetFloat("HighScore", 0);
		// This local hides the distance property; the result uses the player's own distance.
		float distance	= player.distance;
		string rankTitle= GetRankTitle(distance);
		
		// Only a strictly higher distance is saved and flagged as a new record in the result.
		if (prev < distance)
		{
			// Fires only on the run that first lifts the record to 100 or more: prev 80 with
			// distance 105 calls it, and later runs start from prev 105.
			if (prev < 100 && distance >= 100)
				Native.goReview();
			
			PlayerPrefs.SetFloat("HighScore", distance);
			PlayerPrefs.Save();
			App.UI.CreateResult(distance.ToString("0.0") + " m", rankTitle, true);
		}
		else
			App.UI.CreateResult(distance.ToString("0.0") + " m", rankTitle, false);

		// 共有用
		resultDistance = distance.ToString("0.0") + " m";
		resultRankTitle = rankTitle;
	}
	
	// ------------------------------------------------------------
	// Public
	// ------------------------------------------------------------
	private string GetRankTitle(float distance)
	{
		// Rank 0 below 20, then one step per 10 from 20, capped at 29: 57.3 gives floor(3.73) + 1
		// = 4, and 20 gives 1.
		int rank = 0;
		if (distance >= 20)
			rank = Mathf.FloorToInt((distance-20) / 10) + 1;

		if (rank > 29) rank = 29;

		// Enum.Parse throws if Message.Game_msg lacks the matching RANK_ member, so members 0
		// through 29 are needed.
		Message.Game_msg msg = (Message.Game_msg)System.Enum.Parse(typeof(Message.Game_msg), "RANK_" + rank.ToString());

		return App.UI.GetGameMessage(msg);
	}

	/// <summary>
	/// Scroll speed is reset to 1.4 on every start, retry and title return; Bubble reads it each
	/// frame.
	/// </summary>
	public void AddScrollSpeed(float value)
	{
		scrollSpeed += value;
	}
	
	public void SetScrollSpeed(float value)
	{
		scrollSpeed = value;
	}
	
	/// <summary>
	/// The hit effect spawns where the struck collider is, then the shark is told the player hit an
	/// obstacle.
	/// </summary>
	public void PlayerOnHit(Collider other)
	{
		GameObject effect = (GameObject)Instantiate(hitEffectPrefab);
		effect.transform.position = other.transform.position;
		
		App.Sound.PlaySE("Hit1");
		shark.OnPlayerHitObstacle();
	}
	
	public void PlayerCaughtDolphin()
	{
		App.Sound.PlaySE("Dolphin");
		shark.OnPlayerCaughtDolphin();
	}
	
	/// <summary>
	/// Dolphin calls this right after its Destroy, which takes effect only at frame end, so the
	/// collider's position is still readable for the effect.
	/// </summary>
	public void SharkOnHit(Collider other)
	{
		GameObject effect = (GameObject)Instantiate(hitEffectPrefab);
		effect.transform.position = other.transform.position;
		
		if (gameOver) return;
	}
	
	public void SetDistance(float d)
	{
		// ColorChanger copies this value each frame to time its phase changes.
		distance = d;
	}
	
	/// <summary>
	/// Toggles the tutorial sprite's second flag every 0.25 s for 16 steps, about 4 seconds, then
	/// hides it.
	/// </summary>
	private IEnumerator Tutorial()
	{
		bool enable = false;
		float t = 0f;
		while (t < 4f)
		{
			App.UI.Game.SetTutorialSprite(true, enable);
			enable = !enable;
			yield return StartCoroutine(Utility.WaitForSecondsWithPause(0.25f));
			t += 0.25f;
		}
		// The tutorial counts as seen only if the player still exists, so a run that ends within
		// those seconds shows it again next time.
		if (player != null)
		{
			SetTutorialStatus(false);
		}
		App.UI.Game.SetTutorialSprite(false, false);
	}
	
	private bool GetTutorialStatus()
	{
		// A missing key reads as 1, so the tutorial shows on the first run.
		return PlayerPrefs.GetInt("Tutorial", 1) == 1 ? true : false;
	}
	
	private void SetTutorialStatus(bool enable)
	{
		if (enable)
			PlayerPrefs.SetInt("Tutorial", 1);
		else
			PlayerPrefs.SetInt("Tutorial", 0);
		
		PlayerPrefs.Save();
	}
	
	public void OnPushGamePause()
	{
		// Ignored after game over, while already paused, and before the start fade-in completes.
		if (gameOver || paused || !gameStart) return;
		
		// Pause!
		App.UI.PauseMenu.Open();
		paused = true;
		if (OnPause != null) OnPause(this, System.EventArgs.Empty);
	}
	
	/// <summary>
	/// ポーズメニュー終了時
	/// オーバーライドすると、ポーズメニュー閉じる時に独自の処理をすることが出来る
	/// </summary>
	protected override void OnRequestClosePauseMenu()
	{
		// Closing the pause menu resumes and raises OnResume for subscribers.
		paused = false;
		if (OnResume != null) OnResume(this, System.EventArgs.Empty);
	}
}
