/*
 * Detaches its object at start, then each physics step moves it down at twice the shared stage
 * speed.
 */
using System;
using UnityEngine;

[Serializable]
public class Cone : MonoBehaviour
{
    public bool hitObj;

    public void FixedUpdate()
    {
        this.stageMove();
    }

    public void Start()
    {
        base.transform.parent = null;
    }

    public void stageMove()
    {
        base.transform.Translate((Vector3.down * MainStage.speedStage) * 2f * Time.deltaTime);
    }
}
