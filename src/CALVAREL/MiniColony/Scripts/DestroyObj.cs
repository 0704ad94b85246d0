/*
 * Reacts to physics collisions on its object with effects and score. Awake loads an explosion
 * effect, a score panel and a hit effect from Resources, and finds the player and the
 * UIControlGame component on ControllerGamePlay. OnCollisionEnter ignores contacts tagged Stage.
 * For qualifying enemy cars it shows an explosion, adds gold and sends scoring and destroy
 * messages; for objects tagged Cone or Stop it shows a hit effect.
 */
using System;
using UnityEngine;

[Serializable]
public class DestroyObj : MonoBehaviour
{
    private GameObject effectCurrentEnemy;
    private GameObject effectCurrentCone;
    private GameObject scoreDestroy;
    private Vector3 nowPosition;
    private GameObject player;
    private UIControlGame uiControl;

    public void Awake()
    {
        this.effectCurrentEnemy = (GameObject) Resources.Load("Effect/CFXM_SmokeExplosion_Car");
        this.scoreDestroy = (GameObject) Resources.Load("UI/Panel(Score)");
        this.effectCurrentCone = (GameObject) Resources.Load("Effect/CFXM_Hit_A Red_Car");
        this.player = GameObject.FindGameObjectWithTag("Player");
        this.uiControl = (UIControlGame) GameObject.Find("ControllerGamePlay").GetComponent(typeof(UIControlGame));
    }

    public void OnCollisionEnter(Collision other)
    {
        // Effects appear at the other object's x and y, with z fixed at 2.
        this.nowPosition = new Vector3(other.transform.position.x, other.transform.position.y, 2f);
        if (!other.gameObject.tag.Equals("Stage"))
        {
            if (other.gameObject.tag.Equals("Enemy"))
            {
                // Only enemies that are not trucks and have collisionEnter set give score; the UI
                // receives their carScore cast to int.
                if (((EnemyCar) other.gameObject.GetComponent(typeof(EnemyCar))).carType != "truck" && ((EnemyCar) other.gameObject.GetComponent(typeof(EnemyCar))).collisionEnter)
                {
                    GameObject effect = CFX_SpawnSystem.GetNextObject(this.effectCurrentEnemy, true);
                    effect.transform.position = this.nowPosition;
                    this.uiControl.UIControlScoreGold((int) ((EnemyCar) other.gameObject.GetComponent(typeof(EnemyCar))).carScore);
                    other.gameObject.SendMessage("getPlayerScore");
                    other.gameObject.SendMessage("DestroyCar");
                }
            }
            else if (other.gameObject.tag.Equals("Cone") || other.gameObject.tag.Equals("Stop"))
            {
                GameObject effect = CFX_SpawnSystem.GetNextObject(this.effectCurrentCone, true);
                effect.transform.position = this.nowPosition;
            }
        }
    }
}
