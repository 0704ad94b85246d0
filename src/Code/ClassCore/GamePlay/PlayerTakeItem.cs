/*
 * Plays the coin sound and sends PlayerTakeNOS to this GameObject's components, such as
 * PlayerMove.
 */
using UnityEngine;

[System.Serializable]
public class PlayerTakeItem : MonoBehaviour {

	public SoundEffect soundEffect;
	
	private GameObject player;
	
	public void TakeNOS () {
		soundEffect.PlayCoin();
		
		gameObject.SendMessage("PlayerTakeNOS");
	}
}
