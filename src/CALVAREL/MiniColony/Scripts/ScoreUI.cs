/*
 * Serializable bundle of the high-score banner and NGUI labels that PlayerScore updates.
 */
using System;
using UnityEngine;

[Serializable]
public class ScoreUI
{
    public GameObject higthScore;
    public UILabel gamePlayScoreLabel;
    public UILabel gamePlayGoldLabel;
    public UILabel gamePlayGoldPlusLabel;
    public UILabel resultGoldLabel;
    public UILabel resultComboLabel;
}
