/*
 * An empty component with no fields or behaviour.
 */
using UnityEngine;

[System.Serializable]
public class PlayerTrigger : MonoBehaviour {
}
