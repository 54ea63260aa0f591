/*
 * Moves a hopping character steered by the arrow keys. A key press only chooses the step and
 * facing for the next hop. Each collision with a tagged block sets the target cell _move and an
 * upward launch. Update then applies gravity, writes the position straight to the transform,
 * slides x and z toward _move, and animates turning, flipping and squashing. Mud triggers swap in
 * weak gravity and small jumps until the body rises high enough to hop out, and block effects and
 * death are reported to GameManager.current.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Bot : MonoBehaviour{
    private Transform _myTransform;
    private Rigidbody _rigidbody;
    
    /// <summary>
    /// Degrees of forward flip still to play; a spring landing sets it to 360 and Update spends 460
    /// per second, so a flip lasts about 0.78 seconds.
    /// </summary>
    private float _somersault=0;

    /// <summary>
    /// Only the y part is ever changed; horizontal motion comes from sliding toward _move instead.
    /// </summary>
    private Vector3 velocity=Vector3.zero;

    private float gravity=-29.8f;
    private float mudGravity=-2.0f;
    private float jump=14.0f;
    private float mudJump=2.0f;
    private float SpringJump=18.0f;

    /// <summary>
    /// Distance from the body to _move taken at the last collision; each axis slides at 0.8 times
    /// this per second, so longer hops move faster.
    /// </summary>
    private float _distance=0f;
    
    private bool _isInMud=false;
    /// <summary>
    /// Set only in OnTriggerStay, and true while the body is more than 0.9 above the mud object's
    /// position.
    /// </summary>
    private bool _canJumpOut=false;
    private Collider _mud;

    private Vector3 _nextMove=new Vector3(0, 0, -1);
    /// <summary>
    /// Target the body slides toward on x and z; its y is never used by the slide.
    /// </summary>
    private Vector3 _move=new Vector3(0, 0, 0);
    private Vector3 _rotation=new Vector3(0, 0, 0);

    void Awake(){
        _myTransform=transform;
        _rigidbody=GetComponent<Rigidbody>();
    }
    void Update(){
        // Key presses only store the step and the facing, and the step is used at the next
        // landing, so steering does not change a hop already under way.
        if(Input.GetKeyDown(KeyCode.RightArrow)){
            _nextMove=new Vector3(1, 0, 0);
            _rotation.y=-90;
        }
        if(Input.GetKeyDown(KeyCode.LeftArrow)){
            _nextMove=new Vector3(-1, 0, 0);
            _rotation.y=90;
        }
        if(Input.GetKeyDown(KeyCode.UpArrow)){
            _nextMove=new Vector3(0, 0, 1);
            _rotation.y=180;
        }
        if(Input.GetKeyDown(KeyCode.DownArrow)){
            _nextMove=new Vector3(0, 0, -1);
            _rotation.y=0;
        }
        // In mud, Space does one of two things. If the body is high enough, it destroys the mud
        // and hops to the cell beyond. Otherwise it adds 2 to upward speed, and this stacks with
        // each press.
        if(Input.GetKeyDown(KeyCode.Space) && _isInMud && _mud!=null){
            if(_canJumpOut){
                _move=_mud.transform.position+_nextMove;
                GameManager.current.OnCubeDestroy(4, _mud.transform.position);
                Destroy(_mud.gameObject);
                _mud=null;
                _isInMud=false;
                velocity.y=jump;
            }else{
                velocity.y+=mudJump;
            }
        }

        // Mud gravity is -2 against -29.8 outside, so a single press of Space from rest lifts the
        // body for about one second.
        if(_isInMud){
            velocity+=new Vector3(0, mudGravity, 0)*Time.deltaTime;
        }else{
            velocity+=new Vector3(0, gravity, 0)*Time.deltaTime;                    
        }

        Vector3 _newPosition=_rigidbody.transform.position+velocity*Time.deltaTime;    

        // Each axis steps toward _move by Time.deltaTime*_distance*0.8 and is clamped so it never
        // passes it; for example x 0.9, target 1, _distance 1 and a 0.02 s frame give 0.916.
        if(_newPosition.x<_move.x){
            _newPosition.x+=Time.deltaTime*_distance*.8f;
            if(_newPosition.x>_move.x){
                _newPosition.x=_move.x;
            }
        }
        if(_newPosition.z<_move.z){
            _newPosition.z+=Time.deltaTime*_distance*.8f;
            if(_newPosition.z>_move.z){
                _newPosition.z=_move.z;
            }
        }
        if(_newPosition.x>_move.x){
            _newPosition.x-=Time.deltaTime*_distance*.8f;
            if(_newPosition.x<_move.x){
                _newPosition.x=_move.x;
            }
        }
        if(_newPosition.z>_move.z){
            _newPosition.z-=Time.deltaTime*_distance*.8f;
            if(_newPosition.z<_move.z){
                _newPosition.z=_move.z;
            }
        }
        _rigidbody.transform.position=_newPosition;

        // Turns toward _rotation by a frame-dependent fraction, a quarter of the gap per frame at
        // 60 frames a second.
        _rigidbody.transform.rotation=Quaternion.Lerp(_rigidbody.transform.rotation, Quaternion.Euler(_rotation), Time.deltaTime*15);

        // _rotation.x follows the flip counter, and both reset to zero once it runs out, which
        // also clears any overshoot below zero.
        if(_somersault>0){
            _somersault-=460f*Time.deltaTime;
            _rotation.x-=460f*Time.deltaTime;
        }else{
            _somersault=0;
            _rotation.x=0;
        }

        // Squashes the body toward 0.6 height while falling faster than 10, and stretches it back
        // at 3 per second while rising, capped at 1.
        if(velocity.y<-10){
            Vector3 _newScale=_rigidbody.transform.localScale;
            if(_newScale.y>.6f){
                _newScale.y-=Time.deltaTime*2;
            }
            _rigidbody.transform.localScale=_newScale;
        }
        if(velocity.y>0){
            Vector3 _newScale=_rigidbody.transform.localScale;
            if(_newScale.y<1){
                _newScale.y+=Time.deltaTime*3;
            }
            if(_newScale.y>1){
                _newScale.y=1;
            }
            _rigidbody.transform.localScale=_newScale;
        }
    }

    /// <summary>
    /// Land, Spring and Fire are exclusive, while Speed, Rock and Death are checked separately;
    /// every collision, tagged or not, ends by recomputing _distance.
    /// </summary>
    void OnCollisionEnter(Collision other){
        if(other.gameObject.tag=="Land"){
            _move=other.transform.position+_nextMove;
            velocity.y=jump;
            GameManager.current.OnCubeDestroy(0, other.transform.position);
            Destroy(other.gameObject);
        }else if(other.gameObject.tag=="Spring"){
            // A spring sends the body two cells ahead with a higher launch and a full flip, and is
            // left for BounceSpring to remove later.
            _move=other.transform.position+_nextMove*2;
            velocity.y=SpringJump;
            StartCoroutine(BounceSpring(other.gameObject));
            _somersault=360;
        }else if(other.gameObject.tag=="Fire"){
            GameManager.current.OnCubeDestroy(1, _myTransform.position);
            GameManager.current.OnDeath(4);
            Destroy(gameObject);
        }

        if(other.gameObject.tag=="Speed"){
            _move=other.transform.position+_nextMove;
            velocity.y=jump;
            // Each Speed block adds 0.5 to the global time scale, which scales Time.deltaTime and
            // so every timed motion in Update.
            Time.timeScale+=.5f;
            GameManager.current.OnCubeDestroy(5, other.transform.position);
            Destroy(other.gameObject);
        }
        if(other.gameObject.tag=="Rock"){
            _move=other.transform.position+_nextMove;
            velocity.y=jump;
            GameManager.current.OnCubeDestroy(2, other.transform.position);
            GameManager.current.AddBlock(0, other.transform.position, true);
            Destroy(other.gameObject);
        }

        if(other.gameObject.tag=="Death"){
            GameManager.current.OnDeath(1);
        }

        _distance=Vector3.Distance(_rigidbody.transform.position, _move);
    }

    /// <summary>
    /// Entering mud cancels vertical speed, so the body sinks slowly under mud gravity instead of
    /// keeping its fall.
    /// </summary>
    private void OnTriggerEnter(Collider other) {
        if(other.gameObject.tag=="Mud"){
            other.gameObject.GetComponent<Splash>().DoSplash();
            velocity.y=0;
            _isInMud=true;
            _mud=other;
        }
    }
    private void OnTriggerStay(Collider other) {
        if(other.gameObject.tag=="Mud"){
            _isInMud=true;
            if((_rigidbody.position.y-other.transform.position.y)>.9f){
                _canJumpOut=true;
            }else{
                _canJumpOut=false;
            }
            _mud=other;
        }
    }
    private void OnTriggerExit(Collider other) {
        if(other.gameObject.tag=="Mud"){
            _mud=null;
            _isInMud=false;
        }
    }
    /// <summary>
    /// Bobs the spring top up and down five times, each cycle one frame shorter: 8+7+6+5+4 frames
    /// each way, 60 frames in all with no net change, then removes the spring.
    /// </summary>
    IEnumerator BounceSpring(GameObject spring){
        GameObject _top=spring.transform.Find("Top").gameObject;
        for(int j=0; j<5; j++){
            for(int i=j; i<8; i++){
                _top.transform.position+=new Vector3(0, .02f, 0);
                yield return null;
            }
            for(int i=j; i<8; i++){
                _top.transform.position-=new Vector3(0, .02f, 0);
                yield return null;
            }
        }
        GameManager.current.OnCubeDestroy(3, spring.transform.position);
        Destroy(spring);
        yield return null;
    }
}
