/*
 * Keeps one persistent Global across scenes. It shows or hides two ad objects from GlobalValue
 * flags, schedules three reminder notifications at start unless Entity.IsPushAlert is nonzero, and
 * records one-time achievements. It also totals puzzle stars from GameInformation and animates
 * three popups with DOTween. Each achievement uses 0 to mean not earned; earning it sets the
 * Entity field to 10 and writes 10 under the PlayerPrefs key of the same name. Each popup sets an
 * Entity flag on open and clears it on close, and the popup object is deactivated only when its
 * closing tween completes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SocialPlatforms;
using Assets.SimpleAndroidNotifications;
using UnityEngine.SceneManagement;
using System.IO.Compression;

public class Global : MonoBehaviour
{
	/// <summary>
	/// The first Global to run Awake claims this, and any later copy destroys its own GameObject.
	/// </summary>
	public static Global instance;

	/// <summary>
	/// Ad2 follows GlobalValue.VideoAppear every frame, while Ad3 is set once in Awake from
	/// GlobalValue.UITpyeAppear.
	/// </summary>
	public GameObject Ad2;
	public GameObject Ad3;

	[Header ("Animat Popup")]
	public GameObject UI_Pop_Setting;

	[Header ("Fade Popup")]
	public GameObject UI_Pop_GetKey;
	public GameObject UI_Pop_AppEnd;

	[Header ("Language Setting")]
	public Font NanumFont;

	//---> Toast
	private string toastString;
	AndroidJavaObject currentActivity;


	void Awake()
	{


		// Runs before the singleton check, so a duplicate that is about to be destroyed still
		// calls this and toggles its own Ad3.
		Camera.main.GetComponent<Service>().CallUIType();


		// Values other than 1 or 2 leave Ad3 in whatever state the scene gave it.
		if (GlobalValue.UITpyeAppear == 1)
		{
			Ad3.SetActive(true);
		}
		else if (GlobalValue.UITpyeAppear == 2)
		{
			Ad3.SetActive(false);
		}


		// Destroy is deferred to the end of the frame, so a duplicate still runs the rest of
		// Awake, including DontDestroyOnLoad and the Ad2 toggle.
		if (instance == null)
			instance = this;
		else if (instance != this)
			Destroy(gameObject);

		DontDestroyOnLoad(gameObject);
		Application.targetFrameRate = 60;


		if (GlobalValue.VideoAppear == 1)
		{
			Ad2.SetActive(true);
		}
		else
		{
			Ad2.SetActive(false);
		}
	}

	// Use this for initialization
	void Start ()
	{
		// Pending notifications are cancelled before scheduling, so each launch replaces the three
		// reminders instead of stacking them. When IsPushAlert is nonzero, none are left pending.
		CancelAll ();

		if (Entity.IsPushAlert == 0 )
		{
			ScheduleCustom ();
		}

		if (GlobalValue.VideoAppear == 1)
		{
			Ad2.SetActive(true);
		}
		else
		{
			Ad2.SetActive(false);
		}
	}

	// Update is called once per frame
	void Update ()
	{
		// Reapplied every frame, so a change to GlobalValue.VideoAppear from anywhere shows within
		// one frame.
		if (GlobalValue.VideoAppear == 1)
		{
			Ad2.SetActive(true);
		}
		else
		{
			Ad2.SetActive(false);
		}
	}

	public void TurnMoreGame()
	{
		// Tears down the three persistent objects, this one included, before Intro loads. A
		// destroyed Unity object compares equal to null, so a Global in the new scene passes the
		// instance == null check in Awake.
		DestroyImmediate (AdsControl_party.Instance.gameObject);
		DestroyImmediate (GameInformation.instance.gameObject);
		DestroyImmediate (instance.gameObject);

		SceneManager.LoadScene ("Intro");
		Screen.orientation = ScreenOrientation.LandscapeLeft;
	}

	public void ShowAchievement()
	{
		Debug.Log ("ShowAchievement");
		Social.ShowAchievementsUI();
	}

	public void ScheduleCustom ()
	{
		// The three reminders fire after 604800, 1209600 and 2419200 seconds, which is 7, 14 and
		// 28 days. Ids are random in [0, int.MaxValue), since the int overload of Random.Range
		// excludes its maximum.
		NotificationParams notificationParams = new NotificationParams
		{
			Id = UnityEngine.Random.Range(0, int.MaxValue),
			Delay = System.TimeSpan.FromSeconds (604800),
			Title = "开始 拼图",
			Message = "点击这里完成原图!",
			Ticker = "开始 拼图",
			Sound = true,
			Vibrate = false,
			Light = true,
			SmallIcon = NotificationIcon.Bell,
			SmallIconColor = new Color(0, 0.5f, 0),
			LargeIcon = "app_icon"
		};

		NotificationParams notificationParamsA = new NotificationParams
		{
			Id = UnityEngine.Random.Range(0, int.MaxValue),
			Delay = System.TimeSpan.FromSeconds (1209600),
			Title = "请拼凑它!",
			Message = "点击这里完成原图!",
			Ticker = "请拼凑它!",
			Sound = true,
			Vibrate = false,
			Light = true,
			SmallIcon = NotificationIcon.Bell,
			SmallIconColor = new Color(0, 0.5f, 0),
			LargeIcon = "app_icon"
		};

		NotificationParams notificationParamsB = new NotificationParams
		{
			Id = UnityEngine.Random.Range(0, int.MaxValue),
			Delay = System.TimeSpan.FromSeconds (2419200),
			Title = "请拼凑它!",
			Message = "点击这里完成原图!",
			Ticker = "请拼凑它!",
			Sound = true,
			Vibrate = false,
			Light = true,
			SmallIcon = NotificationIcon.Bell,
			SmallIconColor = new Color(0, 0.5f, 0),
			LargeIcon = "app_icon"
		};

		NotificationManager.SendCustom(notificationParams);
		NotificationManager.SendCustom(notificationParamsA);
		NotificationManager.SendCustom(notificationParamsB);
	}

	public void CancelAll ()
	{
		NotificationManager.CancelAll();
	}

	public void Achievement_Stars(int total)
	{
		// Each threshold is checked on its own, so a total that jumps from 5 to 55 earns the 10,
		// 20, 30 and 50 achievements in one call. A flag that is already 10 is skipped, so repeat
		// calls write nothing.
		if (Entity.achievement_10_stars == 0 && total >= 10)
		{
			Entity.achievement_10_stars = 10;
			PlayerPrefs.SetInt ("achievement_10_stars", 10);
		}

		if (Entity.achievement_20_stars == 0 && total >= 20)
		{
			Entity.achievement_20_stars = 10;
			PlayerPrefs.SetInt ("achievement_20_stars", 10);
		}

		if (Entity.achievement_30_stars == 0 && total >= 30)
		{
			Entity.achievement_30_stars = 10;
			PlayerPrefs.SetInt ("achievement_30_stars", 10);
		}

		if (Entity.achievement_50_stars == 0 && total >= 50)
		{
			Entity.achievement_50_stars = 10;
			PlayerPrefs.SetInt ("achievement_50_stars", 10);
		}

		if (Entity.achievement_80_stars == 0 && total >= 80)
		{
			Entity.achievement_80_stars = 10;
			PlayerPrefs.SetInt ("achievement_80_stars", 10);
		}

		if (Entity.achievement_100_stars == 0 && total >= 100)
		{
			Entity.achievement_100_stars = 10;
			PlayerPrefs.SetInt ("achievement_100_stars", 10);
		}

		if (Entity.achievement_200_stars == 0 && total >= 200)
		{
			Entity.achievement_200_stars = 10;
			PlayerPrefs.SetInt ("achievement_200_stars", 10);
		}

		if (Entity.achievement_400_stars == 0 && total >= 400)
		{
			Entity.achievement_400_stars = 10;
			PlayerPrefs.SetInt ("achievement_400_stars", 10);
		}

		if (Entity.achievement_700_stars == 0 && total >= 700)
		{
			Entity.achievement_700_stars = 10;
			PlayerPrefs.SetInt ("achievement_700_stars", 10);
		}
	}

	public void Achievement_Theme_Clear(int number)
	{
		// An else-if chain, so at most one theme is recorded per call; a number outside 0 to 7
		// does nothing. If the matching theme is already earned, the later branches test other
		// numbers and cannot match.
		if (Entity.achievement_graduation == 0 && number == 0)
		{
			Entity.achievement_graduation = 10;
			PlayerPrefs.SetInt ("achievement_graduation", 10);
		}
		else if (Entity.achievement_dog_friends == 0 && number == 1)
		{
			Entity.achievement_dog_friends = 10;
			PlayerPrefs.SetInt ("achievement_dog_friends", 10);
		}
		else if (Entity.achievement_flower_lover == 0 && number == 2)
		{
			Entity.achievement_flower_lover = 10;
			PlayerPrefs.SetInt ("achievement_flower_lover", 10);
		}
		else if (Entity.achievement_cat_friends == 0 && number == 3)
		{
			Entity.achievement_cat_friends = 10;
			PlayerPrefs.SetInt ("achievement_cat_friends", 10);
		}
		else if (Entity.achievement_art_lover == 0 && number == 4)
		{
			Entity.achievement_art_lover = 10;
			PlayerPrefs.SetInt ("achievement_art_lover", 10);
		}
		else if (Entity.achievement_food_lover == 0 && number == 5)
		{
			Entity.achievement_food_lover = 10;
			PlayerPrefs.SetInt ("achievement_food_lover", 10);
		}
		else if (Entity.achievement_rabbit_friends == 0 && number == 6)
		{
			Entity.achievement_rabbit_friends = 10;
			PlayerPrefs.SetInt ("achievement_rabbit_friends", 10);
		}
		else if (Entity.achievement_ploy_expert == 0 && number == 7)
		{
			Entity.achievement_ploy_expert = 10;
			PlayerPrefs.SetInt ("achievement_ploy_expert", 10);
		}
	}

	public void Achievement_Move(int move)
	{
		// Same independent-threshold pattern as the stars: 100, 1000, 3000, 5000 and 10000 moves.
		// For example, move = 3500 earns baby, kid and junior.
		if (Entity.achievement_move_baby == 0 && move >= 100)
		{
			Entity.achievement_move_baby = 10;
			PlayerPrefs.SetInt ("achievement_move_baby", 10);
		}

		if (Entity.achievement_move_kid == 0 && move >= 1000)
		{
			Entity.achievement_move_kid = 10;
			PlayerPrefs.SetInt ("achievement_move_kid", 10);
		}

		if (Entity.achievement_move_junior == 0 && move >= 3000)
		{
			Entity.achievement_move_junior = 10;
			PlayerPrefs.SetInt ("achievement_move_junior", 10);
		}

		if (Entity.achievement_move_senior == 0 && move >= 5000)
		{
			Entity.achievement_move_senior = 10;
			PlayerPrefs.SetInt ("achievement_move_senior", 10);
		}

		if (Entity.achievement_move_master == 0 && move >= 10000)
		{
			Entity.achievement_move_master = 10;
			PlayerPrefs.SetInt ("achievement_move_master", 10);
		}
	}

	public void Achievement_Keys(int total)
	{
		// Thresholds are 100, 300 and 500 keys. A total of 300 earns the first two at once.
		if (Entity.achievement_keys == 0 && total >= 100)
		{
			Entity.achievement_keys = 10;
			PlayerPrefs.SetInt ("achievement_keys", 10);
		}

		if (Entity.achievement_collector == 0 && total >= 300)
		{
			Entity.achievement_collector = 10;
			PlayerPrefs.SetInt ("achievement_collector", 10);
		}

		if (Entity.achievement_master_key == 0 && total >= 500)
		{
			Entity.achievement_master_key = 10;
			PlayerPrefs.SetInt ("achievement_master_key", 10);
		}
	}

	public void Achievement_Maze()
	{
		// Has no earned check, so it rewrites the flag and PlayerPrefs on every call.
		Entity.achievement_maze = 10;
		PlayerPrefs.SetInt ("achievement_maze", 10);
	}

	public void Total_Stars()
	{
		// Sums every star in every hall's list; for example, [[3,2],[1]] gives 6. The result
		// overwrites Game_Star_Total and does not call Achievement_Stars.
		int total = 0;
		for (int i = 0; i < GameInformation.instance.Game_Puzzle_Get_Star.Count; i++) 
		{
			var Hall = GameInformation.instance.Game_Puzzle_Get_Star [i].Count;

			int progress = 0;
			for (int j = 0; j < Hall; j++) 
			{
				progress += GameInformation.instance.Game_Puzzle_Get_Star[i][j];
			}
			total += progress;
		}

		GameInformation.instance.Game_Star_Total = total;
	}

	public string HallName(int index)
	{
		string Value = string.Empty;
		// Indices 0 to 15 map to the letters A to P. Any other index falls through and returns the
		// empty string.
		switch (index)
		{
		case 0:		Value = "A";		break;
		case 1:		Value = "B";		break;
		case 2:		Value = "C";		break;
		case 3:		Value = "D";		break;
		case 4:		Value = "E";		break;
		case 5:		Value = "F";		break;
		case 6:		Value = "G";		break;
		case 7:		Value = "H";		break;
		case 8:		Value = "I";		break;
		case 9:		Value = "J";		break;
		case 10:		Value = "K";		break;
		case 11:		Value = "L";		break;
		case 12:		Value = "M";		break;
		case 13:		Value = "N";		break;
		case 14:		Value = "O";		break;
		case 15:		Value = "P";		break;
		}

		return Value;
	}

	public void OnClick_OpenPopSetting()
	{
		Entity.IsSettingPop = true;

		EffectSound.instance.SystemSound (0);
		EffectSound.instance.SystemSound (1);

		UI_Pop_Setting.SetActive(true);
		// Needs children named BG and Inbox. The background fades to 70% black over 0.3 s while
		// Inbox scales to 1 with an OutBack overshoot, starting from the zero scale the close
		// leaves it at.
		UI_Pop_Setting.transform.Find ("BG").GetComponent<Image> ().DOColor (new Color (0f, 0f, 0f, 0.7f), 0.3f);
		UI_Pop_Setting.transform.Find ("Inbox").transform.DOScale (Vector3.one, 0.5f).SetEase (Ease.OutBack);
	}
	public void OnClick_ClosePopSetting()
	{
		Entity.IsSettingPop = false;

		EffectSound.instance.SystemSound (0);
		EffectSound.instance.SystemSound (2);

		// Inbox shrinks in 0.3 s, and the background fade starts after 0.2 s and lasts 0.5 s. The
		// popup therefore deactivates about 0.7 s after the click, once that fade completes.
		UI_Pop_Setting.transform.Find ("BG").GetComponent<Image> ().DOColor (new Color (0f, 0f, 0f, 0f), 0.5f).SetDelay(0.2f).OnComplete(Complete_ClosePopSetting);
		UI_Pop_Setting.transform.Find ("Inbox").transform.DOScale (Vector3.zero, 0.3f).SetEase (Ease.InBack);
	}
	void Complete_ClosePopSetting()
	{
		UI_Pop_Setting.SetActive(false);
	}

	public void OnClick_OpenPopGetKey()
	{
		Entity.IsMoreGetKeyPop = true;

		EffectSound.instance.SystemSound (0);

		UI_Pop_GetKey.SetActive(true);
		// Starts slightly enlarged at 1.1 and settles to 1 while the CanvasGroup fades in. The
		// reset here is needed because closing only fades.
		UI_Pop_GetKey.transform.localScale = new Vector3 (1.1f, 1.1f, 1.1f);
		UI_Pop_GetKey.transform.DOScale (Vector3.one, 0.5f);
		UI_Pop_GetKey.GetComponent<CanvasGroup>().DOFade (1f, 0.5f);
	}
	public void OnClick_ClosePopGetKey()
	{
		Entity.IsMoreGetKeyPop = false;
		EffectSound.instance.SystemSound (0);

		// Only the alpha animates here; the scale stays at 1 until the next open resets it.
		UI_Pop_GetKey.GetComponent<CanvasGroup>().DOFade (0f, 0.3f).OnComplete(Complete_ClosePopGetKey);
	}
	void Complete_ClosePopGetKey()
	{
		UI_Pop_GetKey.SetActive(false);
	}

	public void OnClick_OpenPopAppEnd()
	{
		Entity.IsQuitPop = true;

		EffectSound.instance.SystemSound (0);
		EffectSound.instance.SystemSound (1);

		UI_Pop_AppEnd.SetActive(true);
		UI_Pop_AppEnd.transform.localScale = new Vector3 (1.1f, 1.1f, 1.1f);
		UI_Pop_AppEnd.transform.DOScale (Vector3.one, 0.5f);
		UI_Pop_AppEnd.GetComponent<CanvasGroup>().DOFade (1f, 0.5f);
	}
	public void OnClick_ClosePopAppEnd()
	{
		Entity.IsQuitPop = false;

		EffectSound.instance.SystemSound (0);
		EffectSound.instance.SystemSound (2);

		// Grows back to 1.1 while fading out, mirroring the open animation in reverse.
		UI_Pop_AppEnd.transform.DOScale (new Vector3 (1.1f, 1.1f, 1.1f), 0.3f);
		UI_Pop_AppEnd.GetComponent<CanvasGroup>().DOFade (0f, 0.3f).OnComplete(Complete_ClosePopAppEnd);
	}
	void Complete_ClosePopAppEnd()
	{
		UI_Pop_AppEnd.SetActive(false);
	}
}
