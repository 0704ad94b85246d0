/*
 * Destroys whatever enters its trigger. For a Stage it first frees a slot with SetStageTag and
 * then asks stageGen for a replacement, which the cap would otherwise refuse.
 */
using System;
using UnityEngine;

[Serializable]
public class DestroyStage : MonoBehaviour
{
    public CreateStage stageGen;

    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Stage"))
        {
            this.stageGen.SetStageTag();
            this.stageGen.GenerateNewStage();
            UnityEngine.Object.Destroy(other.gameObject);
        }
        else
        {
            UnityEngine.Object.Destroy(other.gameObject);
        }
    }

    public void Start()
    {
    }

    public void Update()
    {
    }
}
