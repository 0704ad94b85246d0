/*
 * Holds a static pause flag; the three methods shown here all have empty bodies.
 */
using System;
using UnityEngine;

[Serializable]
public class ControllerGamePlay : MonoBehaviour
{
    [NonSerialized]
    public static bool gamePause;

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
