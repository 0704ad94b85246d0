/*
 * Destroys any object tagged Enemy that enters the trigger, unless its EnemyCar carType is "cop";
 * it returns false in every case.
 */
using System;
using UnityEngine;

[Serializable]
public class DestroyCar : MonoBehaviour
{
    public bool OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Enemy"))
        {
            if (((EnemyCar) other.GetComponent(typeof(EnemyCar))).carType == "cop")
            {
                return false;
            }
            UnityEngine.Object.Destroy(other.gameObject);
        }
        return false;
    }

    public void Start()
    {
    }

    public void Update()
    {
    }
}
