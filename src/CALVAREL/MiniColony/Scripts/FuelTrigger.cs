/*
 * Places a fuel pickup in one of three lanes when it starts and gives fuel to the player on
 * contact. StartPosition sets x from the position enum, detaches the object and sets z to 0. A
 * Player entering the trigger is sent TakeFuel, and the pickup destroys itself.
 */
using System;
using UnityEngine;

[Serializable]
public class FuelTrigger : MonoBehaviour
{
    private float[] posX;
    public movePos position;

    public FuelTrigger()
    {
        // Lane x values for L, M and R, in that order.
        this.posX = new float[] { -1.5f, 0f, 1.5f };
    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            other.SendMessage("TakeFuel");
            UnityEngine.Object.Destroy(base.gameObject);
        }
    }

    public void Start()
    {
        this.StartPosition();
    }

    public void StartPosition()
    {
        Vector3 position;
        // An enum value other than L, M or R leaves x unchanged.
        if (this.position == movePos.L)
        {
            position = base.transform.position;
            position.x = this.posX[0];
            base.transform.position = position;
        }
        else if (this.position == movePos.M)
        {
            position = base.transform.position;
            position.x = this.posX[1];
            base.transform.position = position;
        }
        else if (this.position == movePos.R)
        {
            position = base.transform.position;
            position.x = this.posX[2];
            base.transform.position = position;
        }
        base.transform.parent = null;
        position = base.transform.position;
        position.z = 0;
        base.transform.position = position;
    }

    public void Update()
    {
    }
}
