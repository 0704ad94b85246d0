/*
 * Sets its SpriteRenderer to the CarSprite entry with the given name; with no match the sprite is
 * unchanged, and with duplicate names the last match wins.
 */
using UnityEngine;

[System.Serializable]
public class SpriteCar : MonoBehaviour {

	public Sprite[]CarSprite;

	public void SpriteSetting(string name) {
		for(int i=0, len=CarSprite.Length; i<len; i++) {
			if(CarSprite[i].name == name) 
				((SpriteRenderer)this.GetComponent(typeof(SpriteRenderer))).sprite = CarSprite[i];
		}
	}
}
