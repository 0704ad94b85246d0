using System;
using UnityEngine;

[Serializable]
public class ControllerGamePlay : MonoBehaviour
{
    [NonSerialized]
    public static bool gmaePause;

    public void ShowScoreGold()
    {
    }

    public void Start()
    {
    }

    public void Update()
    {
    }
}
