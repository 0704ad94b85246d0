/*
 * Sends TakeCoin to any object tagged Player that enters the trigger, then destroys the coin's own
 * object.
 */
using System;
using UnityEngine;

[Serializable]
public class CoinTrigger : MonoBehaviour
{
    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag.Equals("Player"))
        {
            other.gameObject.SendMessage("TakeCoin");
            UnityEngine.Object.Destroy(base.gameObject);
        }
    }
}
