using UnityEngine;

[System.Serializable]
public class PlayerUIController : MonoBehaviour {

	public SpriteUI spriteUI;
	
	// Use this for initialization
	public void Start () {
	}
	
	// Update is called once per frame
	public void Update () {
	
	}
	
	/// <summary>
	/// Expects 0..1; PlayerMove passes playFuel / maxFuel.
	/// </summary>
	public void FuelAmount(float amount) {
		spriteUI.fuleSprite.fillAmount = amount;
	}
	
	public void NOSAmount(float amount) {
		spriteUI.nosSprite.fillAmount = amount;
	}
	
}

[System.Serializable]
public class SpriteUI{
	public UISprite fuleSprite;
	public UISprite nosSprite;
}
