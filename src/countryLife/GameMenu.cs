/*
 * Runs the main menu scene: sliding the menu panel between pages, the garage car browser with
 * buying and selecting, the best score and gold labels, the sound toggle stored in PlayerPrefs,
 * and the reset dialog. Player and car data come from the InfoManager object found by name in
 * Start, and changes are saved through DataManager.SaveProfile. nowPageGarage indexes both
 * carProfile.slotList and carConfig.carSlot, so the two lists must line up by position. Starting
 * play shows a loading panel with a random tip and loads the GamePlay scene one second later. The
 * small serializable classes at the end group Inspector references.
 */
using System;
using UnityEngine;

[Serializable]
public class GameMenu : MonoBehaviour
{
	private AudioSource source;

	private InfoManager getinfo;

	private int bestScore;

	private int nowPageGarage;

	private float soundVolume = 1f;

	public AudioClip soundBad;

	public AudioClip soundGood;

	public GameObject panelMainMenu;

	public GameObject[] pagePosition;

	public TweenTransform TweenTransform;

	public GameObject labelBestScore;

	public UIGarage uiGarage;

	public GameSound gameSound;

	public UIOption uiOption;

	public UILoad uiLoad;

	public UIStart uiStart;

	public int adCount;

	public virtual void Awake()
	{
		// Time.timeScale persists across scene loads, so the menu sets normal speed on entry.
		Time.timeScale = 1f;
		FixPosition();
	}

	/// <summary>
	/// Writes a default of 1 for each missing sound key so later GetFloat calls read a stored
	/// value.
	/// </summary>
	public virtual void SettingSoundofGame()
	{
		if (PlayerPrefs.HasKey("SoundEffect"))
		{
			soundVolume = PlayerPrefs.GetFloat("SoundEffect");
		}
		else
		{
			PlayerPrefs.SetFloat("SoundEffect", 1f);
		}
		if (PlayerPrefs.HasKey("SoundGame"))
		{
			soundVolume = PlayerPrefs.GetFloat("SoundGame");
		}
		else
		{
			PlayerPrefs.SetFloat("SoundGame", 1f);
		}
	}

	public virtual void SoundofGame()
	{
		int type = 0;
		SettingSoundofGame();
		soundVolume = PlayerPrefs.GetFloat("SoundGame");
		UIToggle uiToggle = (UIToggle)gameSound.soundGame.gameObject.GetComponent(typeof(UIToggle));
		// Only exactly 1 counts as on; any other stored value mutes NGUI and the AudioListener and
		// is rewritten as 0.
		if (soundVolume == 1f)
		{
			uiToggle.value = true;
			NGUITools.soundVolume = 1f;
			AudioListener.volume = 1f;
			SoundofGame(type, 1f);
		}
		else
		{
			uiToggle.value = false;
			NGUITools.soundVolume = 0f;
			AudioListener.volume = 0f;
			SoundofGame(type, 0f);
		}
	}

	public virtual void SoundofGame(int type, float volume)
	{
		// Type 0 is the only type that stores anything.
		if (type == 0)
		{
			PlayerPrefs.SetFloat("SoundGame", volume);
		}
	}

	public virtual void FixPosition()
	{
		uiStart.option.transform.localPosition = new Vector3(uiStart.option.transform.localPosition.x, -224.5206f, uiStart.option.transform.localPosition.z);
		NGUITools.SetActive(uiStart.high, false);
	}

	public virtual void GameCenter_Open()
	{
		print("GameCenter_Open");
	}

	public virtual void Start()
	{
		// InfoManager must exist under that exact name; the calls that follow read from it, and
		// ShowNowCar sets nowPageGarage before any garage action uses it.
		getinfo = (InfoManager)GameObject.Find("InfoManager").GetComponent(typeof(InfoManager));
		source = (AudioSource)base.gameObject.GetComponent(typeof(AudioSource));
		LoadBestScore();
		SetBestScore();
		ShowNowCar();
		getShowPlayerGolds();
		SoundofGame();
		SpriteCarLock_Close();
		LoadGame_Close();
		ResetPopUp_No();
		if (UnityEngine.Random.Range(0, 4) >= 0)
		{
			AdManager.ShowInterstitial();
		}
	}

	public virtual void BackButton()
	{
		// Returning to the first page also saves the profile.
		MovemainUI(0);
		DataManager.SaveProfile();
	}

	public virtual void StartButton()
	{
		MovemainUI(1);
	}

	public virtual void OptionButton()
	{
		MovemainUI(2);
	}

	public virtual void StartGame()
	{
		// Only an unlocked car at the current index starts play; otherwise the lock sprite shows
		// for two seconds with the bad sound.
		if (getinfo.carProfile.slotList[nowPageGarage].carUnlock)
		{
			PlaySoundGood();
			LoadGame_Open();
			DataManager.SaveProfile();
			// The one-second delay lets the loading panel and sound show first; Invoke calls by
			// method name, so renaming OpenSceneGamePlay breaks it.
			Invoke("OpenSceneGamePlay", 1f);
		}
		else
		{
			SpriteCarLock_Open();
			PlaySoundBad();
		}
	}

	public virtual void OpenSceneGamePlay()
	{
		Application.LoadLevel("GamePlay");
	}

	public virtual void MovemainUI(int page)
	{
		// Page 0 tweens from wherever the panel is over 1 second; pages 1 and 2 start from page 0
		// and page 3 from page 1, each over 0.5 seconds, so they assume the panel sits there.
		if (page == 0)
		{
			TweenTransform.Begin(panelMainMenu, 1f, panelMainMenu.transform, pagePosition[0].transform);
		}
		else if (page == 1)
		{
			TweenTransform.Begin(panelMainMenu, 0.5f, pagePosition[0].transform, pagePosition[1].transform);
		}
		else if (page == 2)
		{
			TweenTransform.Begin(panelMainMenu, 0.5f, pagePosition[0].transform, pagePosition[2].transform);
		}
		else if (page == 3)
		{
			TweenTransform.Begin(panelMainMenu, 0.5f, pagePosition[1].transform, pagePosition[3].transform);
		}
	}

	public virtual void LoadBestScore()
	{
		bestScore = getinfo.playerProfile.playerScore;
	}

	public virtual void ResetAll()
	{
		NGUITools.SetActive(uiOption.resetPopUp, true);
		NGUITools.SetActive(uiOption.resetButton, false);
	}

	public virtual void ResetPopUp()
	{
	}

	public virtual void ResetPopUp_Yes()
	{
		// DeleteAll clears every PlayerPrefs key, including the sound settings and the
		// FacebookConnected and HavePlayedOnce keys used by SocialManager, before the profile is
		// reset and reloaded.
		PlayerPrefs.DeleteAll();
		DataManager.ResetProfile();
		DataManager.LoadProfile();
		LoadBestScore();
		SetBestScore();
		NGUITools.SetActive(uiOption.resetPopUp, false);
		NGUITools.SetActive(uiOption.resetButton, true);
	}

	public virtual void ResetPopUp_No()
	{
		NGUITools.SetActive(uiOption.resetPopUp, false);
		NGUITools.SetActive(uiOption.resetButton, true);
	}

	public virtual void SetBestScore()
	{
		UILabel uiLabel = (UILabel)labelBestScore.GetComponent(typeof(UILabel));
		uiLabel.text = bestScore.ToString();
	}

	public virtual void ShowNowCar()
	{
		// nowPageGarage advances past each slot until the first one marked isUseCar; e.g. flags
		// false, true, false leave it at 1.
		foreach (SlotCar slot in getinfo.carProfile.slotList)
		{
			if (slot.isUseCar)
			{
				UISprite uiSprite = (UISprite)uiGarage.uiPageGarage.GetComponent(typeof(UISprite));
				uiSprite.spriteName = getinfo.carProfile.slotList[nowPageGarage].carName;
				NGUITools.SetActive(uiGarage.uiLockGarage.gameObject, false);
				NGUITools.SetActive(uiGarage.btSellCar.gameObject, false);
				ShowStatusCar(getinfo.carConfig.carSlot[nowPageGarage].carSpeed, getinfo.carConfig.carSlot[nowPageGarage].carASpeed, getinfo.carConfig.carSlot[nowPageGarage].carFuel);
				break;
			}
			nowPageGarage++;
		}
	}

	public virtual void NextCarRight()
	{
		// Stops at the last slot; NextCarLeft stops at 0 the same way.
		if (nowPageGarage < getinfo.carProfile.slotList.Count - 1)
		{
			nowPageGarage++;
			UISprite uiSprite = (UISprite)uiGarage.uiPageGarage.GetComponent(typeof(UISprite));
			uiSprite.spriteName = getinfo.carProfile.slotList[nowPageGarage].carName;
			// Landing on a locked car shows its cost and buy button; landing on an unlocked car
			// makes it the car in use at once and clears isUseCar on every other slot.
			if (!getinfo.carProfile.slotList[nowPageGarage].carUnlock)
			{
				NGUITools.SetActive(uiGarage.btSellCar.gameObject, true);
				NGUITools.SetActive(uiGarage.uiLockGarage.gameObject, true);
				UILabel uiLabel = (UILabel)uiGarage.labelCostCar.GetComponent(typeof(UILabel));
				uiLabel.text = getinfo.carProfile.slotList[nowPageGarage].carCost.ToString();
			}
			else
			{
				CheckIsUseCar(false);
				getinfo.carProfile.slotList[nowPageGarage].isUseCar = true;
				NGUITools.SetActive(uiGarage.uiLockGarage.gameObject, false);
				NGUITools.SetActive(uiGarage.btSellCar.gameObject, false);
			}
			ShowStatusCar(getinfo.carConfig.carSlot[nowPageGarage].carSpeed, getinfo.carConfig.carSlot[nowPageGarage].carASpeed, getinfo.carConfig.carSlot[nowPageGarage].carFuel);
		}
	}

	public virtual void NextCarLeft()
	{
		if (nowPageGarage > 0)
		{
			nowPageGarage--;
			UISprite uiSprite = (UISprite)uiGarage.uiPageGarage.GetComponent(typeof(UISprite));
			uiSprite.spriteName = getinfo.carProfile.slotList[nowPageGarage].carName;
			if (!getinfo.carProfile.slotList[nowPageGarage].carUnlock)
			{
				NGUITools.SetActive(uiGarage.btSellCar.gameObject, true);
				NGUITools.SetActive(uiGarage.uiLockGarage.gameObject, true);
				UILabel uiLabel = (UILabel)uiGarage.labelCostCar.GetComponent(typeof(UILabel));
				uiLabel.text = getinfo.carProfile.slotList[nowPageGarage].carCost.ToString();
			}
			else
			{
				CheckIsUseCar(false);
				getinfo.carProfile.slotList[nowPageGarage].isUseCar = true;
				NGUITools.SetActive(uiGarage.uiLockGarage.gameObject, false);
				NGUITools.SetActive(uiGarage.btSellCar.gameObject, false);
			}
			ShowStatusCar(getinfo.carConfig.carSlot[nowPageGarage].carSpeed, getinfo.carConfig.carSlot[nowPageGarage].carASpeed, getinfo.carConfig.carSlot[nowPageGarage].carFuel);
		}
	}

	public virtual void ShowStatusCar(float speed, float a, float fuel)
	{
		UISlider uiSlider = (UISlider)uiGarage.uiSpeed.GetComponent(typeof(UISlider));
		// Each stat is scaled to the slider's 0 to 1 range by a fixed maximum of 13 for speed, 2.5
		// for acceleration and 180 for fuel; e.g. speed 6.5 fills half the bar.
		uiSlider.sliderValue = speed / 13f;
		uiSlider = (UISlider)uiGarage.uiAcceleration.GetComponent(typeof(UISlider));
		uiSlider.sliderValue = a / 2.5f;
		uiSlider = (UISlider)uiGarage.uiFuelTank.GetComponent(typeof(UISlider));
		uiSlider.sliderValue = fuel / 180f;
	}

	public virtual void BuyCar()
	{
		// Gold is deducted only when it covers the cost; the bought car becomes unlocked and in
		// use, and the profile is saved.
		if (getinfo.playerProfile.playerGold >= getinfo.carProfile.slotList[nowPageGarage].carCost)
		{
			setShowPlayerGolds(-getinfo.carProfile.slotList[nowPageGarage].carCost);
			CheckIsUseCar(false);
			getinfo.carProfile.slotList[nowPageGarage].isUseCar = true;
			getinfo.carProfile.slotList[nowPageGarage].carUnlock = true;
			ShowStatusCar(getinfo.carConfig.carSlot[nowPageGarage].carSpeed, getinfo.carConfig.carSlot[nowPageGarage].carASpeed, getinfo.carConfig.carSlot[nowPageGarage].carFuel);
			NGUITools.SetActive(uiGarage.uiLockGarage.gameObject, false);
			NGUITools.SetActive(uiGarage.btSellCar.gameObject, false);
			DataManager.SaveProfile();
		}
		else
		{
			PlaySoundBad();
		}
		// The gold label is refreshed on both paths, since setShowPlayerGolds changes only the
		// stored value.
		getShowPlayerGolds();
	}

	public virtual void CheckIsUseCar(bool check)
	{
		// Sets every slot's flag; callers pass false and then mark one slot, so exactly one car
		// stays in use.
		foreach (SlotCar slot in getinfo.carProfile.slotList)
		{
			slot.isUseCar = check;
		}
	}

	public virtual void getShowPlayerGolds()
	{
		UILabel uiLabel = (UILabel)uiGarage.labelPlayerGold.GetComponent(typeof(UILabel));
		uiLabel.text = getinfo.playerProfile.playerGold.ToString();
	}

	public virtual void setShowPlayerGolds(int setGold)
	{
		// Adds a signed amount, so a negative value deducts; the label is not updated here.
		getinfo.playerProfile.playerGold += setGold;
	}

	public virtual void SoundGameCheck()
	{
		int type = 0;
		UIToggle uiToggle = (UIToggle)gameSound.soundGame.gameObject.GetComponent(typeof(UIToggle));
		// Applies the toggle to NGUI and global listener volume, storing 1 or 0 under SoundGame
		// for SoundofGame to read on the next load.
		if (!uiToggle.isChecked)
		{
			NGUITools.soundVolume = 0f;
			AudioListener.volume = 0f;
			SoundofGame(type, 0f);
		}
		else
		{
			NGUITools.soundVolume = 1f;
			AudioListener.volume = 1f;
			SoundofGame(type, 1f);
		}
	}

	public virtual void SpriteCarLock_Open()
	{
		NGUITools.SetActive(uiGarage.spriteCarLock.gameObject, true);
		// Hides itself after two seconds through Invoke by method name.
		Invoke("SpriteCarLock_Close", 2f);
	}

	public virtual void SpriteCarLock_Close()
	{
		NGUITools.SetActive(uiGarage.spriteCarLock.gameObject, false);
	}

	public virtual void PlaySoundBad()
	{
		source.PlayOneShot(soundBad, 1f);
	}

	public virtual void PlaySoundGood()
	{
		source.PlayOneShot(soundGood, 1f);
	}

	public virtual void LoadGame_Open()
	{
		NGUITools.SetActive(uiGarage.uiLoadGameGarage, true);
		SetDialog();
	}

	public virtual void LoadGame_Close()
	{
		NGUITools.SetActive(uiGarage.uiLoadGameGarage, false);
	}

	public virtual void SetDialog()
	{
		// Integer Random.Range excludes its maximum, so the index runs from 0 to Count - 1; the
		// list needs at least one tip.
		uiLoad.dialog.text = "Tips : " + getinfo.dialogConfig.dialogSlot[UnityEngine.Random.Range(0, getinfo.dialogConfig.dialogSlot.Count)].text;
	}
}
/// <summary>
/// Inspector references for the garage page: the car sprite, cost and gold labels, stat sliders,
/// loading panel, lock overlays and buy button.
/// </summary>
[Serializable]
public class UIGarage
{
	public GameObject uiPageGarage, labelCostCar, labelPlayerGold, uiSpeed, uiAcceleration, uiFuelTank, uiLoadGameGarage;

	public UISprite uiLockGarage, btSellCar, spriteCarLock;
}
[Serializable]
public class GameSound
{
	public UIToggle soundGame;
}
[Serializable]
public class UIOption
{
	public GameObject resetPopUp, resetButton;
}
[Serializable]
public class UILoad
{
	public UILabel dialog;
}
[Serializable]
public class UIStart
{
	public GameObject option, high;
}
