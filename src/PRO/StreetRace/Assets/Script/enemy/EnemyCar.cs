/*
 * Drives one traffic or cop car on a three-lane road. Start snaps it to a lane, loads its stats
 * from the InfoManager config by carName and, for cops, starts a looping siren. FixedUpdate then
 * either holds a constant upward velocity or, for cops, steers toward the player's follow point
 * with a clamped proportional force. Collisions and triggers stop the car by clearing canMove.
 */
using UnityEngine;
[RequireComponent (typeof (AudioSource))]
[System.Serializable]
public class EnemyCar : MonoBehaviour {
	/// <summary>
	/// Lane x positions for L, M and R, shared by the start lane and the side move.
	/// </summary>
	float[] posX = new float[]{-1.5f, 0, 1.5f};
	public movePos moveState;	
	public bool texiMoveSide = false;	
	public movePos texiMove;
	
	UIControlGame uiControl;
	
	public string carName;
	public int damage;
	public float pushHeight;
	[HideInInspector]	public bool collisionEnter = true;
	public GameObject effectBump;
	float pushForce = 2;
	float downSpeedStage;
	public bool canMove = true;	
	bool _texiMoveSide = false;
	Vector3 effectPosition;
	float effectLayer;
	GameObject scoreBump;
	Transform targetPos;
	Vector3 lookAtPoint;
	GameObject gameControl;
	GameObject effectDie;
	
	InfoManager getinfo;
	public string carType;
	public float defaultSpeed ;
	[HideInInspector]	public float carCost ;
	[HideInInspector]	public float carScore ;

	/// <summary>
	/// Target speed per unit of distance for the cop; SetUpUnit overwrites it with the configured
	/// speed.
	/// </summary>
	float toVel = 4.5f;
	float maxVel = 15;
	float gain = 90;
	float maxForce ;
	Vector3 dist;
	Vector3 tgtVel;
	Vector3 force;
	Vector3 error;
	AudioClip copSound;
	public Quaternion deltaRotation;

	public virtual void Start () {
		// Caps the cop's steering force at 135 for the default gain of 90.
		maxForce =gain*1.5f;
		effectBump = Resources.Load("Effect/CFXM_SmokePuffs_Car") as GameObject;
		getinfo = GameObject.Find("InfoManager").GetComponent("InfoManager") as InfoManager;
		targetPos = (GameObject.Find("Player").GetComponent("PlayerMove") as PlayerMove).playerFollow ;
		gameControl = GameObject.Find("ControllerGamePlay");
		effectDie = Resources.Load("Effect/CFXM_SmokeExplosion_Car") as GameObject;
		StartPosition();
		SettingCar();
		// Runs after SettingCar, so a car that cannot move ends tagged Cone rather than Enemy.
		CopStart();
		
		// A side-moving car starts drifting toward texiMove three seconds after spawn.
		if(texiMoveSide == true){
			Invoke("MoveSide",3);
		}	
		
		
	}
	public virtual void StartPosition () {
		 if(moveState == movePos.L){
			float newValue =  posX[0];
			Vector3 newPosition = transform.position;
			newPosition.x = newValue;
			transform.position = newPosition;	
		}else if(moveState == movePos.M){
			float newValue =  posX[1];
			Vector3 newPosition = transform.position;
			newPosition.x = newValue;
			transform.position = newPosition;	
		}else if(moveState == movePos.R){
			float newValue =  posX[2];
			Vector3 newPosition = transform.position;
			newPosition.x = newValue;
			transform.position = newPosition;	
		} 
		// Detached from any parent so it moves independently, then put on z 0 like the other road
		// objects.
		transform.parent =null;
		
		int newLayer = 0;
		Vector3 layerPosition = transform.position;
		layerPosition.z = newLayer;
		transform.position = layerPosition;
	}
	public virtual void CopStart () {
		if(carType == "cop"&&canMove == true){
			rigidbody.velocity = new Vector3(0,defaultSpeed,0);
		}else if(canMove ==false){
			transform.gameObject.tag = "Cone";
		}
	}
	public virtual void SettingCar () {

		// Takes the first config entry whose name matches; with no match the inspector values stay
		// and the car is still tagged Enemy.
		foreach(EnemySlotConfig i in getinfo.enemyConfig.carSlot){
			if(carName == i.carName){
				SetUpUnit(i.carType, i.carSpeed, i.carASpeed, i.carWeight, i.carADrag, i.carNDrag, i.carCost, i.carScore);
				break;
			}
		}
		
		transform.gameObject.tag = "Enemy";
	}
	
	public virtual void SetUpUnit (string type,float speed,float aspeed,float w,float aDrag,float nDrag,float cost,float score) {
		
		carType = type;
		defaultSpeed = speed;
		toVel = speed;
		rigidbody.mass = w;
		rigidbody.angularDrag = aDrag;
		rigidbody.drag = nDrag;
		carCost = cost;
		carScore = score;
		// Cops play the cop sound and loop the siren clip on a new AudioSource.
		if(carType=="cop"){
			(GameObject.Find("_SoundEffect").GetComponent("SoundEffect") as SoundEffect).PlayCop();
			
			copSound = Resources.Load("Sound/Cop_loop") as  AudioClip;
			AudioSource c = gameObject.AddComponent("AudioSource") as AudioSource;
			c.clip = copSound;
			c.Play();
			c.loop = true;
		}
	}
	
	public virtual void FixedUpdate () {
		
		// Nothing is driven while stopped or while the game is halted, but the side move still
		// runs.
		if(canMove ==true && PlayerMove.gameStop == false){
			if(carType=="cop"){
				dist = targetPos.position - transform.position;
				dist.z = 0;
				// Target velocity grows with distance and is capped at 15: a gap of (1, 2) with
				// toVel 4.5 asks for about (4.5, 9), length near 10.
				tgtVel =  Vector3.ClampMagnitude(toVel*dist, maxVel);  
				error = tgtVel-rigidbody.velocity;
				// The velocity shortfall times gain, capped at maxForce, pushes the cop toward
				// that target each physics step.
				force =  Vector3.ClampMagnitude(gain*error, maxForce);
				rigidbody.AddForce(force);
			}else if (carType !="cop"){
				// Other cars are set straight up the road every step, which also cancels any
				// sideways velocity from hits.
				rigidbody.velocity = new Vector3(0,defaultSpeed,0);
				
			}

		}
		DoMoveSide();
	}
	public virtual void DoMoveSide () {
		if(_texiMoveSide ==true){
			float layer =0 ;
			if(texiMove == movePos.L){
				layer = posX[0];
			}else if(texiMove == movePos.M){
				layer = posX[1];
			}else if(texiMove == movePos.R){
				layer = posX[2];
			}
			// Moves x toward the chosen lane at 2 units per second, keeping y and z; crossing from
			// 1.5 to -1.5 takes 1.5 seconds.
			transform.position =Vector3.MoveTowards(transform.position, new Vector3(layer,gameObject.transform.position.y,gameObject.transform.position.z),
			Time.deltaTime*2);
		}	
	}
	public virtual void MoveSide () {
		_texiMoveSide = true;
	}

	public virtual void ShowEffectBump (){	
		// effectLayer is never assigned, so effects spawn at z 0.
		effectPosition = new Vector3(gameObject.transform.position.x,gameObject.transform.position.y,effectLayer);
		GameObject bumpEffect = CFX_SpawnSystem.GetNextObject(effectBump);
		bumpEffect.transform.position = effectPosition;
	}
	public virtual void ShowEffectBump (Transform pos){	
		effectPosition = new Vector3(pos.transform.position.x,pos.transform.position.y,effectLayer);
		GameObject bumpEffect = CFX_SpawnSystem.GetNextObject(effectBump);
		bumpEffect.transform.position = effectPosition;
	}

	public virtual void DestroyCar () {
		Destroy(gameObject);
		collisionEnter = false;
		}
	public virtual void CarStopNow () {
		// Only a moving car has its velocity zeroed; CarStop below just clears canMove and lets it
		// coast.
		if(canMove ==true){
			rigidbody.velocity = new Vector3(0,0,0);
			canMove = false;
		}else{
			canMove = false;
		}
	}
	public virtual void CarStop () {
		canMove =false;
		}
	public virtual void CarBoom () {
		if(gameObject.transform.GetChild(0) !=null){
			gameObject.transform.GetChild(0).renderer.material.color = Color.black;
		}
	}
	public virtual void OnCollisionEnter (Collision col) {

		if(PlayerMove.gameStop==true){
			return;
		}
		
		// Only cop and people car types react here.
		if(carType=="cop"){
			if(col.transform.tag == "Player"){
				ShowEffectBump();
				CarStopNow();
				// Sends UIActive to the game controller when the cop catches the player.
				gameControl.SendMessage("UIActive");
				
			}else if(col.gameObject.tag == "Enemy"
			&&(col.gameObject.GetComponent("EnemyCar") as EnemyCar).carType =="truck"
			&&canMove==true){
				// A moving cop hit by a truck explodes, turns black and stops without losing its
				// velocity.
				GameObject dieEffect = CFX_SpawnSystem.GetNextObject(effectDie);
				dieEffect.transform.position = gameObject.transform.position;
				
				gameObject.transform.GetChild(0).renderer.material.color = Color.black;
				CarStop();
				
			}
		}else if(carType=="people"){
			if(col.transform.tag == "Player"){
				ShowEffectBump();
				CarStopNow();
			}else if(col.transform.tag == "Stop"){
				ShowEffectBump();
				CarStopNow();
				CarBoom();
			}else if(col.transform.tag == "Cone"){
				CarStopNow();

			}
			
		}
		

	}
	public virtual void OnTriggerEnter (Collider other) {
		// Non-cop cars still moving halt when they enter an Escape trigger.
		if(other.gameObject.tag == "Escape" && canMove ==true && carType != "cop"){
				CarStopNow();		
		}
	}
	
	public virtual void getPlayerScore () {
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		// The score is truncated to an int, so 12.7 awards 12.
		player.SendMessage("GamePlayGold",(int)carScore);
	}
}
