/*
 * Drives the player car up a three-lane road. Each frame Update reads touch or keyboard input into
 * a target lane, drains fuel, advances the NOS recharge and reports the car's height as the
 * distance travelled. FixedUpdate slides the car toward that lane and sets its forward speed. Two
 * boosts, NOS and the speed pickup, cancel each other, raise the y velocity and change how enemy
 * contacts end. A crash with a truck, cop or Stop object, or an empty tank, leads to GameOver,
 * which freezes control, saves the distance as score and shows the result.
 */
using UnityEngine;

[System.Serializable]
public class PlayerMove : MonoBehaviour {
	private string spriteName;
	public GameObject spritePlayer;
		//setting = player sprite
	public SpriteCar spriteSetting;
	
	private float setSpeed;
	private float isSetSpeed = 3;
	
	/// <summary>
	/// Lane targets; Start fills the first three entries, so the array needs at least three slots,
	/// and steering only uses each entry's x.
	/// </summary>
	public Vector3[] linePosition;
	public Transform playerFollow;
	private float sideMoveSpeed = 13;
	/// <summary>
	/// Lane index the car steers toward; CalculationPosition keeps it in 0..2, and 1 is the middle
	/// lane.
	/// </summary>
	private int targetline = 1;
	
	private float currentSpeed;
	private float defaultSpeed=5;
	/// <summary>
	/// Boost speed, 1.5 times defaultSpeed; SettingsCar derives it again whenever defaultSpeed
	/// changes.
	/// </summary>
	private float defaultSpeedUp = 5*1.5f;
	private bool canControl=true;
	/// <summary>
	/// Static, so the stopped state is shared by every instance; GameOver sets it and nothing in
	/// this class clears it.
	/// </summary>
	[System.NonSerialized]
	[HideInInspector]
	public static bool gameStop;

	private float aSpeed=1;
	private float weight;
	private float aDrag;
	private float nDrag;

	public Animator animMoveCar;
	private float inputX;
	
	private bool canMove=true;
	private bool moveDone=true;
	private float delayButton =0.2f;
	private float timerButton;
	
	public float playFuel;
	public float maxFuel;
	private float distance;
	/// <summary>
	/// Fuel drains by deltaTime/0.833 each frame, about 1.2 units a second, so a tank of 100 lasts
	/// roughly 83 seconds.
	/// </summary>
	private float weightFuel = 0.833f;
	
	private float delayNOS =30;
	private float timeNOS;
	private bool isNOS = true;
	private bool doNOS;
	
	private float delaySpeed =30;
	private float timeSpeed;
	private bool isSpeed = true;
	private bool doSpeed;
	
	public GameObject createStage;
	public Transform followPosition;
	
	[System.NonSerialized]
	public static bool speedUp;
	
	public MainStage MainStage;
	
	public GameObject cameraShake;
	private float cameraMoveSpeed = 1f;
	private bool isMoveCameraTop;
	private bool isMoveCameraDown;
	
	private GameObject mainCamera;
	
	private Rigidbody someRigidBody;
	private Vector3 moveDirection;
	[HideInInspector]
	public float yDirection;
	
	public PlayerScore playerScore;
	public PlayerUIController playerUI;
	public SoundEffect soundEffect;
	public UIControlGame getUIControlGame;
	
	private int highScore;
	private bool canOpenHighScore=true;
	
	/// <summary>
	/// Seconds that NOS and the speed pickup stay on before their Invoke-ed switch-off runs.
	/// </summary>
	private float NOSTime=5;
	private float SpeedTime=5;
	
	public Transform effectPosition;
	public GameObject NOSEffect;
	public GameObject SpeedEffect;
	private GameObject effectDie;
	
	private GameObject scoreDestroy;
	private GameObject effectCurrentEnemy;
	private Vector3 nowPosition;
	private bool doLostFuel = true;
	public GameObject nosEffect;
	
	public GameObject fuelSprite;
	
	public float horizontalSpeed = 0.5f;
	public float verticalSpeed = 1.0f;
	
	private float  h;
	private float  v;
	
	private Vector3 lastPos = Vector3.zero;
	
	private bool activeBT;
	
	private int countCop;
	
	/// <summary>
	/// Awake runs before any Start, so the Rigidbody is cached in time for SettingsCar; the fuel of
	/// 100 is only a default until SettingsCar replaces it.
	/// </summary>
	public void Awake () {
		playFuel = 100;
		
		someRigidBody = (Rigidbody)gameObject.GetComponent(typeof(Rigidbody));
		
		effectDie = (GameObject)Resources.Load("Effect/CFXM_SmokeExplosion_Car");
	}
	
	/// <summary>
	/// maxFuel is set together with playFuel so the fuel bar starts full, and the boost speed is
	/// derived again, e.g. speed 6 gives 9.
	/// </summary>
	public void SettingsCar(string name, float speed, float aspeed, float w, float adrag, float ndrag, float fuel) {
		spriteSetting.SpriteSetting(name);
		defaultSpeed = speed;
		aSpeed = aspeed;
		someRigidBody.angularDrag = adrag;
		someRigidBody.drag = ndrag;
		playFuel = fuel;
		maxFuel = fuel;
		defaultSpeedUp = defaultSpeed*1.5f;
	}
	
	public void Start () {
		rigidbody.velocity = new Vector3(0,10,0);
		canMove = true;
		moveDone = true;
		
		mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
		
		LineOfRoad();
		
		highScore = playerScore.GetHighScore();
		
		nosEffect.SetActiveRecursively(false);
	}
	
	public void LineOfRoad () {
		linePosition[0] = new Vector3(-1.5f, 0, 0);
		linePosition[1] = new Vector3(0, -2 , 0);
		linePosition[2] = new Vector3(1.5f, 0, 0);
	}
	
	/// <summary>
	/// Input and fuel stop while paused or after GameOver, but the NOS recharge and distance
	/// reporting keep running.
	/// </summary>
	public void Update () {
		
		if(!ControllerGamePlay.gamePause && canMove) {
			PlayerInput();
			
			Fuel();
		}
		
		SkillNOS();
		
		DistanceCar();
	}
	
	public void LateUpdate() {
	}
	
	public void FixedUpdate () {
		MoveMotor();
		
		// Lane steering runs every physics step; while paused or after GameOver the body is put to
		// sleep instead of driven.
		if(!ControllerGamePlay.gamePause && canMove) DoMove();
		else rigidbody.Sleep();
	}
	
	public void MoveMotor () {
		DoMoveSide();
	}
	
	public void PlayerInput() {
		//move side
		if (Input.touchCount > 0){
			Touch touch = Input.GetTouch(0);
			if(touch.phase == TouchPhase.Began){
				// With a screen 1000 wide, a touch at x 300 steers left, x 700 steers right, and x
				// 900 or exactly 500 does nothing.
				if(touch.position.x < Screen.width/2) CalculationPosition(-1);
				else if(touch.position.x > Screen.width/2){
					if(touch.position.x < Screen.width - Screen.width/5) CalculationPosition(1);
				}
			}
		}
		
		// The timer grows on each frame without a lane change, so a held key changes lane about
		// every 0.2 seconds.
		h = Input.GetAxisRaw("Horizontal");
		if(h != 0 && delayButton < timerButton){
			timerButton = 0;
			CalculationPosition((int)h);
		}
		else timerButton +=Time.deltaTime;
	}
	
	public void SetAnimCenter () {
		animMoveCar.SetBool("Left", false);
		animMoveCar.SetBool("Right", false);
	}
	
	public void InputLeft () {
		CalculationPosition(-1);
	}
	
	public void InputRight () {
		CalculationPosition(1);
	}
	
	/// <summary>
	/// Steps past either edge and any input after GameOver are ignored; the animator's Left or
	/// Right flag is set only when the lane really changes.
	/// </summary>
	public void CalculationPosition (int direction) {
		if(canControl && direction != 0) {
			if(direction < 0) {
				if(targetline > 0) {
					animMoveCar.SetBool("Left", true);
					targetline--;
				}
			}else if(direction > 0) {
				if(targetline < 2) {
					animMoveCar.SetBool("Right", true);
					targetline++;
				}
			}
		}
	}
	
	/// <summary>
	/// NOS sets a fixed speed of defaultSpeedUp and the pickup 1.5 times that, so speed 5 gives 7.5
	/// or 11.25, with a boost effect spawned every physics step. Without a boost, velocity is
	/// nudged up by aSpeed per second until the speed sampled in DistanceCar reaches defaultSpeed.
	/// </summary>
	public void DoMove () {
		if(doNOS == true) {
			rigidbody.velocity = new Vector3(0, defaultSpeedUp, 0);
			
			GameObject effectClone = CFX_SpawnSystem.GetNextObject(NOSEffect, true);
			effectClone.transform.position = effectPosition.position;
		}
		else if(doSpeed == true) {
			rigidbody.velocity = new Vector3(0, defaultSpeedUp*1.5f, 0);
			
			GameObject effectClone = CFX_SpawnSystem.GetNextObject(SpeedEffect, true);
			effectClone.transform.position = effectPosition.position;
		}
		else if(currentSpeed < defaultSpeed){
			rigidbody.AddForce (Vector3.up * aSpeed * Time.deltaTime, ForceMode.VelocityChange);
		}
	}
	
	public void DoMoveSide() {
		// Only x moves, at 13 units a second, so one 1.5-unit lane change takes about 0.12
		// seconds.
		transform.position = Vector3.MoveTowards(	transform.position, new Vector3(linePosition[targetline].x, gameObject.transform.position.y, gameObject.transform.position.z), Time.deltaTime * sideMoveSpeed);
	}
	
	/// <summary>
	/// On an empty tank GameOver sets canMove false, which stops Update calling this again.
	/// </summary>
	public void Fuel() {
		if(playFuel <= 0) GameOver();
		else if(playFuel > 0){
			playFuel = playFuel - (Time.deltaTime/weightFuel);
			
			playerUI.FuelAmount(playFuel/maxFuel);
		}
	}
	
	public void LostFuel(float f) {
		playFuel = playFuel - f;
	}
	
	/// <summary>
	/// Uses the y of the transformed position as the distance and pushes it to this GameObject's
	/// YDirection handlers and to the stage builder.
	/// </summary>
	public void DistanceCar() {
		moveDirection = transform.TransformDirection (gameObject.transform.position);
		yDirection = moveDirection.y;
		currentSpeed = someRigidBody.velocity.y;
		
		gameObject.SendMessage("YDirection", yDirection);
		
		createStage.SendMessage("SetDirection", yDirection);
		
		// NewHighScore_Open fires only the first time the distance passes the stored high score.
		if(yDirection > highScore) {
			if(canOpenHighScore) {
				playerScore.NewHighScore_Open();
				canOpenHighScore = false;
			}else return;
		}
	}
	
	public float GetDistanceCar() {
		return moveDirection.y;
	}
	
	public void SpeedUp () {
	}
	
	public void MoveCamera() {
	}
	
	public void CarBump(GameObject victim, int dmg, float pushHeight, float pushForce) {
	}
	
	public void CarBumpObj(GameObject victim, int dmg, float pushHeight, float pushForce) {
	}
	
	/// <summary>
	/// While NOS is spent, counts up to delayNOS and fills the bar, e.g. 15 of 30 seconds shows
	/// 0.5; at the end NOS is ready again.
	/// </summary>
	public void SkillNOS() {
		if(!isNOS) {
			if(delayNOS <= timeNOS){
				timeNOS = 0;
				isNOS = true;
				playerUI.NOSAmount(1f);
			}
			else 
			{
				timeNOS += Time.deltaTime;
				playerUI.NOSAmount(timeNOS/delayNOS);
			}
		}
	}
	
	public void SkillNOSActiveNGUI () {
		activeBT = true;
	}
	
	/// <summary>
	/// Starting NOS ends any speed boost first so only one boost runs; isNOS stays false until
	/// SkillNOS finishes the recharge.
	/// </summary>
	public void SkillNOSActive() {
		if(isNOS) {
			isNOS = false;
			doNOS = true;
			
			CancelInvoke("SkillSpeedUnActive");
			SkillSpeedUnActive();
			
			soundEffect.PlayCarNOS();
			
			playerUI.NOSAmount(0f);
			
			nosEffect.SetActiveRecursively(true);
			
			Invoke("SkillNOSUnActive", NOSTime);
		}
	}
	
	public void SkillNOSUnActive() {
		doNOS = false;
		
		nosEffect.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// The pickup boost has no recharge: SkillSpeedUnActive makes it available again as soon as it
	/// ends.
	/// </summary>
	public void SkillSpeedActive() {
		if(isSpeed) {
			isSpeed = false;
			doSpeed = true;
			
			CancelInvoke("SkillNOSUnActive");
			SkillNOSUnActive();
			
			soundEffect.PlayCarNOS();
			
			nosEffect.SetActiveRecursively(true);
			
			Invoke("SkillSpeedUnActive", SpeedTime);
		}
	}
	
	public void SkillSpeedUnActive() {
		doSpeed = false;
		isSpeed = true;
		
		nosEffect.SetActiveRecursively(false);
	}
	
	public void TakeFuel() {
		soundEffect.PlayPickFuel();
		playFuel = maxFuel;
	}
	
	/// <summary>
	/// Slows the car to 1 upward and stops it two seconds later, saves the distance as score and
	/// shows the result; canMove false also halts input, fuel and physics drive.
	/// </summary>
	public void GameOver() {
		gameStop = true;
		canControl = false;
		canMove = false;
		
		rigidbody.velocity = new Vector3(0,1,0);
		
		Invoke("StopCar",2);
		
		SaveGame();
		
		//gameover
		getUIControlGame.GameResult();
		
		soundEffect.PlayGameOver();
		soundEffect.StopBGM();
	}
	
	public void GameOver_Cop() {
		gameStop = true;
		canControl = false;
		canMove = false;
		
		rigidbody.velocity = new Vector3(0,1,0);
		
		Invoke("StopCar",2);
		
		SaveGame();
		
		//gameover
		getUIControlGame.GameResult();
		
		soundEffect.PlayGameOver();
		soundEffect.StopBGM();
	}
	
	public void StopCar () {
		rigidbody.velocity = new Vector3(0,0,0);
	}
	
	public void SaveGame () {
		playerScore.SaveScore(yDirection);
	}
	
	public void SaveGold () {
	}
	
	public void DoLostFuel () {
		doLostFuel = true;
	}
	
	/// <summary>
	/// Without a boost, a truck or cop ends the game, a truck also blackening the sprite, while
	/// other enemies only play a hit sound. Stop objects end the game in any boost state, cones
	/// call a cop, and all of this is skipped after GameOver.
	/// </summary>
	public void OnCollisionEnter (Collision other) {
		if(canMove) {
			if(other.gameObject.tag == "Enemy" && !doNOS && !doSpeed) {
				soundEffect.PlayHit(gameObject.transform);
				if (((EnemyCar)other.gameObject.GetComponent(typeof(EnemyCar))).carType == "truck" && canMove == true) {
					GameObject  effectClone = CFX_SpawnSystem.GetNextObject (effectDie, true);
					effectClone.transform.position = gameObject.transform.position;
					
					spriteSetting.renderer.material.color=Color.black;
					
					GameOver();
				}
				else if (((EnemyCar)other.gameObject.GetComponent(typeof(EnemyCar))).carType == "cop") {
					GameObject  effectClone =  CFX_SpawnSystem.GetNextObject (effectDie, true);
					effectClone.transform.position = gameObject.transform.position;
					
					GameOver();
				}
				else if(doNOS == true) {
					other.gameObject.rigidbody.AddForce(Vector3.up * aSpeed*20, ForceMode.Impulse);
				}
			}
			else if(other.gameObject.tag == "Stop") {
				GameObject  effectClone =  CFX_SpawnSystem.GetNextObject (effectDie, true);
				effectClone.transform.position = gameObject.transform.position;
				
				spriteSetting.renderer.material.color=Color.black;
				
				GameOver();
			}
			else if(other.collider.tag == "Cone") {
				CallCop();
			}
			if(other.gameObject.tag == "Enemy" && doNOS) {
				soundEffect.PlayHit(gameObject.transform);
			}
		}
		
	}

	/// <summary>
	/// Under the speed boost an enemy entering the trigger explodes, its carScore goes to the gold
	/// display and it is destroyed.
	/// </summary>
	public void OnTriggerEnter(Collider other) {
		if(other.gameObject.tag == "Enemy" && doSpeed == true) {
			soundEffect.PlayHit(gameObject.transform);
				
			GameObject  effectClone =  CFX_SpawnSystem.GetNextObject(effectDie, true);
			effectClone.transform.position = other.gameObject.transform.position;
			
			getUIControlGame.UIControlScoreGold((int)((EnemyCar)other.gameObject.GetComponent(typeof(EnemyCar))).carScore);
			Destroy (other.gameObject);
		}
	}
	
	public void ShowScore() {
		print ("fff");
	}
	
	/// <summary>
	/// countCop is reset right after reaching 1, so each cone hit asks the stage builder for a cop.
	/// </summary>
	public void CallCop() {
		countCop++;
		if(countCop>=1) {
			createStage.SendMessage("GenerateCop");
			countCop = 0;
		}
	}
	
	/// <summary>
	/// The full timer makes the next SkillNOS pass finish the recharge; if NOS is already ready,
	/// the value carries over, so the next use recharges on the following frame.
	/// </summary>
	public void PlayerTakeNOS() {
		timeNOS = delayNOS;
	}
}
