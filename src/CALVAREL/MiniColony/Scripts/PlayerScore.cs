/*
 * Tracks the run's score, gold and combo, and writes them to the ScoreUI labels and the saved
 * profile. The displayed score is yDirection plus scorePlayer: YDirection supplies the first part,
 * and coins and gold amounts raise the second. SaveScore compares that total with the stored best,
 * then updates PlayerPrefs and the profile, reports a new best through ShareManager, saves, and
 * fills the result labels.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerScore : MonoBehaviour
{
    public SoundEffect soundEffect;
    public GameObject cameraS;
    public ScoreUI uiScore;
    public UIControlGame uiControlGame;
    private InfoManager info;
    private int defaultHighScore;
    private float yDirection;
    private int scorePlayer;
    private int goldPlayer;
    private int comboPlayer;

    public PlayerScore()
    {
        this.defaultHighScore = 100;
    }

    public void Awake()
    {
        this.info = (InfoManager) GameObject.Find("InfoManager").GetComponent(typeof(InfoManager));
    }

    public void ComboCount()
    {
        this.comboPlayer++;
    }

    public int GetHighScore()
    {
        // A stored score of 0 counts as no score, so 100 is returned instead.
        int playerScore = this.info.playerProfile.playerScore;
        if (playerScore != 0)
        {
            return playerScore;
        }
        return this.defaultHighScore;
    }

    public void GamePlayGold(int gold)
    {
        // Gold also counts toward score, so each unit of gold adds one point.
        this.goldPlayer += gold;
        this.scorePlayer += gold;
        this.uiScore.gamePlayGoldLabel.text = this.goldPlayer.ToString("00");
    }

    public void GamePlayScore(int score)
    {
        this.scorePlayer += score;
        // The "00" format pads to at least two digits and rounds, so yDirection 12.6 plus a score
        // of 3 shows "16".
        this.uiScore.gamePlayScoreLabel.text = (this.yDirection + this.scorePlayer).ToString("00");
    }

    public void SaveScore(float yDirection)
    {
        int playerScore = this.info.playerProfile.playerScore;
        // Example: yDirection 40.4 plus a score of 10 gives 50.4; against a stored best of 50,
        // this saves 50 as BestScore.
        if ((yDirection + this.scorePlayer) > playerScore)
        {
            PlayerPrefs.SetInt("BestScore", Convert.ToInt32(yDirection + this.scorePlayer));
            ShareManager.ReportScore(Convert.ToInt32(yDirection + this.scorePlayer));
            this.info.playerProfile.playerScore = (int) (yDirection + this.scorePlayer);
        }
        PlayerPrefs.SetInt("LastScore", Convert.ToInt32(yDirection + this.scorePlayer));
        this.info.playerProfile.playerLastScore = (int) (yDirection + this.scorePlayer);
        // The whole of scorePlayer, without the yDirection part, is added to the profile's gold.
        this.info.playerProfile.playerGold += this.scorePlayer;
        DataManager.SaveProfile();
        this.uiScore.resultGoldLabel.text = this.scorePlayer.ToString("00");
        this.uiScore.resultComboLabel.text = this.comboPlayer.ToString("00");
    }

    public void NewHighScore_Close()
    {
        NGUITools.SetActive(this.uiScore.higthScore, false);
    }

    public void NewHighScore_Open()
    {
        NGUITools.SetActive(this.uiScore.higthScore, true);
        this.cameraS.SendMessage("OpenHighScore");
        this.soundEffect.PlayHighScore();
        // Hides the banner again after two seconds.
        this.Invoke("NewHighScore_Close", 2f);
    }

    public void Start()
    {
        NGUITools.SetActive(this.uiScore.higthScore, false);
    }

    public void TakeCoin()
    {
        // Parameterless form, reached by CoinTrigger's message; the overload below takes an amount
        // but plays no sound and does not notify the UI.
        int num = 1;
        this.goldPlayer += num;
        this.scorePlayer += num;
        this.uiScore.gamePlayGoldLabel.text = this.goldPlayer.ToString("00");
        this.soundEffect.PlayCoin();
        this.uiControlGame.UIControlScoreGold(num);
    }

    public void TakeCoin(int coin)
    {
        this.goldPlayer += coin;
        this.scorePlayer += coin;
        this.uiScore.gamePlayGoldLabel.text = this.goldPlayer.ToString("00");
    }

    public void TextInGold_Close()
    {
        this.uiScore.gamePlayGoldPlusLabel.text = string.Empty;
    }

    public void Update()
    {
    }

    public void YDirection(float y)
    {
        this.yDirection = y;
        // Refreshes the label right away, so the new distance and the collected score appear as
        // one number.
        this.uiScore.gamePlayScoreLabel.text = (this.yDirection + this.scorePlayer).ToString("00");
    }
}
