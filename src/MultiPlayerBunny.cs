/*
 * Drives one bunny in a multiplayer hop game. The local player's swipes pick a one-block
 * direction. Each landing on a land, rock or spring block uses up that block and launches the
 * bunny, and the local bunny broadcasts its hop target in an eight-byte message. Remote bunnies
 * get targets through OnJumpReceived and glide toward them. FixedUpdate applies its own gravity
 * and sets the transform directly, collision and trigger callbacks set velocity, targets and mud
 * state, and LateUpdate makes the camera follow only downward.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class MultiPlayerBunny : MonoBehaviour {
	public string ParticipateId = string.Empty;

	public GameObject SelfIndicator;

	public bool IsMe   = false;
	public bool IsDead = false;
	public Camera MainCamera;

	private Transform _camera;
	/// <summary>
	/// Shown while slow-falling; it grows to scale 3, then shrinks and hides once _closeParachute
	/// is set.
	/// </summary>
	public Transform _parachuete;
	private float _cameraLastYPosition;
	private Transform _myTransform;
	private bool freezeGravity;
	/// <summary>
	/// Degrees of spin still to run; a spring sets it to 360, and while it is above zero the
	/// horizontal glide runs at half speed.
	/// </summary>
	private float _somersault = 0;

	private Rigidbody _rigidbody;

	/// <summary>
	/// Distance from the body to _move, taken at the last collision and used as the per-axis glide
	/// speed, so longer hops move faster.
	/// </summary>
	private float _distance;

	private int bounces = 0;
	private bool _allowMove = false;

	public bool _cameraFollow = false;

	private Vector3 velocity = Vector3.zero;

	private float _MaxCameraYPosition = 0;

	private bool _isInMud    = false;
	private bool _canJumpOut = false;
	private Collider _mud    = null;

	private bool _isGrounded = false;

	private bool _cancelSwipe   = false;
	private bool _closeParachute = false;

	private float gravity    = -29.8f;
	private float defGravity = -29.8f;
	/// <summary>
	/// Lowest allowed vertical velocity: -6 at start, -2 once the parachute opens, -15 after any
	/// block landing.
	/// </summary>
	private float _maxVelocity      = -6;
	private float _parachuteVelocity = -2;
	private float jump       = 14;
	private float SpringJump = 19f;

	private Vector3 _nextMove  = new Vector3(0, 0, 0);
	private Vector3 _move      = Vector3.zero;
	private Vector3 _rotation  = Vector3.zero;
	private Vector3 _cameraOffset = Vector3.zero;

	private float mudGravity = -2;
	private float mudJump    = 2;

	private Vector2 _lastSwipePosition = Vector2.zero;

	/// <summary>
	/// While positive, this adds up vertical travel; starting at 6, the parachute opens once the
	/// bunny has fallen a net 6 units.
	/// </summary>
	private float _velocityChangeDelay = 6;

	private Vector3 _oldPosition = Vector3.zero;

	private int _messageCounter = 0;

	private float LastMoveTime = 0f;

	/// <summary>
	/// Armed after seven idle seconds or by a received hop; it lets the next land landing take a
	/// hop even when _nextMove is zero.
	/// </summary>
	private bool dropJump = false;

	void Awake() {

		// Only x and z of _move serve as the glide target, and the camera's start position becomes
		// the offset kept from the bunny.
		_camera = Camera.main.transform;
		_myTransform = transform;

		_rigidbody = GetComponent<Rigidbody>();

		_move = _myTransform.localPosition;
		_move.y = 0;
		_rotation.y = Mathf.RoundToInt(_myTransform.rotation.eulerAngles.y);

		if(_camera) {
			_cameraOffset = _camera.position;
			_cameraLastYPosition = _camera.position.y;
			MainCamera = Camera.main;
			LastMoveTime = Time.time;
		}

	}

	void Update() {
		if (!IsMe) return;

		// A LastMoveTime of zero turns the idle drop off; otherwise seven seconds without a swipe
		// arm it.
		if (LastMoveTime < Time.time - 7f && LastMoveTime > 0 && !dropJump) {
			this.dropJump = true;
		}

		this.SelfIndicator.transform.LookAt(this._camera);

		if(Input.touchCount == 1) {
			Touch curTouch = Input.GetTouch(0);

			if(curTouch.phase == TouchPhase.Began) {
				_lastSwipePosition = curTouch.position;
				_cancelSwipe       = false;
			}

			// Each touch gives at most one swipe: after more than 10 pixels of travel, its angle
			// goes to OnSwipe and later moves in that touch are ignored.
			if (curTouch.phase == TouchPhase.Moved && !_cancelSwipe && _cameraFollow) {
				Vector2 v = (curTouch.position-_lastSwipePosition).normalized;

				var tDistance = Vector2.Distance(curTouch.position,_lastSwipePosition);

				if(tDistance > 10) {
					float angle = Mathf.Atan2(v.y, v.x) * Mathf.Rad2Deg;
					OnSwipe(angle);
					_cancelSwipe = true;
				}
			}

			// A tap rather than a swipe matters only in mud.
			if(curTouch.phase == TouchPhase.Ended && _cameraFollow && !_cancelSwipe) {
				// If OnTriggerStay found the bunny more than 0.45 above the mud, it leaves toward
				// mud plus _nextMove with a full jump; otherwise each tap adds mudJump upward.
				if(_isInMud && _mud != null) {
					if(_canJumpOut) {
						_move = _mud.transform.position + _nextMove;
						Multiplayer.current.OnCubeDestroy(4,_mud.transform.position);
						_mud.gameObject.SetActive(false);
						_mud      = null;
						_isInMud  = false;
						velocity.y = jump;
					} else {
						velocity.y += mudJump;
					}
					return;
				}

				var playerPosition = MainCamera.WorldToScreenPoint(_myTransform.position);

				var pDistance = Vector2.Distance(new Vector2(playerPosition.x,playerPosition.y),curTouch.position);
				// Taps within 20 pixels of the bunny on screen are ignored.
				if(pDistance <= 20) {
					return;
				}

				Vector2 v = (curTouch.position-new Vector2(playerPosition.x,playerPosition.y)).normalized;

				float angle = Mathf.Atan2(v.y, v.x) * Mathf.Rad2Deg;
			}
		}
	}

	/// <summary>
	/// Atan2 degrees (-180..180, counterclockwise from right) become 0..360 and are then mirrored
	/// to clockwise. Swipe up: 90 becomes 270, giving +z and yaw 180. Right: 0 becomes 360, falling
	/// to the last branch for +x. Left: 180 gives -x. Down: -90 becomes 270, then 90, giving -z.
	/// </summary>
	void OnSwipe(float _angle) {

		this.LastMoveTime = Time.time;

		if (_angle < 0) _angle = 360 + _angle;

		_angle = 360 - _angle;

		if (_angle > 10 && _angle < 100) {
			_nextMove = new Vector3(0,0,-1);
			_rotation.y = 0;
		} else if (_angle >= 100 && _angle < 190) {
			_nextMove = new Vector3(-1,0,0);
			_rotation.y =90;
		} else if (_angle >= 190 && _angle < 280) {
			_nextMove = new Vector3(0,0,1);
			_rotation.y = 180;
		} else {
			_nextMove = new Vector3(1,0,0);
			_rotation.y = -90;
		}
	}

	/// <summary>
	/// Layout: 'A', a counter cast to a byte (wrapping after 255), then the three coordinates of
	/// _next and _to. The casts drop fractions, so coordinates arrive unchanged only as whole
	/// numbers in 0..255.
	/// </summary>
	public void SendJump(Vector3 _next, Vector3 _to) {
	    _messageCounter++;
		byte[] _data   = new byte[8];
		_data[0]       = (byte)'A';
		_data[1]       = (byte)_messageCounter;
		_data[2]  	   = (byte)_next.x;
		_data[3]  	   = (byte)_next.y;
		_data[4]       = (byte)_next.z;
		_data[5]       = (byte)_to.x;
		_data[6]       = (byte)_to.y;
		_data[7]       = (byte)_to.z;
		Leaderboards.current.SendToAllUsers(_data, false);
	}

	public void OnJumpReceived(int _messageIndex, Vector3 _next, Vector3 _to) {
        // The bunny turns along the first axis, x before z, where the target lies more than half a
        // block away; _to waits in _nextMove until the next landing copies it into _move.
        if (_to.x - _myTransform.position.x > 0.5f) {
        	_rotation.y = -90;
        } else if (_myTransform.position.x - _to.x > 0.5f) {
        	_rotation.y = 90;
        } else if (_to.z - _myTransform.position.z > 0.5f) {
        	_rotation.y = 180;
        } else if (_myTransform.position.z - _to.z > 0.5f) {
        	_rotation.y = 0;
        }
        
        _nextMove = _to;
        // Marks the hop as received, so that a landing takes it even when its target is the origin.
        this.dropJump = true;
	}

	void FixedUpdate() {

		// Velocity gains mud gravity (-2) in mud, else normal gravity; y is clamped to between
		// _maxVelocity and 100 before moving.
		if(_isInMud) {
			velocity += new Vector3(0,mudGravity,0) * Time.deltaTime;
		} else {
			velocity += new Vector3(0,gravity,0) * Time.deltaTime;
		}

		Vector3 newPosition = _rigidbody.transform.localPosition;

		if(!freezeGravity) {

			velocity.y = Mathf.Clamp(velocity.y,_maxVelocity,100);

			newPosition = _rigidbody.transform.localPosition + velocity * Time.deltaTime;
		}

		// Remote bunnies glide toward _move at 2 units per second. The local bunny glides only
		// after its first landing, stepping each axis and snapping to the target on overshoot.
		if(!IsMe) {
			if(!freezeGravity) {
				newPosition = Vector3.MoveTowards(newPosition,new Vector3(_move.x,newPosition.y,_move.z),Time.deltaTime * 2);
			}
		} else if(_allowMove) {

			float speed = 1;

			if(_somersault > 0) {
				speed = 0.5f;
			}

			if(newPosition.x < _move.x) {
				newPosition.x += Time.deltaTime * _distance * speed;
				if(newPosition.x > _move.x) {
					newPosition.x = _move.x;
				}
			}

			if(newPosition.z < _move.z) {
				newPosition.z += Time.deltaTime * _distance * speed;
				if(newPosition.z > _move.z) {
					newPosition.z = _move.z;
				}
			}

			if(newPosition.x > _move.x) {
				newPosition.x -= Time.deltaTime * _distance * speed;
				if(newPosition.x < _move.x) {
					newPosition.x = _move.x;
				}
			}

			if(newPosition.z > _move.z) {
				newPosition.z -= Time.deltaTime * _distance * speed;
				if(newPosition.z < _move.z) {
					newPosition.z = _move.z;
				}
			}
		}

		if(_velocityChangeDelay > 0) {
			// A fall lowers the counter and a rise raises it. From 6, a net drop past 6 units
			// makes it negative: the fall limit becomes -2, the parachute shows, and zero stops
			// further checks.
			_velocityChangeDelay += newPosition.y - _rigidbody.transform.localPosition.y;

			if (_velocityChangeDelay < 0) {
				_maxVelocity = _parachuteVelocity;
				_velocityChangeDelay = 0;
				_parachuete.gameObject.SetActive(true);
				SoundManager.current.PlayParachuteOpenSound();
			}
		}

		_rigidbody.transform.localPosition = newPosition;
		_rigidbody.transform.rotation      = Quaternion.Lerp(_rigidbody.transform.rotation,Quaternion.Euler(_rotation),Time.deltaTime * 15);

		// At 460 degrees per second a 360 spin lasts about 0.78 s, tipping the body around x.
		if(_somersault > 0) {
			_somersault -= 460 * Time.deltaTime;
			_rotation.x -= 460 * Time.deltaTime;
		} else {
			_somersault = 0;
			_rotation.x = 0;
		}

		// Falling faster than 10 squashes y scale at 4 per second to about 0.7; rising restores it
		// at 3 per second, capped at 1.
		if(velocity.y < - 10) {
			Vector3 scale = _rigidbody.transform.localScale;
			if(scale.y > 0.7f) {
				scale.y -= Time.deltaTime * 4;
			}
			_rigidbody.transform.localScale = scale;
		}

		if(velocity.y > 0) {
			Vector3 scale = _rigidbody.transform.localScale;
			if(scale.y < 1) {
				scale.y += Time.deltaTime * 3;
			}
			if(scale.y > 1) {
				scale.y = 1;
			}
			_rigidbody.transform.localScale = scale;
		}

		if(_parachuete && _parachuete.gameObject.activeSelf) {
			if (_closeParachute) {
				_parachuete.localScale -= new Vector3(20,20,20) * Time.deltaTime;
				if (_parachuete.localScale.x < 0.1f) {
					_closeParachute = false;
					_parachuete.gameObject.SetActive(false);
				}
			} else if (_parachuete.localScale.x < 3f) {
				_parachuete.localScale += new Vector3(20,20,20) * Time.deltaTime;
			}
		}
	}

	void LateUpdate() {
		if(!IsMe) return;

		if(_cameraFollow) {
			// Height is the bunny's y, capped at the last landed block's y, plus the offset, and
			// never above the current camera, so the camera only descends. Bunny at 5, block at 4,
			// offset 10: 14, unless the camera is already lower.
			float _yPosition = Mathf.Clamp(_myTransform.position.y, -1000, _MaxCameraYPosition) + this._cameraOffset.y;

			if(_yPosition > _camera.position.y) {
				_yPosition = _camera.position.y;
			}

			_camera.position = new Vector3 (_myTransform.position.x + this._cameraOffset.x, _yPosition, _myTransform.position.z + this._cameraOffset.z);

			_cameraLastYPosition = _camera.position.y;
		}
	}

	void OnCollisionEnter(Collision other) {
		var _object = other.gameObject;
		Transform _transform = _object.transform;

		// Any landing block caps the camera height, closes the parachute and lets the local bunny
		// glide.
		if (_object.tag == "Land" || _object.tag == "Rock" || _object.tag == "Spring" || _object.tag == "Mud" || _object.tag == "Speed") {
			_maxVelocity = -15;
			_MaxCameraYPosition = _transform.position.y;

			_closeParachute = true;
			_oldPosition = _myTransform.position;

			_allowMove = true;

			// The broadcast must come before the tag handlers below clear _nextMove.
			if (IsMe) {
				// Only the local player broadcasts, and an idle hop only from land, the one block
				// that takes it; a spring target is two blocks away, matching the doubled move below.
				if (_nextMove != Vector3.zero || (this.dropJump && _object.tag == "Land")) {
		        	if (_object.tag == "Spring") {
						SendJump (_nextMove, _transform.position + _nextMove*2);
		        	} else {
						SendJump (_nextMove, _transform.position + _nextMove);
		        	}
				}
			}
		}

		if (_object.tag == "Fire") {
			IsDead = true;
			Multiplayer.current.OnCubeDestroy(1,_myTransform.position);
			Multiplayer.current.OnDeathEnter(_myTransform.position,IsMe);
			Destroy(gameObject);
		}

		// With a pending move or an armed drop, the local target is block plus _nextMove and the
		// remote target is the received position; the block is hidden. Without one, a small bounce
		// of 5 keeps the bunny on it.
		if(_object.tag == "Land") {
			if(_nextMove != Vector3.zero || this.dropJump) {

				if(IsMe) {
					_move = _transform.position + _nextMove;
				} else {
					_move = _nextMove;
				}

				Multiplayer.current.OnCubeDestroy(0,_transform.position);
				_object.SetActive(false);
				velocity.y = jump;

				_nextMove = Vector3.zero;
				this.dropJump = false;
			} else velocity.y = 5;
		}

		if(_object.tag == "Rock") {
			// Unlike land, an idle drop only moves remote bunnies here, and a rock leaves a new
			// block at its own local position.
			if(_nextMove != Vector3.zero || (!IsMe && this.dropJump)) {

				if(IsMe) {
					_move = _transform.position + _nextMove;
				} else {
					_move = _nextMove;
					this.dropJump = false;
				}

				velocity.y = jump;

				Multiplayer.current.OnCubeDestroy(2,_transform.position);
				Multiplayer.current.AddBlock(0, _transform.localPosition, true, false);
				_object.SetActive(false);
				_nextMove = Vector3.zero;
			} else velocity.y = 5;
		}

		if(_object.tag == "Spring") {
			// The local target lies two blocks away; the bunny takes a higher jump and a
			// somersault while the spring wobbles and then disappears.
			if(_nextMove != Vector3.zero || (!IsMe && this.dropJump)) {
				if(IsMe) {
					_move = _transform.position + _nextMove * 2;
				} else {
					_move = _nextMove;
					this.dropJump = false;
				}

				velocity.y = SpringJump;
				StartCoroutine(BounceSpring(other.gameObject));

				_somersault = 360;

				SoundManager.current.PlaySpringSound();
				_nextMove = Vector3.zero;
			} else velocity.y = 5;
		}

		// Taken after any target change. Body at (0,1,0) and target (1,0,0) give about 1.41 units
		// per second on each moving axis.
		_distance = Vector3.Distance(_rigidbody.transform.localPosition, _move);
	}

	void OnTriggerEnter(Collider other) {
		// Death re-arms the parachute with an 11-unit fall, cancels its closing and stops camera
		// follow.
		if(other.gameObject.tag == "Death") {
			_closeParachute      = false;
			_velocityChangeDelay = 11f;
			IsDead               = true;
			Multiplayer.current.OnDeathEnter(_myTransform.position,IsMe);

			_cameraFollow = false;
		}

		if(other.gameObject.tag == "Coin") {
			Multiplayer.current.OnCoinCollect(other.transform.position,IsMe);
			other.gameObject.SetActive(false);
		}

		// Entering mud stops vertical motion, so the weak mud gravity then sinks the bunny slowly
		// until taps lift it out.
		if(other.gameObject.tag == "Mud") {
			SoundManager.current.PlayMudFallSound();
			other.gameObject.GetComponent<Splash>().DoSplash();
			velocity.y = 0;
			_closeParachute = true;
			_isInMud = true;
			_mud = other;
		}
	}

	void OnTriggerStay(Collider other) {
		// Only the local bunny tracks whether it sits high enough (above 0.45) to jump out.
		if(!IsMe) return;

		if(other.gameObject.tag == "Mud") {
			_isInMud = true;
			if(_rigidbody.position.y - other.transform.position.y > 0.45f) {
				_canJumpOut = true;
			} else {
				_canJumpOut = false;
			}
			_mud     = other;
		}
	}

	void OnTriggerExit(Collider other) {
		if(other.gameObject.tag == "Mud") {
			_mud     = null;
			_isInMud = false;
		}
	}

	/// <summary>
	/// Five wobbles, each raising the top 0.02 per frame for 8-i frames and lowering it the same,
	/// so it ends where it began; 60 frames in all, with the rise shrinking from 0.16 to 0.08, then
	/// the spring is hidden.
	/// </summary>
	IEnumerator BounceSpring(GameObject spring) {
		GameObject springTop = spring.transform.Find("Top").gameObject;
		for(var i = 0; i < 5; i++) {
			for(var j = i; j < 8; j++) {
				springTop.transform.position += new Vector3(0,0.02f,0);
				yield return null;
			}

			for(var j = i; j < 8; j++) {
				springTop.transform.position -= new Vector3(0,0.02f,0);
				yield return null;
			}
		}

		Multiplayer.current.OnCubeDestroy(3,spring.transform.position);

		spring.SetActive(false);

		yield return null;
	}
}
