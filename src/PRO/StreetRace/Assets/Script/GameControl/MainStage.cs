/*
 * Keeps static road and car speeds shared across scripts; the setters add a delta, then either
 * derive the boosted value or clamp back to the default.
 */
using UnityEngine;

public abstract class MainStage : MonoBehaviour {

	static float lastDefaultSpeedStage = 0;
	public static float defaultSpeedStage = 2;
		

	public static float speedStageUp = defaultSpeedStage*2;
	public static float speedStage = defaultSpeedStage;
	
	public static float defaultSpeedCar = 1;
	public static float speedCarUp = defaultSpeedCar/2;
	public static float speedCar = defaultSpeedCar;
	public static int dddd = 1;
	
	static public void Start () {
		
	}
	
	static public void Update () {
		
	}
	/// <summary>
	/// Example: from 1, adding 0.5 gives 1.5 and speedCarUp 0.75; adding -1 falls to 0 and is
	/// clamped back to 1.
	/// </summary>
	static public void SetSpeedCar(float num){
		speedCar+= num;
		if(speedCar > defaultSpeedCar){
			speedCarUp = speedCar/2;
		}else{
			speedCar = defaultSpeedCar;
		}
	}
	static public float GetSpeedCar(){
		return speedCar;
	}
	static public void SpeedStage(float num){
		// Applies only when the value changes.
		if(lastDefaultSpeedStage !=num){
			lastDefaultSpeedStage = num;
			defaultSpeedStage = num;
			speedStageUp = defaultSpeedStage*2;
			speedStage = defaultSpeedStage;
		}
	}
	static public void SetSpeedStage(float num){
		speedStage+= num;
		// From default 2, adding 1 gives 3 and speedStageUp 6.
		if(speedStage > defaultSpeedStage){
			speedStageUp = speedStage*2;
		}else{
			speedStage = defaultSpeedStage;
			speedCar = defaultSpeedStage-1;
		}
	}
	static public float GetSpeedStage() {
		return speedStage;
	}
}
