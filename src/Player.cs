/*
 * Controls an arrow-key character that hops across blocks. Update reads input, queuing the next
 * direction and heading and handling jumps out of mud. FixedUpdate applies gravity, slides the
 * body toward the landing target, turns it, runs the spring flip and squashes or stretches it.
 * Collisions with tagged blocks set that target and the launch speed, notify GameManager and
 * usually destroy the block, while mud triggers lower gravity until the body rises high enough to
 * escape. Springs send the body two cells ahead while a coroutine bobs their top part before
 * removing them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Player : MonoBehaviour {
    private Transform _myTransform;
    private Rigidbody _rigidbody;
    /// <summary>
    /// Only y is integrated; x and z stay zero, so horizontal travel comes from the slide toward
    /// _move alone.
    /// </summary>
    private Vector3 velocity = Vector3.zero;

    private float gravity = -29.8f;
    private float mudGravity = -2f;
    private float jump = 14;
    private float mudJump = 2;
    private float SpringJump = 18;

    /// <summary>
    /// Queued hop direction, one unit on x or z, used only when a collision or mud escape sets
    /// _move.
    /// </summary>
    private Vector3 _nextMove = new Vector3(0, 0, -1);
    private Vector3 _move = Vector3.zero;
    private Vector3 _rotation = Vector3.zero;
    private float _somersault;
    /// <summary>
    /// Gap to _move at the last collision; sliding at 0.8 times it per second makes every hop take
    /// about 1.25 s horizontally.
    /// </summary>
    private float _distance;
    private bool _isInMud;
    private bool _canJumpOut = false;

    private Collider _mud;

    void Awake()
    {
        _myTransform = transform;
        _rigidbody = GetComponent<Rigidbody>();
    }

	// Update is called once per frame
	void Update () {
        // Arrows change the queued direction and heading at once, but movement follows only after
        // the next bounce.
        if (Input.GetKeyDown(KeyCode.RightArrow)) {
            _nextMove = new Vector3(1, 0, 0);
            _rotation.y = -90;
        }
        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            _nextMove = new Vector3(-1, 0, 0);
            _rotation.y = 90;
        }
        if (Input.GetKeyDown(KeyCode.UpArrow))
        { 
            _nextMove = new Vector3(0, 0, 1);
            _rotation.y = 180;
        }
        if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            _nextMove = new Vector3(0, 0, -1);
            _rotation.y = 0;
        }

        // Space acts only while in mud, where it either escapes or gives a small kick.
        if (Input.GetKeyDown(KeyCode.Space) && _isInMud && _mud != null)
        {
            if (_canJumpOut)
            {
                // Target is measured from the mud cell; mud state is cleared by hand as the mud is
                // destroyed.
                _move = _mud.transform.position + _nextMove;
                GameManager.current.OnCubeDestroy(4, _mud.transform.position);
                Destroy(_mud.gameObject);
                _mud = null;
                _isInMud = false;
                velocity.y = jump;
            }
            else
            {
                // Each press adds 2, which mud gravity of -2 per second removes within one second.
                velocity.y += mudJump;
            }
        }
    }

	/// <summary>
	/// On the physics step Time.deltaTime reads the fixed step, so gravity and sliding advance
	/// evenly whatever the frame rate, while key presses stay in Update where GetKeyDown is read
	/// per rendered frame.
	/// </summary>
	void FixedUpdate () {
        if (_isInMud)
        {
            velocity += new Vector3(0, mudGravity, 0) * Time.deltaTime;
        }
        else
        {
            velocity += new Vector3(0, gravity, 0) * Time.deltaTime;
        }


        // Gravity moves y; x and z then step toward _move and clamp to it. Example: _distance 2
        // and a 0.02 s step give 2 × 0.8 × 0.02 = 0.032 per axis.
        Vector3 endPos = _rigidbody.transform.position + velocity * Time.deltaTime;

        if (endPos.x < _move.x)
        {
            endPos.x += Time.deltaTime * _distance * 0.8f;
            if (endPos.x > _move.x) endPos.x = _move.x;
        }
        if (endPos.z < _move.z)
        {
            endPos.z += Time.deltaTime * _distance * 0.8f;
            if (endPos.z > _move.z) endPos.z = _move.z;
        }
        if (endPos.x > _move.x)
        {
            // Follows the increasing checks, so an axis already clamped onto _move is skipped.
            endPos.x -= Time.deltaTime * _distance * 0.8f;
            if (endPos.x < _move.x) endPos.x = _move.x;
        }
        if (endPos.z > _move.z)
        {
            endPos.z -= Time.deltaTime * _distance * 0.8f;
            if (endPos.z < _move.z) endPos.z = _move.z;
        }

        _rigidbody.transform.position = endPos;
        _rigidbody.transform.rotation = Quaternion.Lerp(_rigidbody.transform.rotation,  Quaternion.Euler(_rotation), Time.deltaTime * 15);
        // A spring flip of 360 degrees runs down at 460 per second, about 0.78 s, turning x with
        // it.
        if (_somersault > 0)
        {
            _somersault -= 460 * Time.deltaTime;
            _rotation.x -= 460 * Time.deltaTime;
        }
        else
        {
            _somersault = 0;
            _rotation.x = 0;
        }

        // Falling faster than -10 squashes y toward 0.6; any upward speed restores it at 3 per
        // second, capped at 1.
        if (velocity.y < -10)
        {
            Vector3 scale = _rigidbody.transform.localScale;
            if (scale.y > 0.6f) scale.y -= Time.deltaTime * 2;
            _rigidbody.transform.localScale = scale;
        }
        if (velocity.y > 0)
        {
            Vector3 scale = _rigidbody.transform.localScale;
            if (scale.y < 1f) scale.y += Time.deltaTime * 3;
            if (scale.y > 1f) scale.y = 1;
            _rigidbody.transform.localScale = scale;
        }
        
    }

    void OnCollisionEnter(Collision other)
    {
        // Each object carries one tag, so only one of the branches below can match.
        GameObject _other = other.gameObject;
        if (other.gameObject.tag == "Land")
        {
            _move = _other.transform.position + _nextMove;
            GameManager.current.OnCubeDestroy(0, _other.transform.position);
            Destroy(other.gameObject);
            velocity.y = jump;
        }
        else if (other.gameObject.tag == "Spring")
        {
            // Spring hops target two cells ahead with a higher launch, and the spring stays until
            // BounceSpring ends.
            _move = _other.transform.position + (_nextMove *2);
            velocity.y = SpringJump;
            StartCoroutine(BounceSpring(other.gameObject));
            _somersault = 360;
        }
        else if (other.gameObject.tag == "Fire")
        {
            // Uses this body's position, since the fire block is not destroyed.
            GameManager.current.OnCubeDestroy(1, _myTransform.position);
            GameManager.current.OnDeath(4);
            Destroy(gameObject);
        }
        if (other.gameObject.tag == "Speed")
        {
            _move = _other.transform.position + _nextMove;
            velocity.y = jump;
            // Time scale is global, so each Speed block speeds the whole game by a further 0.5.
            Time.timeScale += 0.5f;
            GameManager.current.OnCubeDestroy(5, other.transform.position);
            Destroy(other.gameObject);
        }
        if (other.gameObject.tag == "Rock")
        {
            _move = _other.transform.position + _nextMove;
            velocity.y = jump;
            GameManager.current.OnCubeDestroy(2, other.transform.position);
            GameManager.current.AddBlock(0, other.transform.position, true);
            Destroy(other.gameObject);
        }

        if (other.gameObject.tag == "Death")
        {
            GameManager.current.OnDeath(1);
        }

        // Runs for every contact, so even contacts that keep _move refresh the slide speed.
        _distance = Vector3.Distance(_rigidbody.transform.position, _move);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Mud")
        {
            (other.gameObject.GetComponent("Splash") as Splash).DoSplash();
            // Entering mud zeroes vertical speed so weak mud gravity starts from rest.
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
            // Escape is allowed only while the body is more than 0.9 above the mud's center.
            if (_rigidbody.position.y - other.transform.position.y > 0.9f)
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

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Mud")
        {
            _mud = null;
            _isInMud = false;
        }
    }

    private IEnumerator BounceSpring(GameObject spring)
    {
        // Only the child named Top bobs; the spring's base stays put.
        GameObject springTop = spring.transform.Find("Top").gameObject;
        // Five bobs of 8 − i frames up and 8 − i down at 0.02 per frame shrink from 0.16 to 0.08,
        // ending where they began after 60 frames.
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

        GameManager.current.OnCubeDestroy(3, spring.transform.position);
        // Destroys the spring object passed in, taking Top with it.
        Destroy(spring);

        yield return null;
    }
}
