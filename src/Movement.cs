/*
 * Steers a physics-driven character toward the point the player touches or clicks. It clamps the
 * character's velocity, mirrors and tilts its sprite by direction of travel, and handles death,
 * respawn and the end-of-level menus. The flags Alive, Started and MenuOpen gate input in
 * FixedUpdate. Death clears Alive, either through DeathAction or when the character leaves the
 * view. Update then shows the retry and main-menu buttons two seconds later, and showing them sets
 * MenuOpen. The button handlers set Alive again, put the character back at StartPosition through
 * ReturnToStart (which also resets the traps of the object tagged TrapManager) and hide the menus.
 */
using UnityEngine;

public class Movement : MonoBehaviour {

	public Rigidbody rigidbody;
	public int UpwardFloat = 10;
	public float Speed = 1.0f;
	public float VelocityLimit = 100.0f;
	
	private Vector3 targetLocation;
	private Vector3 movement;
	
	public Camera cam;
	public bool Alive = true;
	
	private float drag;
	public Transform StartPosition;
	private float startScale;
	public tk2dAnimatedSprite animSprite;
	
	public GameObject NGUIButton;
	public GameObject NGUIBtnComplete;
	public GameObject NGUIBtnComplete2;
	public GameObject NGUIBtnRtnToMain;
	
	private int rndNum;
	
	public int CurrentLevel = 1;
	
	private bool Started;
	
	public bool DebugMode;
	
	private TrapManager trapManager;


    public AudioSource CollisionSound;


    public AudioSource tapSound;
	
	private float slerpSpeed = 0.15f;
	private float tParam;


    public GameObject HelpMoveText;

    private bool MenuOpen;


    private float deadTimer;
    private bool deadTimerStart = false;

	// Use this for initialization
	private void Start () {

        if (HelpMoveText)
        {
            NGUITools.SetActive(HelpMoveText, true);
        }


        // Caches the inspector drag so it can be restored after StopMoving raises drag to 1000.
        drag = rigidbody.drag;
		startScale = transform.localScale.x;
		// Gravity stays off until the first tap or click turns it on.
		rigidbody.useGravity = false;
		
		if(DebugMode) {
			Alive = true;
			Started = true;
		}
		else {
			DisplayButtonAtStart();
		}
		// Whichever branch ran above, the character is placed at the start and both flags end up
		// true.
		ReturnToStart();
		Started = true;
		Alive = true;
	}
	
	// Update is called once per frame
	private void Update () {
		if(!Alive) {

            // deadTimer holds the time of the first frame with Alive false. From two seconds after
            // that, the buttons are shown again every frame. Clearing deadTimerStart while alive
            // makes the next death start a fresh timer.
            if (!deadTimerStart)
            {
                deadTimerStart = true;
                deadTimer = Time.time;
            }
            if (Time.time >= deadTimer + 2.0f)
            {
                DisplayButton();
                DisplayReturnToMainMenuBtn();
            }
		}
		if(Alive) {

            deadTimerStart = false;

            // Casts 500 units to the right from localPosition. Each frame with a hit rolls for the
            // panic animation.
            if(Physics.Raycast(transform.localPosition, Vector3.right, 500)) {
                PlayPanicAnim();
            }
		}
	}
	
	
	private void FixedUpdate() {
		Vector3 diff = Vector3.zero;
		float angle = 0;
		bool IsMoving = false;
		
		if(Alive) {
			// Idle is restarted only when none of Panic, Death or Idle is playing, so Panic and
			// Death are never cut short here.
			if(
				!animSprite.IsPlaying(animSprite.GetClipByName("Panic")) &&
				!animSprite.IsPlaying(animSprite.GetClipByName("Death")) &&
				!animSprite.IsPlaying(animSprite.GetClipByName("Idle"))
			) {
				animSprite.Play(animSprite.GetClipIdByName("Idle"));
			}
		}
		
		// Only touch 0 is read. A held touch steers on every physics step, while the mouse steers
		// only on the step of the press.
		if(Alive && Started && !MenuOpen && Input.touchCount > 0) {
			if(Input.GetTouch(0).phase == TouchPhase.Began && tapSound) {
				tapSound.Play();
			}
			rigidbody.drag = drag;
			rigidbody.useGravity = true;
			Touch touch = Input.GetTouch(0);
			Ray ray = cam.ScreenPointToRay(new Vector3(touch.position.x, touch.position.y, 1.0f));
			RaycastHit hit;
			bool validMovement = false;
			if(Physics.Raycast(ray, out hit)) {
				float distanceToTarget = (transform.position - hit.point).magnitude;
				diff = (transform.position - hit.point);
				angle = Mathf.Atan2(diff.x, diff.y) * Mathf.Rad2Deg;					
				
				// If the hit point equals the current position, the previous target is kept.
				if(distanceToTarget > 0) {
					targetLocation = hit.point;
				}
				
				validMovement = true;
			}
			if(validMovement) {
				IsMoving = true;
				// The new offset is added to the previous movement before normalizing. For
				// example, a zero movement plus an offset of (3,4,0) has length 5 and becomes
				// (0.6,0.8,0) times Speed. A sum shorter than 1 is left unnormalized and is still
				// applied as force below.
				movement += (targetLocation - transform.position);
				float movementLength = movement.magnitude;
				
				if(movementLength < 1.0f) {
					validMovement = false;
				}
				else {
					movement = movement.normalized * Speed;
				}
			}
		}
		if(Alive && Started && !MenuOpen && Input.GetMouseButtonDown(0)) {
			rigidbody.drag = drag;
			rigidbody.useGravity = true;
			Ray ray = cam.ScreenPointToRay(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 1.0f));
			RaycastHit hit;
			
			bool validMovement = false;
			if(Physics.Raycast(ray, out hit)) {
				float distanceToTarget = (transform.position - hit.point).magnitude;
				diff = (transform.position - hit.point);
				angle = Mathf.Atan2(diff.x, diff.y) * Mathf.Rad2Deg;
				
				if(distanceToTarget > 0) {
					targetLocation = hit.point;
				}
				
				validMovement = true;
			}
			if(validMovement) {
				IsMoving = true;
				movement += (targetLocation - transform.position);
				float movementLength = movement.magnitude;
				
				if(movementLength < 1.0f) {
					validMovement = false;
				}
				else {
					movement = movement.normalized * Speed;
				}
			}
		}
		
		if(Alive) {
			// movement carries over between steps, so the last steering force keeps being applied
			// while alive. After death, a constant downward force of 50 replaces it.
			rigidbody.AddForce(movement);
		}
		else {
			rigidbody.AddForce(new Vector3(0,-50,0));
		} 
		
		float velocityX = 1;
		float velocityY = 0;
		float finY = 1;
		bool ret = false;
		
		//scale x
		if(rigidbody.velocity.x < 0) {
			if(rigidbody.velocity.x < -VelocityLimit) {
				velocityX = -VelocityLimit;
			}
			else {
				velocityX = rigidbody.velocity.x;
			}
			transform.localScale = new Vector3(startScale * (-1.0f),transform.localScale.y,transform.localScale.z);
		}
		else {
			if(rigidbody.velocity.x > VelocityLimit) {
				velocityX = VelocityLimit;
			}
			else {
				velocityX = rigidbody.velocity.x;
			}
			transform.localScale = new Vector3(startScale,transform.localScale.y,transform.localScale.z);
		}

		// On steps without input, tParam grows by deltaTime times 0.15 and eases the z angle
		// toward 0 from its current value. Once tParam reaches 1, it resets to 0 and the easing
		// starts over.
		if(!IsMoving) {
			ret = true;
			if(tParam < 1) {
				tParam += Time.deltaTime * slerpSpeed;
				float Angle = Mathf.LerpAngle(transform.localEulerAngles.z,0.0f,tParam);
				
				transform.localEulerAngles = new Vector3(0, 0, Angle);
			}
			else {
				tParam = 0;
			}
		}
		
		// When vertical speed is exactly 0, velocityY keeps its initial 0.
		if(rigidbody.velocity.y < 0) {
			if(rigidbody.velocity.y < -VelocityLimit) {
				velocityY = -VelocityLimit;
			}
			else {
				velocityY = rigidbody.velocity.y;
			}
			
			
			
			// finY is the clamped vertical speed as a fraction of the limit. For example, -50 with
			// a limit of 100 gives 0.5, which tilts the sprite to -10 degrees, with the sign
			// flipped when facing left.
			finY = Mathf.Abs(velocityY / VelocityLimit);
			
			if(transform.localRotation.z > -20 && !ret && IsMoving) {
				float XSide = 1.0f;
				if(transform.localScale.x < 0) {
					XSide = -1.0f;
				}
				transform.localEulerAngles = new Vector3(0,0,((finY * -20) * XSide));
				tParam = 0;
			}
		} else if(rigidbody.velocity.y > 0) {
			if(rigidbody.velocity.y > VelocityLimit) {
				velocityY = VelocityLimit;
			}
			else {
				velocityY = rigidbody.velocity.y;
			}
			
			
			
			finY = Mathf.Abs(velocityY / VelocityLimit);
			
			if(transform.localRotation.z < 20 && !ret && IsMoving) {
				float XSide = 1.0f;
				if(transform.localScale.x < 0) {
					XSide = -1.0f;
				}
				transform.localEulerAngles = new Vector3(0,0,((finY * 20) * XSide));
				tParam = 0;
			}
		}
		
		// Only while alive is the velocity replaced by the clamped x and y with z set to 0, which
		// keeps motion in the XY plane. After death the fall is not clamped.
		if(Alive) {
			rigidbody.velocity = new Vector3(velocityX, velocityY, 0);
		}
		
		if(IsMoving) {
			if(HelpMoveText) {
                NGUITools.SetActive(HelpMoveText, false);
            }
		}
	}
	
	
	
	public void PlayPanicAnim() {
		// The integer overload excludes the upper bound and returns 0 to 5, so panic plays with a
		// chance of 1 in 6.
		rndNum = Random.Range(0,6);
		if(rndNum == 1) {
			animSprite.Play(animSprite.GetClipIdByName("Panic"));
		}
	}
	
	
	
	
	
	/// <summary>
	/// Leaving every camera's view while alive counts as a death. Once the body is below y -500, it
	/// is frozen in place.
	/// </summary>
	private void OnBecameInvisible() {
		if(Alive) {
			DeathAction();
		}
		if(transform.position.y < -500) {
			StopMoving();
		}
	}
	
	public void DeathAction() {


        CollisionSound.Play();


		animSprite.Play(animSprite.GetClipIdByName("Death"));
		FallMovement();
		Alive = false;
	}
	
	
	
	
	/// <summary>
	/// Zero velocity, drag of 1000 and no gravity pin the body until touch input or FallMovement
	/// restores the cached drag.
	/// </summary>
	public void StopMoving() {
		rigidbody.velocity = Vector3.zero;
		rigidbody.drag = 1000;
		rigidbody.useGravity = false;
	}
	
	public void FallMovement() {
		rigidbody.useGravity = true;
		rigidbody.drag = drag;
		rigidbody.AddForce(new Vector3(0,-550,0));
	}
	
	/// <summary>
	/// Without StartPosition, only the hint, the idle animation and the traps are reset; position,
	/// rotation and the camera stay unchanged.
	/// </summary>
	public void ReturnToStart() {
		
        if (HelpMoveText) {
            NGUITools.SetActive(HelpMoveText, true);
        }


		PlayIdle();
		if(StartPosition) {
			StopMoving();
			transform.localEulerAngles = Vector3.zero;
			transform.position = StartPosition.position;
			if(cam) {
				FollowPlayer fp = cam.GetComponent<FollowPlayer>();
				if(fp) {
					fp.ReturnToStart(transform.position);
				}
			}
		}
		GameObject trapManagerObject = GameObject.FindGameObjectWithTag("TrapManager");
		trapManager = trapManagerObject.GetComponent<TrapManager>();
		if(trapManager) {
			trapManager.ResetAllTraps();
		}
	}
	
	public void PlayIdle() {
		animSprite.Play(animSprite.GetClipIdByName("Idle"));
	}
	
	
	
	
	
	/// <summary>
	/// Setting MenuOpen blocks steering input in FixedUpdate until a button handler clears it.
	/// </summary>
	private void DisplayButton() {
		NGUITools.SetActive(NGUIButton,true);

        MenuOpen = true;
	}
	
	private void DisplayReturnToMainMenuBtn() {
		NGUITools.SetActive(NGUIBtnRtnToMain,true);
        MenuOpen = true;
	}
	
	public void DisplayButtonComplete() {
		NGUITools.SetActive(NGUIBtnComplete,true);
		NGUITools.SetActive(NGUIBtnComplete2,true);

        MenuOpen = true;
	}
	
	private void HideButtonComplete() {
		NGUITools.SetActive(NGUIBtnComplete,false);
		NGUITools.SetActive(NGUIBtnComplete2,false);
		NGUITools.SetActive(NGUIBtnRtnToMain,false);
        MenuOpen = false;
	}
	
	private void DisplayButtonAtStart() {
		
	}
	
	/// <summary>
	/// Gravity is turned on after ReturnToStart, whose StopMoving turned it off, so the character
	/// starts falling at once.
	/// </summary>
	public void StartButtonHit() {
		Alive = true;
		Started = true;
		ReturnToStart();
		NGUITools.SetActive(NGUIButton,false);
		HideButtonComplete();
		rigidbody.useGravity = true;
        MenuOpen = false;
	}
	
	public void CompleteButtonHit() {
		Application.LoadLevel("MainMenu");
        MenuOpen = false;
	}
	
	
	public void CompleteButtonHit2() {
		Alive = true;
		Started = true;
		ReturnToStart();
		NGUITools.SetActive(NGUIButton,false);
		HideButtonComplete();
		rigidbody.useGravity = true;
        MenuOpen = false;
	}
}
