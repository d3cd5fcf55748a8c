/*
 * Holds game state shared across scripts. Four static flags track the current round, and static
 * properties keep settings and progress in PlayerPrefs, so those outlive scene loads and app
 * restarts. When a key has never been written, the getters fall back to defaults: sound and music
 * on, mode 0, level 1, one unlocked level per mode and no extra missiles.
 */
using UnityEngine;

public class GameConstants : MonoBehaviour 
{
	private static GameConstants _instance;
	
	public const string Key_Sound = "Sound";
	public const string Key_Music = "Music";

	public static bool isGamePaused;
	public static bool isGameOver;
	public static bool isGameStarts;
	public static bool isGameCompleted;

	public static string accountTitle = "Northwind Apps";
	public static string rateUs       = "https://play.google.com/store/apps/details?id=com.flying.dragon.fighting.game";
	public static string moreGames    = "https://play.google.com/store/apps/developer?id=Northwind+Apps";

	public static GameConstants instance 
	{
		get
		{
			// Unity's bool test on an Object treats a destroyed component as false, so a destroyed
			// instance is looked up again. Only an instance created here is kept across scene
			// loads.
			if(!_instance)
			{
				_instance = FindObjectOfType(typeof (GameConstants)) as GameConstants;
				if (!_instance)
				{
					var obj = new GameObject("GameConstants");
					DontDestroyOnLoad (obj);
					_instance = obj.AddComponent<GameConstants> ();
				}
			}
			return _instance;
		}
	}
	

	public static bool SoundEnabled
	{
		get
		{
			// Any stored value other than 1 reads as disabled.
			return (PlayerPrefs.GetInt(Key_Sound,1) == 1);
		}
		set
		{
			PlayerPrefs.SetInt(Key_Sound , (value ? 1 : 0));
		}
	}

	public static bool MusicEnabled
	{
		get
		{
			return (PlayerPrefs.GetInt(Key_Music,1) == 1);
		}
		set
		{
			PlayerPrefs.SetInt(Key_Music , (value ? 1 : 0));
		}
	}

	public static int ModeSelected
	{
		get
		{
			return (PlayerPrefs.GetInt("SelectedMode" , 0));
		}
		set
		{
			PlayerPrefs.SetInt("SelectedMode" , value);
		}
	}

	public static int UnlockedLevels_TimeTrail
	{
		get
		{
			return (PlayerPrefs.GetInt("TimeTrail_UlockedLevels" ,1));
		}
		set
		{
			PlayerPrefs.SetInt("TimeTrail_UlockedLevels" , value);
		}
	}

	public static int UnlockedLevels_ClassicMode
	{
		get
		{
			return (PlayerPrefs.GetInt("ClassicMode_UlockedLevels" ,1));
		}
		set
		{
			PlayerPrefs.SetInt("ClassicMode_UlockedLevels" , value);
		}
	}

	public static int LevelSelected
	{
		get
		{
			return (PlayerPrefs.GetInt("SelectedLevel",1));
		}
		set
		{
			PlayerPrefs.SetInt("SelectedLevel" , value);
		}
	}

	public static int ExtraMissiles
	{
		get
		{
			return (PlayerPrefs.GetInt("ExtraMissiles",0));
		}
		set
		{
			PlayerPrefs.SetInt("ExtraMissiles" , value);
		}
	}
}
