using UnityEngine;

[System.Serializable]
public class PlayerTrigger : MonoBehaviour {
	
	public void Main () {
	}
}
