using System;
using UnityEngine;

[Serializable]
public class FuelTrigger : MonoBehaviour
{
    private float[] posX;
    public movePos position;

    public FuelTrigger()
    {
        float[] singleArray1 = new float[] { -1.5f, 0f, 1.5f };
        this.posX = singleArray1;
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
        Vector3 vector1;
        Vector3 vector2;
        Vector3 vector3;
        if (this.position == movePos.L)
        {
            float x = this.posX[0];
            vector1 = base.transform.position;
            vector1.x = x;
            base.transform.position = vector1;
        }
        else if (this.position == movePos.M)
        {
            float num = this.posX[1];
            vector2 = base.transform.position;
            vector2.x = num;
            base.transform.position = vector2;
        }
        else if (this.position == movePos.R)
        {
            float num = this.posX[2];
            vector3 = base.transform.position;
            vector3.x = num;
            base.transform.position = vector3;
        }
        base.transform.parent = null;
        int num4 = 0;
        Vector3 vector4 = base.transform.position;
        vector4.z = num4;
        base.transform.position = vector4;
    }

    public void Update()
    {
    }
}
