/*
 * Drives a keyboard-controlled character that hops from block to block. Keys choose the next
 * horizontal direction and heading, and each collision with a tagged block sets a new landing
 * target and an upward launch, usually removing the block through GameManager. Update applies
 * gravity, slides the body toward that target at a speed fixed when the target was set, turns it
 * toward the heading, and squashes or stretches it by vertical speed. Mud triggers switch to weak
 * gravity until the body is high enough to jump out. Springs launch further while a coroutine bobs
 * the spring and then removes it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OtherPlayer : MonoBehaviour {
    private Transform _myTransform;
    private Rigidbody _rigidbody;
    /// <summary>
    /// Only y is ever changed, so x and z stay zero and horizontal motion comes solely from the
    /// slide toward _move.
    /// </summary>
    private Vector3 velocity = Vector3.zero;

    private float gravity = -29.8f;
    private float mudGravity = -2f;
    private float jump = 14;
    private float mudJump = 2;
    private float SpringJump = 18;

    /// <summary>
    /// Direction of the next hop, one unit on x or z; it takes effect only when a collision or mud
    /// jump sets _move.
    /// </summary>
    private Vector3 _nextMove = new Vector3(0, 0, -1);
    private Vector3 _move = Vector3.zero;
    private Vector3 _rotation = Vector3.zero;
    /// <summary>
    /// Degrees of flip left after a spring; counting down at 460 per second, 360 lasts about 0.78
    /// s.
    /// </summary>
    private float _somersault;
    /// <summary>
    /// Gap from body to _move measured at the last collision; the slide runs at 0.8 times this per
    /// second, so any hop closes its horizontal gap in about 1.25 s.
    /// </summary>
    private float _distance;
    private bool _isInMud;
    private bool _canJumpOut;

    private Collider _mud;

    void Awake()
    {
        _myTransform = transform;
        _rigidbody = GetComponent<Rigidbody>();
    }

	// Update is called once per frame
	void Update () {
        // Keys only queue direction and heading; the body turns now but moves that way only after
        // its next bounce.
        if (Input.GetKeyDown(KeyCode.D)) {
            _nextMove = new Vector3(1, 0, 0);
            _rotation.y = -90;
        }
        if (Input.GetKeyDown(KeyCode.A))
        {
            _nextMove = new Vector3(-1, 0, 0);
            _rotation.y = 90;
        }
        if (Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.E))
        { 
            _nextMove = new Vector3(0, 0, 1);
            _rotation.y = 180;
        }
        if (Input.GetKeyDown(KeyCode.Z) || Input.GetKeyDown(KeyCode.X))
        {
            _nextMove = new Vector3(0, 0, -1);
            _rotation.y = 0;
        }

        if (Input.GetKeyDown(KeyCode.Space) && _isInMud && _mud != null)
        {
            // Set in OnTriggerStay once the body is more than 0.9 above the mud's center.
            if (_canJumpOut)
            {
                // The target is measured from the mud cell, and mud state is cleared here by hand
                // along with destroying the mud.
                _move = _mud.transform.position + _nextMove;
                GameManager.current.OnCubeDestroy(4, _mud.transform.position);
                Destroy(_mud.gameObject);
                _mud = null;
                _isInMud = false;
                velocity.y = jump;
            }
            else
            {
                // Adds 2 to vertical speed, which mud gravity of -2 per second takes back in one
                // second.
                velocity.y += mudJump;
            }
        }

        if (_isInMud)
        {
            velocity += new Vector3(0, mudGravity, 0) * Time.deltaTime;
        }
        else
        {
            velocity += new Vector3(0, gravity, 0) * Time.deltaTime;
        }


        // Gravity moves y; x and z then step toward _move on their own and are clamped to stop
        // exactly on it. Example: _distance 1.414 and a 0.02 s frame give a step of 1.414 × 0.8 ×
        // 0.02 ≈ 0.0226.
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
        // Runs after the increasing checks, so an axis already clamped to _move skips it.
        if (endPos.x > _move.x)
        {
            endPos.x -= Time.deltaTime * _distance * 0.8f;
            if (endPos.x < _move.x) endPos.x = _move.x;
        }
        if (endPos.z > _move.z)
        {
            endPos.z -= Time.deltaTime * _distance * 0.8f;
            if (endPos.z < _move.z) endPos.z = _move.z;
        }

        _rigidbody.transform.position = endPos;
        // A factor of 15 per second eases toward the heading and flip angle instead of snapping.
        _rigidbody.transform.rotation = Quaternion.Lerp(_rigidbody.transform.rotation,  Quaternion.Euler(_rotation), Time.deltaTime * 15);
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

        // Fast falls squash y scale toward 0.6 at 2 per second; rising restores it at 3 per
        // second, capped at 1; between -10 and 0 it is left alone.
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
        // A GameObject has one tag, so at most one branch here runs per contact.
        if (other.gameObject.tag == "Land")
        {
            _move = other.transform.position + _nextMove;
            velocity.y = jump;
            GameManager.current.OnCubeDestroy(0, other.transform.position);
            Destroy(other.gameObject);
        }
        else if (other.gameObject.tag == "Spring")
        {
            // Springs aim two cells ahead and launch higher; BounceSpring removes the spring
            // later.
            _move = other.transform.position + (_nextMove *2);
            velocity.y = SpringJump;
            StartCoroutine(BounceSpring(other.gameObject));
            _somersault = 360;
        }
        else if (other.gameObject.tag == "Fire")
        {
            // Reports at this body's position, since the fire block itself is not destroyed.
            GameManager.current.OnCubeDestroy(1, _myTransform.position);
            GameManager.current.OnDeath(4);
            Destroy(gameObject);
        }

        if (other.gameObject.tag == "Speed")
        {
            _move = other.transform.position + _nextMove;
            velocity.y = jump;
            // Time scale is global, so each Speed block speeds up the whole game by another 0.5.
            Time.timeScale += 0.5f;
            GameManager.current.OnCubeDestroy(5, other.transform.position);
            Destroy(other.gameObject);
        }
        if (other.gameObject.tag == "Rock")
        {
            _move = other.transform.position + _nextMove;
            velocity.y = jump;
            GameManager.current.OnCubeDestroy(2, other.transform.position);
            GameManager.current.AddBlock(0, other.transform.position, true);
            Destroy(other.gameObject);
        }

        if (other.gameObject.tag == "Death")
        {
            GameManager.current.OnDeath(1);
        }

        // Recomputed on every collision, so contacts that leave _move unchanged still refresh the
        // slide speed.
        _distance = Vector3.Distance(_rigidbody.transform.position, _move);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Mud")
        {
            (other.gameObject.GetComponent("Splash") as Splash).DoSplash();
            // Vertical motion stops on entry so weak mud gravity starts from rest.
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
        // Five bobs, each rising then falling 0.02 per frame for 8 − i frames: amplitudes shrink
        // from 0.16 to 0.08, the spring returns to its start, and the whole run takes 60 frames.
        for (int i = 0; i < 5; i++)
        {
            for (int j = i; j < 8; j++)
            {
                spring.transform.position += new Vector3(0, 0.02f, 0);
                yield return null;
            }
            for (int j = i; j < 8; j++)
            {
                spring.transform.position -= new Vector3(0, 0.02f, 0);
                yield return null;
            }
        }
        
        GameManager.current.OnCubeDestroy(3, spring.transform.position);
        // Destroying the parent removes the spring with it.
        Destroy(spring.transform.parent.gameObject);


        yield return null;
    }
}
