/*
 * Drives the bunny's hop-and-pop play, from the menu bounce through single-player descent. Swipes
 * in Update queue a one-step direction in _nextMove, and OnCollisionEnter spends it on the next
 * landing by setting the target _move, destroying the block and relaunching. FixedUpdate
 * integrates gravity into velocity and slides the body toward _move at a rate fixed when the
 * landing happened. LateUpdate moves the camera and cloud parallax. Trigger callbacks handle death
 * zones, coins and mud, and the coroutines run the spring animation and the depth-zero tutorial
 * hints.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class MenuBunny : MonoBehaviour {
	public Camera MainCamera;

	public Transform _camera;
	public Transform _cloudCamera;
	public Transform _parachuete;
	
	private float _cameraLastYPosition;
	public Transform[] Clouds;

	/// <summary>
	/// Only the y component is ever changed; horizontal motion comes from _move instead.
	/// </summary>
	private Vector3 velocity = Vector3.zero;
	private float gravity = -29.8f;
	/// <summary>
	/// Lowest allowed vertical speed, clamped each physics step; it switches to _parachuteVelocity
	/// while the parachute is open and back to -15 on any block landing.
	/// </summary>
	private float _maxVelocity = -15f;
	private float _parachuteVelocity = -2f;

	private float jump = 14f;
	/// <summary>
	/// Launch speed for springs, spring bricks and the last-block pop, versus jump for ordinary
	/// blocks.
	/// </summary>
	private float SpringJump = 19f;
	/// <summary>
	/// Direction queued by the latest swipe; zero means no move is pending, so landings just hop in
	/// place.
	/// </summary>
	private Vector3 _nextMove = new Vector3(0f,0f,0f);

	private Transform _myTransform;
	private float _somersault;

	private Rigidbody _rigidbody;
	private Vector3 _move = Vector3.zero;
	private Vector3 _rotation = Vector3.zero;
	/// <summary>
	/// Holds the camera's starting world position, which LateUpdate adds to the player's position.
	/// </summary>
	private Vector3 _cameraOffset = Vector3.zero;

	/// <summary>
	/// Set at the end of each collision to the distance from the body to _move, so FixedUpdate
	/// covers the whole gap in about one second, or two during a somersault.
	/// </summary>
	private float _distance;
	/// <summary>
	/// Counts multiplayer-land and navigation-brick bounces; see the turning rule in
	/// OnCollisionEnter.
	/// </summary>
	private int bounces;
	private bool _allowMove;
	private bool _cameraFollow;
	
	/// <summary>
	/// Cap on the player height the camera tracks, raised to the y of the block last landed on.
	/// </summary>
	private float _MaxCameraYPosition;
	private bool _isInMud;
	private bool _canJumpOut;
	private Collider _mud;
	/// <summary>
	/// Mud gravity is weak, so each mudJump tap adds as much upward speed as one second of sinking
	/// removes.
	/// </summary>
	private float mudGravity = -2f;
	private float mudJump = 2f;

	private Vector2 _lastSwipePosition = Vector2.zero;
	private bool _cancelSwipe;

	/// <summary>
	/// Parachute countdown measured in world units of height, not time; see FixedUpdate.
	/// </summary>
	private float _velocityChangeDelay;
	private bool _closeParachute;

	//Animations
	public Transform Arrow;
	public GameObject ArrowGameObject;
	public Material ArrowMaterial;
	bool TutorialMode;
	public Text TutorialText;
	float HintRotation;

	bool IsLanded;

	void Awake(){
		_myTransform = transform;
		_rigidbody = GetComponent<Rigidbody>();

		if(Arrow != null) {
			ArrowMaterial = Arrow.GetComponent<SpriteRenderer>().material;
		}

		// The horizontal target starts at the spawn position with y zeroed, so no sideways slide
		// happens before the first landing.
		_move = _myTransform.localPosition;
		_move.y = 0;
		// Yaw is rounded because later code compares _rotation.y with exact values such as 90 or
		// -90.
		_rotation.y = Mathf.RoundToInt(_myTransform.rotation.eulerAngles.y);

		if (_camera)
		{
			_cameraOffset = _camera.position;
			_cameraLastYPosition = _camera.position.y;
			MainCamera = Camera.main;
		}
	}

	/// <summary>
	/// Touch input is read only when exactly one finger is down; multi-touch is ignored entirely.
	/// </summary>
	void Update(){
		//Check all touches
		if(Input.touchCount == 1){
			//get only first one
			Touch touch = Input.GetTouch(0);
			//if it is just started
			if (touch.phase == TouchPhase.Began){
				//Save swipe beginning position
				_lastSwipePosition = touch.position;
				_cancelSwipe = false;
			}
			//if touched and moved with finger
			if(touch.phase == TouchPhase.Moved && !_cancelSwipe && _cameraFollow){
				//get difference between current position and beginning position
				Vector2 diff = touch.position - _lastSwipePosition;
				// normalize it, so we can compare it
				diff = diff.normalized;
				// get distance between current position and beginning position
				float distance = Vector2.Distance(touch.position, _lastSwipePosition);

				// The 20-pixel threshold separates a swipe from a tap, and _cancelSwipe limits
				// each touch to one swipe and blocks the tap branch when the finger lifts.
				if (distance > 20f && !_isInMud){
					// get angle in degrees
					float _angle = Mathf.Atan2(diff.y,diff.x) * Mathf.Rad2Deg;
					// call swipe function
					OnSwipe(_angle);
					_cancelSwipe = true;
				}
			}

			// A finger lifted without swiping counts as a tap.
			if(touch.phase == TouchPhase.Ended && _cameraFollow && !_cancelSwipe){

				if(_isInMud && _mud != null){
                        // Escape is allowed only near the mud surface (set in OnTriggerStay); the
                        // jump lands one step past the mud in the direction opposite the body's
                        // forward vector, and the mud block is consumed.
                        if (_canJumpOut) {
                            _move = _mud.transform.position - _myTransform.forward;
                            GameManager.current.OnCubeDestroy(4, _mud.transform.position);
                            _mud.gameObject.SetActive(false);
                            _mud = null;
                            _isInMud = false;
                            velocity.y = jump;
                        } else {
                            velocity.y += mudJump;
                        }
				}
				else{
					//get player screen position
					Vector3 ScreenPos = MainCamera.WorldToScreenPoint(_myTransform.position);
					//check if player is not touching
					if(Vector2.Distance(new Vector2(ScreenPos.x,ScreenPos.y),touch.position) > 40f && IsLanded){
						//get difference between current position and beginning position
						Vector2 diff = touch.position - new Vector2(ScreenPos.x,ScreenPos.y);
						// normalize it, so we can compare it
						diff = diff.normalized;
						// get angle in degrees
						float _angle = Mathf.Atan2(diff.y,diff.x) * Mathf.Rad2Deg;
					}
				}	
			}
		}
	}

	void OnSwipe(float _angle){
		//normalize angle
		if(_angle < 0)
			_angle = 360f + _angle;
			// This runs for every angle, so the counterclockwise atan2 angle becomes a clockwise
			// one: a swipe up (90) becomes 270 and picks +z, a swipe down (-90, then 270) becomes
			// 90 and picks -z, left stays 180, and right (0) becomes 360 and falls to the last
			// branch.
			_angle = 360f - _angle;
			//target forward
			if(_angle > 10f && _angle < 100f)
			{
				_nextMove = new Vector3(0f,0f,-1f);
				_rotation.y = 0f;

			} 
			//target left
			else if(_angle >= 100f && _angle < 190f)
			{
				_nextMove = new Vector3(-1f,0f,0f);
				_rotation.y = 90f;
				
			} 
			//target backward
			else if(_angle >= 190f && _angle < 280f)
			{
				_nextMove = new Vector3(0f,0f,1f);
				_rotation.y = 180f;

			} 
			//target right
			else
			{
				_nextMove = new Vector3(1f,0f,0f);
				_rotation.y = -90f;
			}
	}

	void FixedUpdate(){
		if(_isInMud){
			// In FixedUpdate Time.deltaTime returns the fixed step, so these are per-physics-step
			// increments.
			velocity += new Vector3(0f,mudGravity,0f) * Time.deltaTime;
		}else{
			velocity += new Vector3(0f,gravity,0f) * Time.deltaTime;
		}
		
		velocity.y = Mathf.Clamp(velocity.y, _maxVelocity, 100f);

		// The candidate position is built first so the horizontal clamping and the parachute
		// countdown can both compare it with the current position.
		Vector3 _newPosition = _rigidbody.transform.localPosition + velocity * Time.deltaTime;

		if(_allowMove){
			float moveMultiplier = 1f;

			// During a flip the slide runs at half speed, so a spring's two-unit move spreads over
			// the longer airtime.
			if(_somersault > 0f) moveMultiplier = 0.5f;

			// Each axis steps toward _move and is clamped when it would pass it, so the body stops
			// exactly on the target instead of oscillating.
			if(_newPosition.x < _move.x){
				_newPosition.x += Time.deltaTime * _distance * moveMultiplier;
				if(_newPosition.x > _move.x){
					_newPosition.x = _move.x;
				}
			}
			
			if(_newPosition.z < _move.z){
				_newPosition.z += Time.deltaTime * _distance * moveMultiplier;
				if(_newPosition.z > _move.z){
					_newPosition.z = _move.z;
				}
			}
			
			if(_newPosition.x > _move.x){
				_newPosition.x -= Time.deltaTime * _distance * moveMultiplier;
				if(_newPosition.x < _move.x){
					_newPosition.x = _move.x;
				}
			}
			
			if(_newPosition.z > _move.z){
				_newPosition.z -= Time.deltaTime * _distance * moveMultiplier;
				if(_newPosition.z < _move.z){
					_newPosition.z = _move.z;
				}
			}

		}
		if(_velocityChangeDelay > 0f){
			// Rising adds height back and falling subtracts it, so after a value of 12 the
			// parachute opens once the body is 12 units below where the countdown began; zero then
			// stops the countdown.
			_velocityChangeDelay += _newPosition.y - _rigidbody.transform.localPosition.y;

			if(_velocityChangeDelay < 0f){
				_maxVelocity = _parachuteVelocity;
                _velocityChangeDelay = 0f;
                _parachuete.gameObject.SetActive(true);

                SoundManager.current.PlayParachuteOpenSound();
            }
		}

        
        _rigidbody.transform.localPosition = _newPosition;
		// The rotation eases toward the target yaw and flip angle at a factor of fixedDeltaTime ×
		// 15 per step rather than snapping.
		_rigidbody.transform.rotation = Quaternion.Lerp(_rigidbody.transform.rotation, Quaternion.Euler(_rotation), Time.deltaTime*15f);

		// _somersault counts down 360 degrees at 460 degrees per second, so a flip lasts about
		// 0.78 s.
		if(_somersault > 0){
			_somersault -= 460f * Time.deltaTime;
			_rotation.x -= 460f * Time.deltaTime;
		}else{ 
			// Resets both values so a flip that overshot below zero leaves no leftover pitch.
			_somersault = 0f;
			_rotation.x = 0f;
		}

		// Falling faster than 10 squashes the body down toward about 0.7 height at 4 units per
		// second; any upward speed restores it to 1 at 3 per second.
		if(velocity.y < -10f){
			Vector3 scale = _rigidbody.transform.localScale;
			if(scale.y > 0.7f){
				scale.y -= Time.deltaTime * 4f;
			}
			_rigidbody.transform.localScale = scale;
		}

		if(velocity.y > 0f){
			Vector3 scale = _rigidbody.transform.localScale;
			if(scale.y < 1f){
				scale.y += Time.deltaTime * 3f;
			}
			if(scale.y > 1f){
				scale.y = 1f;
			}
			_rigidbody.transform.localScale = scale;
		}

		// parachute scaling
		if(_parachuete && _parachuete.gameObject.activeSelf){

			// The parachute shrinks at 20 per second and is hidden below 0.1; otherwise it grows
			// at the same rate up to scale 3.
			if(_closeParachute){
				_parachuete.localScale -= new Vector3(20f,20f,20f) * Time.deltaTime;

				if(_parachuete.localScale.x < 0.1f){
					_closeParachute = false;
					_parachuete.gameObject.SetActive(false);
				}
			}else if(_parachuete.localScale.x < 3f){
					_parachuete.localScale += new Vector3(20f,20f,20f) * Time.deltaTime;
			}
		}
	}

	void LateUpdate(){
		if(_cameraFollow && UIManager.current.GameStatus == UIManager.GameStatuses.SinglePlayer){
			// The camera follows the player's height only up to the last landed block, and the
			// next check keeps it from ever moving upward.
			float _newCameraPosition = Mathf.Clamp(_myTransform.position.y,-1000f,_MaxCameraYPosition) + _cameraOffset.y;
			
			if(_newCameraPosition > _camera.position.y){
				_newCameraPosition = _camera.position.y;
			}
			
			_camera.position = new Vector3(_myTransform.position.x + _cameraOffset.x,_newCameraPosition,_myTransform.position.z + _cameraOffset.z);

			
			// Camera height change this frame; negative while descending, which pushes the clouds
			// up.
			float cloudsAmount = _camera.position.y - _cameraLastYPosition;

			for(int k = 0; k < Clouds.Length; k++){				
				// Larger clouds move less (0.1 divided by their x scale), giving depth; a cloud at
				// scale 1 moves a tenth of the camera's change.
				Clouds[k].position -= new Vector3(0f,cloudsAmount,0f) * (0.1f / Clouds[k].localScale.x);
				// Clouds that rise above y 7 wrap down by 10 units so the field never runs out.
				if(Clouds[k].position.y > 7f)
					Clouds[k].position += new Vector3(0f,-10f,0f);
			}

			_cameraLastYPosition = _camera.position.y;
		}
	}

	void OnCollisionEnter(Collision other) {

        GameObject theHit = other.gameObject;
		Transform _thisLand = theHit.transform;

        // The tag checks below are separate ifs, so one contact can run several of them, for
        // example the shared landing block and then the Land block.
        if (theHit.tag == "SinglePlayerLand") {
            // In the menu the bunny only bounces at half jump (7) on the start platform.
            if (UIManager.current.GameStatus == UIManager.GameStatuses.Menu) {
                velocity.y = jump / 2;
            }
            if (UIManager.current.GameStatus == UIManager.GameStatuses.SinglePlayer) {
                GameManager.current.OnCubeDestroy(0, _thisLand.position);
                theHit.SetActive(false);
                velocity.y = jump;
                // The start platform is popped, the camera starts following, and the parachute
                // countdown is armed for a 12-unit drop.
                _MaxCameraYPosition = _thisLand.position.y;
                _cameraFollow = true;

                GameManager.current.LoadFirstLevel(_myTransform.position);
                _velocityChangeDelay = 12f;


                if (GameManager.current.CurrentDepth == 0) StartCoroutine(TutorialStart());

            }
        }

		if (other.gameObject.tag == "MultiPlayerLand"){
			
			_allowMove = true;
			velocity.y = jump;

			// The check comes before the increment, so the first turn happens on the third bounce
			// and later turns every second bounce; yaw steps 0, -90, 180, 90 (with -180 written as
			// 180), so the steps run -z, +x, +z, -x around a square.
			if (bounces >= 2) {
                bounces = 0;
                _rotation.y -= 90f;
                if (_rotation.y == -180f)
                {
                    _rotation.y = 180f;
                }
               
			}

			if(_rotation.y == 0f){
				_move.z -= 1;
			}
			if(_rotation.y == 90f){
				_move.x -= 1f;
			}
			if(_rotation.y == -90f){
				_move.x += 1f;
			}
			if(_rotation.y == 180f){
				_move.z += 1f;
			}
            bounces++;
        }

		// Navigation Brick
		if (other.gameObject.tag == "Navigation Brick"){
			
			_allowMove = true;
			velocity.y = jump;

			if(theHit.name == "Right"){
				_rotation.y = -90f;
				_move.x += 1f;
			}

			if(theHit.name == "Left"){
				_rotation.y = 90f;
				_move.x -= 1f;
			}

			// Steps one unit opposite the body's forward vector, the same direction yaw 0 uses for
			// -z.
			if(theHit.name == "Stright"){
				_move += -_myTransform.forward;
			}
            bounces++;

		}
		// Navigation Spring
		if (other.gameObject.tag == "Navigation Spring"){
			// Spring bricks force a full flip and a two-unit move along z, facing the travel
			// direction.
			if(theHit.name == "Up"){
				_somersault = 360f;
				velocity.y = SpringJump;
				_rotation.y = 180f;
				_move.z += 2f;
			}
			
			if(theHit.name == "Down"){
				_somersault = 360f;
				velocity.y = SpringJump;
				_rotation.y = 0f;
				_move.z -= 2f;
			}
		}

		// Any solid landing cancels the parachute fall speed and raises the camera's height cap to
		// this block.
		if (other.gameObject.tag == "Land" || other.gameObject.tag == "Rock" || other.gameObject.tag == "Spring" || other.gameObject.tag == "Mud" || other.gameObject.tag == "Speed"){
			_allowMove = true;
			_maxVelocity = -15f;
			_MaxCameraYPosition = _thisLand.position.y;
			_closeParachute = true;

			// if there's only one block left, pop it
			if(GameManager.current.GetBricksCount() == 1){
				GameManager.current.OnCubeDestroy(0, _thisLand.position);
				theHit.SetActive(false);
                ChallengesManager.current.OnBlockDestroyed();
                velocity.y = SpringJump;
				_nextMove= Vector3.zero;
				UIManager.current.AddScore (1);
				_somersault = 360f;

				// The early return skips the tag-specific handling below and the _distance update
				// at the end, so the previous slide target is kept.
				IsLanded = false;
				return;
			}
		}
		if (other.gameObject.tag == "Land"){

			// Only a pending swipe pops the block; without one the body hops in place at speed 5
			// and is marked as landed.
			if(_nextMove != Vector3.zero){
				_move = _thisLand.position + _nextMove;

                GameManager.current.OnCubeDestroy(0, _thisLand.position);
				theHit.SetActive(false);
                ChallengesManager.current.OnBlockDestroyed();

                velocity.y = jump;
				_nextMove= Vector3.zero;
				UIManager.current.AddScore (1);

				IsLanded = false;
			}else{
				IsLanded = true;
				velocity.y = 5;
			}
		}

		// Touching fire ends the run and removes the player object.
		if(other.gameObject.tag == "Fire"){
			GameManager.current.OnCubeDestroy(1, _myTransform.position);
			UIManager.current.OnGameOver();
			Destroy(gameObject);
		}
		
		if (other.gameObject.tag == "Rock"){

			if(_nextMove != Vector3.zero){
				_move = _thisLand.position + _nextMove;
				velocity.y = jump;

                GameManager.current.OnCubeDestroy(2, _thisLand.position);
                // The popped rock is followed by a call to GameManager.AddBlock with 0 at the
                // rock's local position.
                GameManager.current.AddBlock(0, _thisLand.localPosition, true);
                ChallengesManager.current.OnRockDestroyed();

                theHit.SetActive(false);
				UIManager.current.AddScore (1);
				_nextMove= Vector3.zero;
				IsLanded = false;
			}else{
				IsLanded = true;
				velocity.y = 5;
			}
		}

		if (other.gameObject.tag == "Spring"){

			if(_nextMove != Vector3.zero){
				// Springs move the target two steps, and BounceSpring animates the spring before
				// removing it.
				_move = _thisLand.position + _nextMove * 2;
				velocity.y = SpringJump;
				StartCoroutine(BounceSpring(other.gameObject));
                ChallengesManager.current.OnSomersault();

                _somersault = 360f;
				SoundManager.current.PlaySpringSound();
				_nextMove= Vector3.zero;
				UIManager.current.AddScore (1);
			
				IsLanded = false;
			}else{
				IsLanded = true;
				velocity.y = 5;
			}
		}

		// Speed blocks act whether or not a swipe is pending; with none, _move becomes the block's
		// own position.
		if (other.gameObject.tag == "Speed"){
            _move = _thisLand.position + _nextMove;
            velocity.y = jump;
			// Each speed block adds 0.5 to the global time scale cumulatively, so two hits take it
			// from 1 to 2.
			Time.timeScale += 0.5f;

            GameManager.current.OnCubeDestroy(5, _thisLand.position);
            theHit.SetActive(false);
		}

		// Recomputing here sets the slide speed FixedUpdate uses until the next collision.
		_distance = Vector3.Distance(_rigidbody.transform.localPosition,_move);
        
    }

    void OnTriggerEnter(Collider other) {

        if (other.gameObject.tag == "Death"){
			IsLanded = false;
            _nextMove = Vector3.zero;
            _closeParachute = false;
			// Entering a death zone re-arms the parachute countdown: 14 units while bricks remain,
			// otherwise 11.
			_velocityChangeDelay = 11f;


			if(GameManager.current.GetBricksCount() > 0){
				_velocityChangeDelay = 14f;
			} else if(GameManager.current.CurrentDepth == 0){
				StartCoroutine(TutorialDone());
			}

            
			GameManager.current.OnDeathEnter(_myTransform.position);

		}
		
		if (other.gameObject.tag == "Coin") {

            GameManager.current.OnCoinCollect(other.transform.position);

            UIManager.current.OnCoinCollect();
            ChallengesManager.current.OnCoinCollected();
			other.gameObject.SetActive(false);
		}

		if (other.gameObject.tag == "Mud") {
            SoundManager.current.PlayMudFallSound();

			other.gameObject.GetComponent<Splash>().DoSplash();
			// Vertical speed is zeroed on entry so the weak mud gravity takes over, and any queued
			// swipe is dropped.
			velocity.y = 0;
			_isInMud = true;
			_mud = other;
			_closeParachute = true;
            _nextMove = Vector3.zero;

        }
	}

	void OnTriggerStay(Collider other) {
		
		if (other.gameObject.tag == "Mud") {
			_isInMud = true;

			Vector3 _playerPos = _rigidbody.position;
			// The body may jump out only while more than 0.45 above the mud's centre; below that,
			// taps just add mudJump.
			if(_playerPos.y - other.transform.position.y > 0.45f){
				_canJumpOut = true;
			}else{
				_canJumpOut = false;
			}
			_mud = other;
		}
	}

	void OnTriggerExit(Collider other) {

		if (other.gameObject.tag == "Mud") {
			_mud = null;
			_isInMud = false;
		}
	}

	IEnumerator BounceSpring(GameObject spring) {
		GameObject springTop = spring.transform.Find("Top").gameObject;

		// Each of the five bounces moves the top 0.02 per frame for 8−k frames up and then back
		// down, so the height falls from 0.16 to 0.08 over 60 frames in total.
		for (int k = 0; k < 5; k++)
		{
			for (int i = k; i < 8; i++) {
				springTop.transform.position += new Vector3(0f,0.02f,0f);
				yield return null;
			}

			for (int i = k; i < 8; i++) {
				springTop.transform.position -= new Vector3(0f,0.02f,0f);
				yield return null;
			}
		}

        // The spring is removed only after the animation, so it stays solid during it.
        GameManager.current.OnCubeDestroy(3, spring.transform.position);
		spring.SetActive(false);
		yield return null;
	}

	IEnumerator ShowHint(float _rot, Vector3 _blockPosition)
	{
		TutorialText.text = "Swipe to Jump";

		Arrow.gameObject.SetActive(true);
		// Detaching keeps the arrow fixed in world space while the player moves.
		Arrow.parent = null;
		Arrow.rotation = Quaternion.Euler(new Vector3(90f,_rot,0f));
		Arrow.position = _blockPosition + new Vector3(0f,0.6f,0f);

		Vector3 _def = Arrow.position;
		Color _c = ArrowMaterial.color;
		// The hint repeats until a swipe is queued: the arrow fades at 1 alpha per second and
		// slides 0.05 per frame, snapping back fully opaque after 3 units.
		while(_nextMove == Vector3.zero)
		{
			_c.a -= Time.deltaTime;
			_c.a = Mathf.Clamp(_c.a,0f, 1f);
			Arrow.position -= Arrow.up * 0.05f;
			
			if(Vector3.Distance(Arrow.position, _def) > 3)
			{
				_c.a = 1f;
				Arrow.position = _def;
			}
			ArrowMaterial.color = _c;
			
			yield return null;
		}

		// The hint yaws match the _rotation.y values OnSwipe sets, so a swipe the other way ends
		// the tutorial.
		if(_rotation.y != _rot)
		{
			TutorialText.text = string.Empty;
			TutorialMode = false;
		}

		Arrow.gameObject.SetActive(false);

		yield return null;
	}

	IEnumerator TutorialDone()
	{
		// At depth zero the completion message shows for 3 seconds; other depths fall through to
		// the wait below.
		if(GameManager.current.CurrentDepth == 0){
			TutorialText.text = "Tutorial Complete\r\n\r\nKeep going!";
			yield return new WaitForSeconds(3f);
			TutorialText.text = string.Empty;
			yield break;
		}

        float _yPos = _myTransform.position.y;
		
		// Loops until the body is more than one unit above where it was when the coroutine
		// started.
		while(_yPos > _myTransform.position.y - 1)
			yield return null;
		
		yield return new WaitForSeconds(3f);
		
		TutorialText.text = string.Empty;
		TutorialMode = false;
		yield return null;
	}

    IEnumerator TutorialStart()
    {
		// The flag can be cleared by ShowHint, which ends the hint loop early.
		TutorialMode = true;
		float _yPos = _myTransform.position.y;
		
		while(_yPos > _myTransform.position.y - 1)
			yield return null;
		
		TutorialText.text = "Pop all the blocks!";
		// Replaces the 12-unit countdown set on the start platform, so the parachute opens sooner
		// during the tutorial.
		_velocityChangeDelay = 9f;
        while (!_allowMove) yield return null;
        
        TutorialText.text = string.Empty;
        // Up to three hints are shown, one per popped brick; each waits for the brick count to
        // drop below i, so it expects one brick removed per pop.
        int bricks = GameManager.current.GetBricksCount();

        for (int i = bricks; i > bricks - 3; i--)
        {
            ShowNextHint();
            while(GameManager.current.GetBricksCount() == i)
                yield return null;

            if(TutorialMode == false) yield break;

            yield return new WaitForSeconds(0.5f);
		}	

		ArrowGameObject.SetActive(false);
		TutorialText.text = string.Empty;
        TutorialMode = false;
        yield return null;
    }

    private void ShowNextHint()
    {
        // Needs at least two AutoPilot entries, and the first one is consumed each time a hint is
        // shown.
        Vector3 _nextBlock = GameManager.current.AutoPilot[1];
        Vector3 _curBlock = GameManager.current.AutoPilot[0];
        GameManager.current.AutoPilot.RemoveAt(0);

        // The z offset is checked before x, and the 0.9 threshold tolerates float error; if no
        // axis differs by 0.9, no hint appears.
        if (_nextBlock.z - _curBlock.z >= 0.9f) StartCoroutine(ShowHint(180, _curBlock));
        else if (_nextBlock.z - _curBlock.z <= -0.9f) StartCoroutine(ShowHint(0, _curBlock));
        else if (_nextBlock.x - _curBlock.x >= 0.9f) StartCoroutine(ShowHint(-90, _curBlock));
        else if (_nextBlock.x - _curBlock.x <= -0.9f) StartCoroutine(ShowHint(90, _curBlock));
    }
}
