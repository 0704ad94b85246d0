/*
 * Swaps the sprite shown by the SpriteRenderer on the assigned sprite object.
 */
using UnityEngine;

[System.Serializable]
public class PlaneStage : MonoBehaviour {
	public GameObject sprite;
	
	public virtual void Start () {}
	public virtual void SpriteSetting (Sprite spritef){
		
		(sprite.GetComponent("SpriteRenderer") as SpriteRenderer).sprite = spritef;
	}	
}
