/*
 * Reads the chosen car from the InfoManager object on Start and hands that car's configured stats
 * to PlayerMove.SettingsCar. The first slot marked in use names the car, the first config with
 * that name supplies the values, and if no config matches PlayerMove keeps its defaults.
 */
using UnityEngine;

[System.Serializable]
public class PlayerSetting : MonoBehaviour {
	
	private InfoManager getinfo;
	private string  playerCarName;
	
	public PlayerMove  playerSetting;
	
	public void Awake () {
	}
	
	public void Start () {
		getinfo = (InfoManager)GameObject.Find("InfoManager").GetComponent(typeof(InfoManager));
			
		SettingCar();
	}
	
	public void SettingCar () {
		foreach (SlotCar slotCar in getinfo.carProfile.slotList) 
			if(slotCar.isUseCar == true) {
				playerCarName = slotCar.carName;
				break;
			}
			
			foreach(CarSlotConfig slotConfig in getinfo.carConfig.carSlot) {
				if(slotConfig.carName == playerCarName) {
					playerSetting.SettingsCar(	slotConfig.carName, 
												slotConfig.carSpeed, 
												slotConfig.carASpeed, 
												slotConfig.carWeight, 
												slotConfig.carADrag, 
												slotConfig.carNDrag, 
												slotConfig.carFuel);
					break;
				}
				
			}
			
	} 
}
