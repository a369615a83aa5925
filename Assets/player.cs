using UnityEngine;
using ObvaZo;
using ObvaZo.VJoy;

[System.Serializable]
public class player : MonoBehaviour {
	public GameObject Player;
	public GameObject bullet;
	public Transform bulletPlace;
	public GameObject rocket;
	public GameObject explosionPrefab;
	public GameObject explosionSound;
	public GameObject sparks;
	public GameObject lifeBar;
	public int bulletResistance = 5;
	public float Yspeed = 1;
	public float Xspeed = 1;
	public float tiltAngle = 40f;
	public float smooth = 2f;
	public int bulletBonusTime = 10;
	private Vector3 firstLifeBarScale;
	public bool beProtected = false;
	public float rocketSpeed = 80;
	public Transform rocketPlace1;
	public Transform rocketPlace2;
	public Transform rocketPlace3;
	public Transform rocketPlace4;
	private UIController uiControl;//UIController script
	public float bulletShootingSpeed = 0.34f;//how often the bullets are shooted
	public float rocketShootingSpeed = 0.5f;//this applies for the rockets
	public AudioClip bulletSound;
	public AudioClip rocketSound;
	public AudioClip powerUp;
	public AudioClip impact;
	public bool isFireOn = false;
	public bool isRocketOn = false;
	private float timer = 0.3f;
	private float timerRocket = 0.2f;
	private GameObject rocket1;
	private GameObject rocket2;
	private GameObject rocket3;
	private GameObject rocket4;
	private bool normalize = false;
	private float bulletBonusTimer = 0.0f;
	private Quaternion target;
	public VirtualJoystick joyStick;
	private bool dead = false;
	private float protectedTime;
	
	
	
	public virtual void  Start (){
		dead = false;
		uiControl = (UIController)GameObject.FindWithTag("menu").GetComponent(typeof(UIController));
		firstLifeBarScale = lifeBar.transform.localScale;
		beProtected = false;
		
		
		//Adds one of the rokets it's in each space
		if(!transform.Find("rocketPlace1/rocket(Clone)") &&  rocketPlace1) {
			rocket1 = (GameObject)Instantiate(rocket, rocketPlace1.position, rocketPlace1.rotation);
			rocket1.transform.parent = rocketPlace1.transform;
		}
		if(!transform.Find("rocketPlace2/rocket(Clone)")) {
			rocket2 = (GameObject)Instantiate(rocket, rocketPlace2.position, rocketPlace2.rotation);
			rocket2.transform.parent = rocketPlace2.transform;
		}
		if(!transform.Find("rocketPlace3/rocket(Clone)")) {
			rocket3 = (GameObject)Instantiate(rocket, rocketPlace3.position, rocketPlace3.rotation);
			rocket3.transform.parent = rocketPlace3.transform;
		}
		if(!transform.Find("rocketPlace4/rocket(Clone)")) {
			rocket4 = (GameObject)Instantiate(rocket, rocketPlace4.position, rocketPlace4.rotation);
			rocket4.transform.parent = rocketPlace4.transform;
		}
		
		//Hides the cursor
		Screen.showCursor = false;//it will be shown when pause time is triggered
		Screen.lockCursor = true;
	}
	
	public virtual bool  CheckMobile (){
		return (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)? true : false;
	}
	
	public virtual void  Update (){
		
		if(protectedTime <= 0) {
			if(beProtected) beProtected = false;
		} else {
			protectedTime -= Time.deltaTime;
		}
		
		if(Input.GetKeyDown("escape"))
		{
			Screen.showCursor = true;
			Screen.lockCursor = false;
		}
		
		//Updates the players position (forwars, backwards, left and right)
		float moveHorizontal = Input.GetAxis ("Mouse X");
		float moveVertical = Input.GetAxis ("Mouse Y");
		
		if (CheckMobile ()) {
			moveHorizontal = joyStick.GetAxis("Move", VJAxis.Horizontal);
			moveVertical = joyStick.GetAxis("Move", VJAxis.Vertical);
		}
		transform.Translate(0, moveVertical  * Time.deltaTime * Yspeed,  moveHorizontal  * Time.deltaTime * -Xspeed);
		
		//Updates the player tilt angle
		var tiltAroundX = moveHorizontal * tiltAngle; 
		var tiltAroundZ = moveVertical * tiltAngle;
		
		
		
		if(transform.position.x < -2.5f) {
		Vector3 position = transform.position;position.x = -2.5f;transform.position = position;}
		if(transform.position.x > 2.5f) {
		Vector3 position = transform.position;position.x = 2.5f;transform.position = position;}
		if(transform.position.y > 3.5f) {
		Vector3 position = transform.position;position.y = 3.5f;transform.position = position;}
		if(transform.position.y < 1.4f) {
		Vector3 position = transform.position;position.y = 1.4f;transform.position = position;}
		
		if (transform.position.y > 1.4f && transform.position.y < 3.5f) {
			target = Quaternion.Euler (tiltAroundZ, -90, tiltAroundX*2);
		} else {
			target = Quaternion.Euler (new Vector3 (0, -90, 0));
		}
		transform.rotation = Quaternion.Slerp(transform.rotation, target, Time.deltaTime * smooth);

		
		//Keeps the ship on the z position
		{Vector3 position = transform.position;position.z = 0;transform.position = position;}
		
		
		//Shoots bullets when needed
		timer += Time.deltaTime;
		if(Input.GetButton("Fire1") && !CheckMobile() || this != null && isFireOn){
			if(timer >= bulletShootingSpeed) {
				audio.PlayOneShot(bulletSound);
				Instantiate(bullet, bulletPlace.position, Quaternion.identity);
				timer=0;
				isFireOn = false;
			}
		}
			
		//Shots rockets when needed
		timerRocket += Time.deltaTime;
		if(Input.GetButtonDown("Fire2") && !CheckMobile() || CheckMobile() && isRocketOn){
			if(timerRocket > rocketShootingSpeed){
				//Fire the front rocket
				if(transform.Find("rocketPlace1/rocket(Clone)")){
					audio.PlayOneShot(rocketSound);
					((ParticleEmitter)transform.Find("rocketPlace1/rocket(Clone)/SmokeTrail").GetComponent(typeof(ParticleEmitter))).emit = true;
					rocket1.transform.parent=null;
					rocket1.rigidbody.AddForce(Vector3.right * rocketSpeed);//forward
					isRocketOn = false;
				} else if(transform.Find("rocketPlace2/rocket(Clone)")) {
					audio.PlayOneShot(rocketSound);
					((ParticleEmitter)transform.Find("rocketPlace2/rocket(Clone)/SmokeTrail").GetComponent(typeof(ParticleEmitter))).emit = true;
					rocket2.transform.parent=null;
					rocket2.rigidbody.AddForce(Vector3.right * rocketSpeed);//forward
				} else if(transform.Find("rocketPlace3/rocket(Clone)")) {
					audio.PlayOneShot(rocketSound);
					((ParticleEmitter)transform.Find("rocketPlace3/rocket(Clone)/SmokeTrail").GetComponent(typeof(ParticleEmitter))).emit = true;
					rocket3.transform.parent=null;
					rocket3.rigidbody.AddForce(Vector3.right * rocketSpeed);//forward
				} else if(transform.Find("rocketPlace4/rocket(Clone)")) {
					audio.PlayOneShot(rocketSound);
					((ParticleEmitter)transform.Find("rocketPlace4/rocket(Clone)/SmokeTrail").GetComponent(typeof(ParticleEmitter))).emit = true;
					rocket4.transform.parent=null;
					rocket4.rigidbody.AddForce(Vector3.right * rocketSpeed);//forward
				}
				
				timerRocket=0;
				isRocketOn = false;
			}
			
		}
		
		//Normalizes the bullets speed after x seconds
		if(normalize){
			//Shows the countdown
			((GUIText)GameObject.Find("CountDown").GetComponent(typeof(GUIText))).enabled=true;
			
			//The bullet bonus is normalized after an x time
			bulletBonusTimer += Time.deltaTime;
			if(bulletBonusTimer >= bulletBonusTime){//normalize the things
				bulletShootingSpeed = 0.34f;
				bulletBonusTimer = 0;
				normalize = false;
				//hides the countdown
				((GUIText)GameObject.Find("CountDown").GetComponent(typeof(GUIText))).enabled=false;
			}
		}
			
	}
	
	
	public virtual void  OnTriggerEnter ( Collider  obj  ){//When the player collide with any bonus
		if(dead) return;

		if(obj.gameObject.tag == "rocketBonus"){
			audio.PlayOneShot(powerUp);
			Destroy(obj.gameObject);
			Start();//Resets the rockets to the right place
		}
		
		if(obj.gameObject.tag == "bulletSpeedBonus"){
			audio.PlayOneShot(powerUp);
			Destroy(obj.gameObject);
			bulletShootingSpeed = 0.17f;//changes the bullets speed
			normalize = true;
		}
		
		if(obj.gameObject.tag == "healthBonus"){
			audio.PlayOneShot(powerUp);
			Destroy(obj.gameObject);
			bulletResistance = 5;
			lifeBar.transform.localScale = firstLifeBarScale;
		}
		
		if(obj.gameObject.tag == "lifeBonus"){
			audio.PlayOneShot(powerUp);
			Destroy(obj.gameObject);//Destroys the lifeBonus
			uiControl.AddLife();
		}
		
		if(obj.gameObject.tag == "capsuleBonus"){
			beProtected = true;
			protectedTime = 10.0f;
			audio.PlayOneShot(powerUp);
			Destroy(obj.gameObject);
			capsule.activate = true;
			//Shows the countDown2
			((GUIText)GameObject.Find("CountDown2").GetComponent(typeof(GUIText))).enabled=true;
		}
		
		if(obj.gameObject.tag == "enemyBullet"){
			audio.PlayOneShot(impact);//Makes the damage sound
			if(bulletResistance <= 0 && !beProtected){//die
				Explosion();
			} else {//add sparks
				Destroy(obj.gameObject);//Destroys the bullet when hit
				Instantiate(sparks, obj.transform.position, Quaternion.identity);
				
				if (!beProtected){//Not add resistance if protected but create the sparks animation
					bulletResistance--;
					lifeBar.transform.localScale -= new Vector3(0.015f, 0, 0);
				}
			}
		}
	}
	
	public virtual void  OnCollisionEnter ( Collision  obj  ){
		
		//Regular enemies will destroy the player and himself when they get in contact.
		if(obj.gameObject.tag == "enemy"){
			((enemy)obj.gameObject.GetComponent(typeof(enemy))).Explosion();
			Explosion();
		}
		
		if(obj.gameObject.tag == "bigEnemy"){
			((bigEnemy)obj.gameObject.GetComponent(typeof(bigEnemy))).Explosion();
			Explosion();
		}
	}
	
	public virtual void  Explosion (){
		
		dead = true;
		
		//Hides the countdown
		((GUIText)GameObject.Find("CountDown").GetComponent(typeof(GUIText))).enabled=false;
		//Hides the countDown2
		((GUIText)GameObject.Find("CountDown2").GetComponent(typeof(GUIText))).enabled=false;
		
		//Show the cursor again
		Screen.showCursor = true;
		Screen.lockCursor = false;
		
		//Comes from the upper hierarchy and applies to this script (makes the explosion sound)
		Instantiate(explosionSound, transform.position, Quaternion.identity);
		Instantiate(explosionPrefab, transform.position, transform.rotation);
		
		
		//I call this script instead of dissabling it directly because might be the case that the script
		//is not active be cause the atack has ended and i cannot find it
		((enemyBase)GameObject.Find("enemyBase").GetComponent(typeof(enemyBase))).enabled=false;
		
		//disables the enemyMovement
		enemy.follow = false;	
		
		uiControl.SubLife();
		
		//Shows retry and back buttons on death
		((ContinueScript)GameObject.Find("Continue").GetComponent(typeof(ContinueScript))).Death();
		
		//Destroys the player
		Destroy(gameObject);
	}
}
