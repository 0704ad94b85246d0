/*
 * Drives the gameplay HUD: the joystick, pause, result and loading panels, plus the gold popup,
 * fuel tint and sound toggle. Start loads the saved sound setting, shows only the joystick panel
 * and hides the go sprite after one second. Pausing sets the static ControllerGamePlay.gamePause
 * flag, stops time and shows a banner ad; resuming undoes each step. Ending a run fills the score
 * label at once and opens the result panel 1.5 seconds later, sometimes with an interstitial.
 */
using System;

[Serializable]
public class UIControlGame : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject panelJoyStick_01;

	public UnityEngine.GameObject panelPauseGame_02;

	public UnityEngine.GameObject panelResultGame_03;

	public UnityEngine.GameObject panelLoad_04;

	public ResultLabel resultUI;

	public PauseUI pauseUI;

	public ControlPlayUI controlUI;

	public LoadUI loadUI;

	private float soundVolume;

	private int _getGold;

	public UIControlGame()
	{
		soundVolume = 1.0f;
	}

	public virtual void Start()
	{
		soundVolume = UnityEngine.PlayerPrefs.GetFloat("SoundGame", soundVolume);
		UIControlGame_Open();
		UIPauseGame_Close();
		UIResultGame_Close();
		WarningGamePlay_Close();
		PanelLoad_Close();
		// Invoke runs on scaled time, so the go sprite stays visible while Time.timeScale is 0.
		Invoke("UIControlGo_Close", 1);
		SoundofGame();
	}

	public virtual void UIControlGo_Close()
	{
		NGUITools.SetActive(controlUI.gogo.gameObject, false);
	}

	public virtual void UIControlGame_Open()
	{
		NGUITools.SetActive(panelJoyStick_01, true);
	}

	public virtual void UIControlGame_Close()
	{
		NGUITools.SetActive(panelJoyStick_01, false);
	}

	public virtual void UIControlScoreGold(int gold)
	{
		// Positive amounts add to a running total shown with a scale pop from 1.3 to 1.5 over 0.5
		// s. A negative amount is shown alone and clears the total, and 0 changes nothing.
		// Example: +10 then +5 reads "+ 15 Gold", and then -20 reads "-20 Gold".
		_getGold += gold;
		if (gold > 0)
		{
			controlUI.getGlod.gameObject.transform.localScale = new UnityEngine.Vector3(1.3f, 1.3f, 1.3f);
			TweenScale.Begin(controlUI.getGlod.gameObject, 0.5f, new UnityEngine.Vector3(1.5f, 1.5f, 1.5f));
			controlUI.getGlod.text = "+ " + _getGold.ToString("0") + " Gold";
		}
		else if (gold != 0)
		{
			controlUI.getGlod.text = gold.ToString("0") + " Gold";
			_getGold = 0;
		}
	}

	public virtual void UIControlScoreGold_Close()
	{
		_getGold = 0;
		controlUI.getGlod.text = string.Empty;
	}

	public virtual void UIPauseGame_Open()
	{
		NGUITools.SetActive(panelPauseGame_02, true);
		AdManager.ShowAd();
	}

	public virtual void UIPauseGame_Close()
	{
		NGUITools.SetActive(panelPauseGame_02, false);
		AdManager.HideAd();
	}

	public virtual void GoMainMenu()
	{
		// The flag is static, so it would carry into the loaded scene if left set.
		ControllerGamePlay.gamePause = false;
		UIResultGame_Close();
		PanelLoad_Open();
		UnityEngine.Application.LoadLevel("Menu");
	}

	public virtual void GoReStartGame()
	{
		ControllerGamePlay.gamePause = false;
		UnityEngine.Application.LoadLevel("GamePlay");
	}

	public virtual void GamePause()
	{
		ControllerGamePlay.gamePause = true;
		UIPauseGame_Open();
		UIControlGame_Close();
		UnityEngine.Time.timeScale = 0;
	}

	public virtual void GameResume()
	{
		ControllerGamePlay.gamePause = false;
		UIPauseGame_Close();
		UIControlGame_Open();
		UnityEngine.Time.timeScale = 1;
	}

	public virtual void UIResultGame_Open()
	{
		NGUITools.SetActive(panelResultGame_03, true);
	}

	public virtual void UIResultGame_Close()
	{
		NGUITools.SetActive(panelResultGame_03, false);
	}

	public virtual void GameResult()
	{
		Invoke("GameResultNow", 1.5f);
		resultUI.resultLabel.text = UnityEngine.PlayerPrefs.GetInt("LastScore").ToString();
	}

	public virtual void GameResultNow()
	{
		// Range(0, 6) returns 0 to 5, so only 4 or 5 shows an interstitial: two chances in six.
		int val = UnityEngine.Random.Range(0, 6);
		if (val >= 4)
		{
			AdManager.ShowInterstitial();
		}
		UIControlGame_Close();
		UIResultGame_Open();
	}

	public virtual void SoundofGame()
	{
		int type = 0;
		UIToggle ui = (UIToggle)pauseUI.soundGame.GetComponent(typeof(UIToggle));
		// The comparison is exact: any saved value other than 1, such as 0.5, is treated as muted
		// and saved back as 0.
		if (soundVolume == 1.0f)
		{
			NGUITools.soundVolume = 1.0f;
			SoundofGame(type, 1.0f);
			ui.value = true;
			UnityEngine.AudioListener.volume = 1.0f;
		}
		else
		{
			NGUITools.soundVolume = 0;
			SoundofGame(type, 0);
			ui.value = false;
			UnityEngine.AudioListener.volume = 0;
		}
	}

	public virtual void SoundofGame(int type, float volume)
	{
		// Only type 0 is persisted, under SoundGame.
		if (type == 0)
		{
			UnityEngine.PlayerPrefs.SetFloat("SoundGame", volume);
		}
	}

	public virtual void SoundGameCheck()
	{
		int type = 0;
		UIToggle ui = (UIToggle)pauseUI.soundGame.GetComponent(typeof(UIToggle));
		if (ui.isChecked)
		{
			NGUITools.soundVolume = 1.0f;
			UnityEngine.AudioListener.volume = 1.0f;
			SoundofGame(type, 1.0f);
		}
		else
		{
			NGUITools.soundVolume = 0;
			UnityEngine.AudioListener.volume = 0;
			SoundofGame(type, 0);
		}
	}

	public virtual void UIActive()
	{
		TweenColor.Begin(controlUI.fuelSprite.gameObject, 1, UnityEngine.Color.red);
	}

	public virtual void ShareFacebook()
	{
		ShareManager.PostScore(UnityEngine.PlayerPrefs.GetInt("LastScore"));
	}

	public virtual void PanelLoad_Open()
	{
		InfoManager infoManager = (InfoManager)UnityEngine.GameObject.Find("InfoManager").GetComponent(typeof(InfoManager));
		NGUITools.SetActive(panelLoad_04, true);
		// Random.Range with ints excludes the upper bound, so the index stays within dialogSlot.
		loadUI.dialog.text = "Tips : " + infoManager.dialogConfig.dialogSlot[UnityEngine.Random.Range(0, infoManager.dialogConfig.dialogSlot.Count)].text;
	}

	public virtual void PanelLoad_Close()
	{
		NGUITools.SetActive(panelLoad_04, false);
	}

	public virtual void WarningGamePlay_Open()
	{
		NGUITools.SetActive(controlUI.warning.gameObject, true);
		// Each call schedules its own close one second later.
		Invoke("WarningGamePlay_Close", 1);
	}

	public virtual void WarningGamePlay_Close()
	{
		NGUITools.SetActive(controlUI.warning.gameObject, false);
	}
}
/// <summary>
/// These serializable holders let the inspector group the NGUI widget references that UIControlGame
/// reads.
/// </summary>
[Serializable]
public class ResultLabel
{
	public UILabel resultLabel;
}
[Serializable]
public class PauseUI
{
	public UnityEngine.AudioListener audio;

	public UIToggle soundGame;
}
[Serializable]
public class ControlPlayUI
{
	public UISprite gogo;

	public UISprite fuelSprite;

	/// <summary>
	/// Label used for the gold popup.
	/// </summary>
	public UILabel getGlod;

	public UISprite warning;
}
[Serializable]
public class LoadUI
{
	public UILabel dialog;
}
