/*
 * Moves the player over a grid of bricks one cell per hop, integrating its own gravity and writing
 * localPosition directly in FixedUpdate. Update turns a swipe into the next one-cell direction,
 * and OnCollisionEnter uses it on landing. The brick's tag then decides whether the brick
 * disappears, how high the next jump goes and which cell _move targets. Trigger callbacks handle
 * the death zone and mud. LateUpdate makes the camera follow only downward and scrolls the clouds.
 * Brick removals and the end of a level are reported to PuzzleMode.current.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class PuzzlePlayer : MonoBehaviour
{
    public Camera MainCamera;
    public Transform _camera, _cloudCamera;
    public Transform _parachuete;
    /// <summary>
    /// Camera y from the previous LateUpdate, used to shift the clouds by how far the camera moved.
    /// </summary>
    float _cameraLastYPosition;

    public Transform[] Clouds;

    Transform _myTransform;
    /// <summary>
    /// Flip degrees still to play; while positive, horizontal speed is halved and the body rotates
    /// about x.
    /// </summary>
    float _somersault;
    Rigidbody _rigidbody;
    /// <summary>
    /// Distance to the target cell, measured at landing and used as the speed in units per second,
    /// so a one-cell straight hop takes about a second.
    /// </summary>
    float _distance;
    int bounces;
    bool _allowMove;
    /// <summary>
    /// Height of the last brick landed on; the camera never follows above this plus its offset.
    /// </summary>
    float _MaxCameraYPosition;
    bool IsLanded;
    Vector3 velocity = Vector3.zero;
    /// <summary>
    /// Applied to velocity.y each step; _maxVelocity caps the fall speed and becomes
    /// _parachuteVelocity once the parachute opens.
    /// </summary>
    float gravity = -29.8f;
    float _maxVelocity = -15;
    float _parachuteVelocity = -2f;
    float jump = 14;
    float SpringJump = 19;
    /// <summary>
    /// Direction of the last swipe, one unit along x or z; zero means no move is queued.
    /// </summary>
    Vector3 _nextMove = new Vector3(0, 0, 0);
    /// <summary>
    /// Target the player slides toward; only its x and z are used.
    /// </summary>
    Vector3 _move = Vector3.zero;
    /// <summary>
    /// Angles the body eases toward: y follows the swipe direction and x plays the flip.
    /// </summary>
    Vector3 _rotation = Vector3.zero;

    //Cameras
    bool _cameraFollow = true;
    /// <summary>
    /// Start position of the camera, added to the player's position each LateUpdate.
    /// </summary>
    Vector3 _cameraOffset = Vector3.zero;

    //Mud
    bool _isInMud = false;
    bool _canJumpOut = false;
    /// <summary>
    /// Weaker gravity inside mud, and the upward boost each tap adds while still sunk.
    /// </summary>
    float mudGravity = -2;
    float mudJump = 2;
    //swipe
    Vector2 _lastSwipePosition = Vector2.zero;
    bool _cancelSwipe;
    Collider _mud;

    bool _closeParachute;
    /// <summary>
    /// Downward travel, in units, left before the parachute opens; it starts at 12 and is reset to
    /// 9 at the death zone.
    /// </summary>
    float _velocityChangeDelay = 12;

    void Awake()
    {
        _myTransform = transform;
        _rigidbody = GetComponent<Rigidbody>();
        _move = _myTransform.localPosition;
        _move.y = 0;
        // Rounded so the first eased rotation keeps the model's starting yaw.
        _rotation.y = Mathf.RoundToInt(_myTransform.rotation.eulerAngles.y);

        if (_camera)
        {
            MainCamera = Camera.main;
            _cameraOffset = _camera.position;
            _cameraLastYPosition = _camera.position.y;
        }

    }


    void Update()
    {

        // A move of more than 10 pixels is reported as one swipe per touch, and that touch's
        // release is then ignored. A release with no swipe is a tap, which is only used to climb
        // out of mud.
        if (Input.touchCount == 1)
        {
            Touch touch0 = Input.GetTouch(0);
            if (touch0.phase == TouchPhase.Began)
            {
                _lastSwipePosition = touch0.position;
                _cancelSwipe = false;
            }
            if (touch0.phase == TouchPhase.Moved && !_cancelSwipe)
            {
                if (_cameraFollow)
                {
                    Vector2 swipe = (touch0.position - _lastSwipePosition).normalized;

                    float distance = Vector2.Distance(touch0.position, _lastSwipePosition);
                    if (distance > 10)
                    {
                        float angle = Mathf.Atan2(swipe.y, swipe.x) * Mathf.Rad2Deg;
                        OnSwipe(angle);
                        _cancelSwipe = true;
                    }
                }
            }
            if (touch0.phase == TouchPhase.Ended && _cameraFollow && !_cancelSwipe)
            {
                if (_isInMud && _mud != null)
                {
                    // Climbing out needs the player more than 0.45 above the mud's centre, as set
                    // in OnTriggerStay. The mud brick is then removed and the target becomes the
                    // cell next to it in the swiped direction; otherwise each tap adds mudJump
                    // upward.
                    if (_canJumpOut)
                    {
                        _move = _mud.transform.position + _nextMove;
                        PuzzleMode.current.OnCubeDestroy(4, _mud.transform.position);
                        _mud.gameObject.SetActive(false);
                        _mud = null;
                        _isInMud = false;
                        velocity.y = jump;
                    }
                    else
                    {
                        velocity.y += mudJump;
                    }
                }
            }
        }
    }


    /// <summary>
    /// Atan2 gives -180..180 degrees, counter-clockwise from screen right. The value is mapped to
    /// 0..360 and then flipped to clockwise. For example, an upward swipe gives 90, becomes 270 and
    /// moves +z, while a swipe to the right gives 0, becomes 360 and moves +x.
    /// </summary>
    void OnSwipe(float _angle)
    {

        if (_angle < 0)
        {
            _angle = 360 + _angle;
        }
        _angle = 360 - _angle;
        if (_angle > 10 && _angle < 100)
        {
            _nextMove = new Vector3(0, 0, -1);
            _rotation.y = 0;
        }
        else if (_angle >= 100 && _angle < 190)
        {
            _nextMove = new Vector3(-1, 0, 0);
            _rotation.y = 90;
        }
        else if (_angle >= 190 && _angle < 280)
        {
            _nextMove = new Vector3(0, 0, 1);
            _rotation.y = 180;
        }
        else
        {
            _nextMove = new Vector3(1, 0, 0);
            _rotation.y = -90;
        }

    }


    /// <summary>
    /// Time.deltaTime returns the fixed step inside FixedUpdate. Vertical speed stays between
    /// _maxVelocity and 100.
    /// </summary>
    void FixedUpdate()
    {
        if (_isInMud)
        {
            velocity += new Vector3(0, mudGravity, 0) * Time.deltaTime;
        }
        else
        {
            velocity += new Vector3(0, gravity, 0) * Time.deltaTime;
        }
        velocity.y = Mathf.Clamp(velocity.y, _maxVelocity, 100);//MaxVelocity

        Vector3 pos = _rigidbody.transform.localPosition + velocity * Time.deltaTime;
        // Movement starts only after the first landing. Each axis then moves toward _move and
        // stops exactly on it, so a hop with a flip takes about two seconds.
        if (_allowMove)
        {
            float velocityMultiply = 1;
            if (_somersault > 0)
            {
                velocityMultiply = 0.5f;
            }

            if (pos.x < _move.x)
            {
                pos.x += Time.deltaTime * _distance * velocityMultiply;
                if (pos.x > _move.x)
                {
                    pos.x = _move.x;
                }
            }
            if (pos.z < _move.z)
            {
                pos.z += Time.deltaTime * _distance * velocityMultiply;
                if (pos.z > _move.z)
                {
                    pos.z = _move.z;
                }
            }

            if (pos.x > _move.x)
            {
                pos.x -= Time.deltaTime * _distance * velocityMultiply;
                if (pos.x < _move.x)
                {
                    pos.x = _move.x;
                }
            }
            if (pos.z > _move.z)
            {
                pos.z -= Time.deltaTime * _distance * velocityMultiply;
                if (pos.z < _move.z)
                {
                    pos.z = _move.z;
                }
            }


        }

        // Downward movement subtracts from the count and upward movement adds back. After 12 net
        // units of fall, or 9 after the death zone, the fall cap becomes -2 and the parachute
        // opens.
        if (_velocityChangeDelay > 0)
        {
            _velocityChangeDelay += pos.y - _rigidbody.transform.localPosition.y;
            if (_velocityChangeDelay < 0)
            {
                _maxVelocity = _parachuteVelocity;
                _velocityChangeDelay = 0;
                _parachuete.gameObject.SetActive(true);
                SoundManager.current.PlayParachuteOpenSound();
            }
        }

        _rigidbody.transform.localPosition = pos;
        // A factor of 15 × delta eases the rotation instead of snapping it.
        _rigidbody.transform.rotation = Quaternion.Lerp(_rigidbody.transform.rotation, Quaternion.Euler(_rotation), Time.deltaTime * 15);

        //movement
        if (_somersault > 0)
        {
            // At 460 degrees per second, a 360-degree flip lasts about 0.78 s.
            _somersault -= 460f * Time.deltaTime;
            _rotation.x -= 460f * Time.deltaTime;
        }
        else
        {
            _somersault = 0;
            _rotation.x = 0;
        }





        // Squashes the model toward 70% height while falling faster than 10, and restores it to
        // full height while rising.
        if (velocity.y < -10)
        {
            Vector3 scale = _rigidbody.transform.localScale;
            if (scale.y > 0.7f)
            {
                scale.y -= Time.deltaTime * 4;
            }
            _rigidbody.transform.localScale = scale;
        }
        if (velocity.y > 0)
        {
            Vector3 scale = _rigidbody.transform.localScale;
            if (scale.y < 1)
            {
                scale.y += Time.deltaTime * 3;
            }
            if (scale.y > 1)
            {
                scale.y = 1;
            }
            _rigidbody.transform.localScale = scale;
        }

        if (_parachuete)
        {
            if (_parachuete.gameObject.activeSelf)
            {
                // The parachute grows to scale 3 while open; after a landing it shrinks at the
                // same rate and hides below 0.1.
                if (_closeParachute)
                {
                    _parachuete.localScale -= new Vector3(20, 20, 20) * Time.deltaTime;
                    if (_parachuete.localScale.x < 0.1f)
                    {
                        _closeParachute = false;
                        _parachuete.gameObject.SetActive(false);
                    }
                }
                else
                {
                    if (_parachuete.localScale.x < 3)
                    {
                        _parachuete.localScale += new Vector3(20, 20, 20) * Time.deltaTime;
                    }
                }
            }
        }

    }

    void LateUpdate()
    {
        if (_cameraFollow)
        {
            // Height tracks the player but is capped at the last landed brick and can never rise,
            // so upward hops leave the camera still.
            float newCameraHeight = Mathf.Clamp(_myTransform.position.y, -1000, _MaxCameraYPosition) + _cameraOffset.y;
            if (newCameraHeight > _camera.position.y)
            {
                newCameraHeight = _camera.position.y;
            }
            _camera.position = new Vector3(_myTransform.position.x + _cameraOffset.x, newCameraHeight, _myTransform.position.z + _cameraOffset.z);


            float movedWithCamera = _camera.position.y - _cameraLastYPosition;
            for (int i = 0; i < Clouds.Length; i++)
            {
                // Clouds move against the camera's motion; larger clouds move less per unit. Any
                // cloud above y = 7 drops 10 units so the clouds loop.
                Clouds[i].position -= new Vector3(0, movedWithCamera, 0) * (0.1f / Clouds[i].localScale.x);
                if (Clouds[i].position.y > 7)
                {
                    Clouds[i].position += new Vector3(0, -10, 0);

                }
            }
            _cameraLastYPosition = _camera.position.y;


        }

    }


    /// <summary>
    /// Landing on any standable brick allows movement, resets the fall cap to -15, raises the
    /// camera ceiling to this brick and closes the parachute.
    /// </summary>
    void OnCollisionEnter(Collision other)
    {
        GameObject hit = other.gameObject;
        Transform t = hit.transform;

        if (other.gameObject.tag == "Land" || other.gameObject.tag == "Rock" || other.gameObject.tag == "Spring" || other.gameObject.tag == "Mud" || other.gameObject.tag == "Speed")
        {
            _allowMove = true;
            _maxVelocity = -15;
            _MaxCameraYPosition = t.position.y;
            _closeParachute = true;
            // On the last non-fire brick, the brick is removed and the player bounces high with a
            // flip and no target, dropping straight to the death zone, which then counts as a win.
            if (PuzzleMode.current.GetBricksCount() == 1)
            {
                PuzzleMode.current.OnCubeDestroy(0, t.position);
                hit.SetActive(false);
                velocity.y = SpringJump;
                _nextMove = Vector3.zero;
                _somersault = 360f;

                IsLanded = false;
                return;
            }
        }


        // With a swipe queued, the land brick pops and the player jumps toward the next cell;
        // without one, a bounce of 5 keeps it in place.
        if (other.gameObject.tag == "Land")
        {
            if (_nextMove != Vector3.zero)
            {
                _move = t.position + _nextMove;
                PuzzleMode.current.OnCubeDestroy(0, t.position);
                hit.SetActive(false);

                velocity.y = jump;
                _nextMove = Vector3.zero;
                IsLanded = false;
            }
            else
            {
                velocity.y = 5f;
                IsLanded = true;
            }





        }
        // Fire ends the level as a loss and destroys the player object.
        if (other.gameObject.tag == "Fire")
        {
            PuzzleMode.current.OnCubeDestroy(1, _myTransform.position);
            PuzzleMode.current.OnGameOver(false);
            //When player dies, we destroy him
            Destroy(this.gameObject);
        }
        // A rock is not simply removed: a land brick of type 0 replaces it at the same local
        // position, so clearing it takes two hops.
        if (other.gameObject.tag == "Rock")
        {
            if (_nextMove != Vector3.zero)
            {
                _move = t.position + _nextMove;


                velocity.y = jump;

                PuzzleMode.current.OnCubeDestroy(2, t.position);
                PuzzleMode.current.AddBlock(0, hit.transform.localPosition, true);


                hit.SetActive(false);
                _nextMove = Vector3.zero;
                IsLanded = false;
            }
            else
            {
                velocity.y = 5f;
                IsLanded = true;
            }
        }
        if (other.gameObject.tag == "Spring")
        {
            if (_nextMove != Vector3.zero)
            {
                // A spring jumps two cells with the higher SpringJump and a flip, and BounceSpring
                // removes the spring after its animation.
                _move = t.position + (_nextMove * 2);


                velocity.y = SpringJump;
                StartCoroutine(BounceSpring(other.gameObject));
                _somersault = 360f;
                SoundManager.current.PlaySpringSound();
                _nextMove = Vector3.zero;
                IsLanded = false;
            }
            else
            {
                velocity.y = 5f;
                IsLanded = true;
            }
        }
        // Speed never checks or clears _nextMove, so with none queued the target is the brick
        // itself. Each hit adds 0.5 to Time.timeScale, which PuzzleMode.Start resets to 1.
        if (other.gameObject.tag == "Speed")
        {
            _move = t.position + _nextMove;


            velocity.y = jump;
            Time.timeScale += 0.5f;
            PuzzleMode.current.OnCubeDestroy(5, t.position);
            hit.SetActive(false);

        }


        //Distance Calculation
        _distance = Vector3.Distance(_rigidbody.transform.localPosition, _move);
    }

    /// <summary>
    /// The death zone stops camera following, which also blocks swipes, resets the parachute
    /// countdown to 9 and lets PuzzleMode decide the result.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Death")
        {

            IsLanded = false;
            _closeParachute = false;
            _velocityChangeDelay = 9;
            _cameraFollow = false;
            PuzzleMode.current.OnDeathEnter(_myTransform.position);


        }
        if (other.gameObject.tag == "Mud")
        {
            SoundManager.current.PlayMudFallSound();
            other.gameObject.GetComponent<Splash>().DoSplash();
            // Entering mud zeroes vertical speed so the weaker mud gravity takes over.
            velocity.y = 0;
            _isInMud = true;
            _mud = other;
        }

    }
    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "Mud")
        {
            _isInMud = true;
            if ((_rigidbody.position.y - other.transform.position.y) > 0.45f)
            {
                _canJumpOut = true;
            }
            else
            {
                _canJumpOut = false;
            }
            _mud = other;
        }
    }

    /// <summary>
    /// Leaving the mud restores normal gravity and drops the reference that taps use.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Mud")
        {
            _mud = null;
            _isInMud = false;
        }
    }

    /// <summary>
    /// Pumps the spring top up and down five times with shrinking strokes. Pass i moves 8 − i
    /// frames of 0.02 up and then down, which is 8, 7, 6, 5 and 4 frames. After that, the spring is
    /// reported as destroyed and hidden.
    /// </summary>
    IEnumerator BounceSpring(GameObject spring)
    {
        GameObject springTop = spring.transform.Find("Top").gameObject;
        for (int i = 0; i < 5; i++)
        {
            for (int j = i; j < 8; j++)
            {
                springTop.transform.position += new Vector3(0, 0.02f, 0);
                yield return null;
            }
            for (int j = i; j < 8; j++)
            {
                springTop.transform.position -= new Vector3(0, 0.02f, 0);
                yield return null;
            }
        }
        PuzzleMode.current.OnCubeDestroy(3, spring.transform.position);
        spring.SetActive(false);
        yield return null;
    }


}
