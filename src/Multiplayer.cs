/*
 * Runs one multiplayer round. Start connects through Leaderboards.current, and a successful room
 * result in OnRoomConnected starts SpawnLevel. SpawnLevel records the participants in users,
 * broadcasts this player's character and lets the first listed participant pick an arena. It then
 * waits up to 10 seconds for OnMessageReceived to set _arenaLevel, builds the 13 by 13 grid and
 * spawns a bunny per participant. During play the public handlers swap and tint pooled bricks,
 * play effects and count coins. When this player dies, _OnDeath ranks it by how many other bunnies
 * are already dead, pays coins and crowns and switches Update to waiting for a restart tap.
 */
using System.Collections;
using System.Collections.Generic;
using Elreno.Adrotator;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class Multiplayer : MonoBehaviour{
    
	/// <summary>
	/// Points to the last instance whose Awake ran.
	/// </summary>
	public static Multiplayer current;
	public Transform GameCamera;
	/// <summary>
	/// Parent of every placed brick and coin; it is a new empty object made in Awake.
	/// </summary>
	private Transform _levelsTransform;
	
    public GameObject HomeButton;
    public GameObject FireworksEffect;

    public GameObject CoinsIcon;
    public Text CoinsCounter;

    public GameObject TitleObject;

    public GameObject Dialogue;
    public Text DialogueText;
    public GameObject DialogueLoadingImage;
    public RectTransform DialogueLoading;
    

    public GameObject SurviveText;
    public GameObject Results;
    public Text ResultPlace;
    public GameObject Prize;

    public GameObject TapToRestartObject;
    public Text TapToRestartText;

    public GameObject PlayerPrefab;
    MultiPlayerBunny _self;

    /// <summary>
    /// Once set, Update only watches for the restart tap and no longer spins the loading image.
    /// </summary>
    bool TapToRestart=false;
    bool _cancelTap=false;
    /// <summary>
    /// Set when the app pauses; OpenFacebookPage clears it and then reads it to tell whether the
    /// first link left the app.
    /// </summary>
    bool _didLeftApp;

	public GameObject RateButton;
    public GameObject LikeButton;
    public GameObject LeaderboardsButton;

    public GameObject[] Crowns;
    public GameObject Crown;

    /// <summary>
    /// Camera position at load, used as an offset: it is added to this player's spawn point, and
    /// subtracted to get how far the camera has moved.
    /// </summary>
    Vector3 _cameraOffset=Vector3.zero;
    /// <summary>
    /// Bunnies of the other participants only, since this player's bunny is never added; used for
    /// ranking and for routing jump messages.
    /// </summary>
    List<MultiPlayerBunny> players = new List<MultiPlayerBunny>();
    List<MultiplayerUser> users = new List<MultiplayerUser>();

	List<Transform> bricks=new List<Transform>();
	/// <summary>
	/// Zero means the arena is not known yet; only OnMessageReceived sets it to a real value.
	/// </summary>
	int _arenaLevel;


	void Awake () {
        current=this;
		Time.timeScale=1.0f;

		GameObject empty=new GameObject();
        _levelsTransform=empty.transform;

        _cameraOffset=GameCamera.position;
    }

    void Start(){
		Dialogue.SetActive(true);
		DialogueLoadingImage.SetActive(true);
        DialogueText.text="Connecting...";
		
        StartMultiPlayer();
        CoinsCounter.text=SessionManager.current.Coins.ToString();
    }
    void Update(){
		if(Input.GetKeyDown(KeyCode.Escape)){
			if(HomeButton.activeInHierarchy){
                OnHomeButtonPressed();
            }
		}
		if(TapToRestart){
            // Exactly one touch counts; a touch that began over a UI element is ignored so that
            // buttons shown with the results do not also restart.
            if (Input.touchCount == 1) {
                Touch _touch = Input.GetTouch(0);
                if (_touch.phase == TouchPhase.Began) {
                    _cancelTap=false;
                    if(EventSystem.current.IsPointerOverGameObject(_touch.fingerId)){
                        _cancelTap=true;
                    }
                }

                if(_touch.phase==TouchPhase.Ended && !_cancelTap){
                    RestartMultiplayer();
                }
            }
			return;
		}

		if(!DialogueLoadingImage.activeInHierarchy){
			return;
		}
		// Turns the loader by one degree per frame, so its speed follows the frame rate.
		DialogueLoading.Rotate(new Vector3(0,0,-1.0f));
	}

    void OnApplicationPause(bool pauseStatus) {
        if(pauseStatus==true){
            _didLeftApp=true;
        }
    }

	void StartMultiPlayer(){
        HomeButton.SetActive(false);
        Leaderboards.current.Connect((bool result)=>{
			if(result){
                Leaderboards.current.MultiplayerConnect();
            }else{
                DialogueText.text="Connection Failed!";
                DialogueLoadingImage.SetActive(false);
            }
        });
	}

    public void OnRoomConnected(bool result){
        if(result){
            HomeButton.SetActive(false);
            StartCoroutine(SpawnLevel());
        }else{
            // Shared by a failed room join and the arena timeout in SpawnLevel: shows a retry
            // prompt and enables tap-to-restart.
            HomeButton.SetActive(true);
			Dialogue.SetActive(true);
			DialogueText.gameObject.SetActive(true);
            TapToRestartObject.SetActive(true);
            TapToRestart=true;
            DialogueText.text="Connection Failed!";
            TapToRestartText.text="Tap to Retry";
            DialogueLoadingImage.SetActive(false);
            Leaderboards.current.LeaveRoom();
        }
    }

    /// <summary>
    /// Reloading the scene makes Awake and Start run again, so every field starts fresh.
    /// </summary>
    public void RestartMultiplayer(){
        Leaderboards.current.LeaveRoom();
        SceneManager.LoadScene("MultiPlayer");
    }

	public void OnHomeButtonPressed(){
		SoundManager.current.PlayButtonTapSound();
        Leaderboards.current.OnMultiplayerCancel();
        Leaderboards.current.LeaveRoom();
        SceneManager.LoadScene("Menu");
	}

    IEnumerator SpawnLevel(){
        players = new List<MultiPlayerBunny>();
        users = new List<MultiplayerUser>();

		int _width=13;
		int _length=13;
		_arenaLevel=0;

        string _myId=Leaderboards.current.GetSelfPlayerId();
        List<string> participants=Leaderboards.current.GetPlayersIds();
        // Each participant gets a user entry with zero pings and delay, and isMe set only for this
        // player's id.
        for(int i=0; i<participants.Count; i++){
            MultiplayerUser user=new MultiplayerUser();
            user.id=participants[i];
            if(participants[i]==_myId){
                user.isMe=true;
            }
            user.pings=0;
            user.delay=0.0f;
            users.Add(user);
        }

        // Sends the character as text of the form C- followed by the name; receivers store it in
        // users.
        byte[] data=GameSettings.StringToByte("C-"+SessionManager.current.CurrentCharacter);
        Leaderboards.current.SendToAllUsers(data, false);
		
        // Only the first listed participant picks the arena, a number from 1 to 10, and broadcasts
        // it as two bytes with 73 first.
        if(participants.Count>0 && participants[0]==_myId){
			int _randomArena=Random.Range(0, 10)+1;
            data=new byte[2];
            data[0]=73;
            data[1]=(byte)_randomArena;
            Leaderboards.current.SendToAllUsers(data, true);
        }

		// Polls each frame; the picker itself learns the arena only from replies, since only
		// OnMessageReceived sets _arenaLevel. After 10 seconds the failure path runs.
		float _delay=Time.time;
		while(_arenaLevel==0){
			if(Time.time-_delay>10.0f){
				OnRoomConnected(false);
				yield break;
			}
			yield return null;
		}
		
        SurviveText.SetActive(true);
        Dialogue.SetActive(false);
        DialogueLoadingImage.SetActive(false);
        SoundManager.current.PlayMultiplayerGameStartSound();

        List<Vector3> _positions=new List<Vector3>();
		int[,] level=MultiPlayerLevels.GetLevel(_arenaLevel);
		for(int j=0; j<_length; j++){
			for(int i=0; i<_width; i++){
				// Cells are indexed [x, z]; -1 leaves a gap and 9 marks a spawn point 10 units
				// above its land block.
				int _type=level[i,j];
				if(_type!=-1){
                    AddBlock(_type, new Vector3(i, 0, j), false, false);
				}
                if(_type==9){
                    _positions.Add(new Vector3(i, 10.0f, j));
                }
			}
		}

        for(int i=0; i<participants.Count; i++){
            MultiplayerUser _user=GetUser(participants[i]);

            // Participant i takes spawn point i for the first four and point 0 after that, so the
            // level needs as many type 9 cells as indexes used.
            Vector3 _pos=_positions[0];
            if(i==1){
                _pos=_positions[1];
            }
            if(i==2){
                _pos=_positions[2];
            }
            if(i==3){
                _pos=_positions[3];
            }

            bool _isMe=false;
            if(participants[i]==_myId){
                _isMe=true;
            }
            
            GameObject _player=Instantiate(PlayerPrefab, _pos, Quaternion.identity);
            MultiPlayerBunny bunny=_player.GetComponent<MultiPlayerBunny>();

            bunny.ParticipateId=participants[i];
            
            string _character="Bunny";
            // Falls back to Bunny while no character message has filled in this user.
            if(_user.character!=string.Empty){
                _character=_user.character;
            }

            GameObject _popsey=SessionManager.current.GetCharacterPrefab(_character);
            if(_isMe){
                bunny._cameraFollow=true;
                bunny.IsMe=true;
                // This player's model uses the local current character, not the broadcast copy.
                _popsey=SessionManager.current.GetCharacterPrefab(SessionManager.current.CurrentCharacter);
                bunny.SelfIndicator.SetActive(true);
                GameCamera.position=_cameraOffset+new Vector3(_pos.x, _pos.y, _pos.z);
            }else{
                players.Add(bunny);
            }

            GameObject _model=Instantiate(_popsey);
            _model.transform.parent=_player.transform;
            _model.transform.localPosition=new Vector3(0, 0, 0);
            _model.transform.localScale=new Vector3(1, 1, 1);
            _model.transform.localRotation=Quaternion.Euler(new Vector3(-90, 90, 0));
        }
        yield return new WaitForSeconds(2.0f);
		SurviveText.SetActive(false);
		
        yield return null;
    }

    /// <summary>
    /// Places a pooled brick. Types 7 and 8 are land and rock with a coin on top, and 9
    /// becomes plain land. _wasRock and makeSafe are not read here.
    /// </summary>
    public void AddBlock(int _type, Vector3 _pos, bool _wasRock, bool makeSafe){
        bool _hasCoin=false;
        if(_type==7){
            _hasCoin=true;
            _type=0;
        }
        if(_type==8){
            _hasCoin=true;
            _type=2;
        }
        if(_type==9){
            _type=0;
        }
        
		GameObject _cubeObject=PoolManager.current.GetBrick(_type);
		_cubeObject.SetActive(true);
		_cubeObject.transform.parent=_levelsTransform;
		_cubeObject.transform.localPosition=_pos;
        bricks.Add(_cubeObject.transform);

        // Only these three tags are tinted; reading .material gives each renderer its own material
        // instance, so tints do not spread to other bricks.
        if(_cubeObject.tag=="Land" || _cubeObject.tag=="Fire" || _cubeObject.tag=="Rock"){
			Material _topMat=_cubeObject.transform.Find("Top").GetComponent<MeshRenderer>().material;
			Material _bottomMat=_cubeObject.transform.Find("Bottom").GetComponent<MeshRenderer>().material;

			bool _brighter=true;
			// Checkerboard test on integer coordinates. Cells with x+z odd get a 0 to 0.09
			// tint, and the others get a 0.10 to 0.19 tint. For example, (0,0) gets the
			// brighter tint and (1,0) the darker one.
			if(Mathf.Abs(_pos.x)%2==0 && Mathf.Abs(_pos.z)%2==1){
				_brighter=false;
			}
			if(Mathf.Abs(_pos.x)%2==1 && Mathf.Abs(_pos.z)%2==0){
				_brighter=false;
			}

			float _toneFactor=Random.Range(0, 10)/100.0f;
			if(_brighter){
				_toneFactor=Random.Range(10, 20)/100.0f;
			}
			Color _topColor=_topMat.color;
			Color _bottomColor=_bottomMat.color;
			_topColor.r+=_toneFactor;	
			_topColor.g+=_toneFactor;					
			_topColor.b+=_toneFactor;
			_bottomColor.r+=_toneFactor;	
			_bottomColor.g+=_toneFactor;					
			_bottomColor.b+=_toneFactor;
													
			_topMat.color=_topColor;
			_bottomMat.color=_bottomColor;
        }

        if(_hasCoin){
            GameObject _coin=PoolManager.current.GetBrick(6);
            _coin.SetActive(true);
		    _coin.transform.parent=_levelsTransform;
		    _coin.transform.localPosition=_pos+new Vector3(0, 1, 0);
        }
    }

    public void OnDeathEnter(Vector3 _pos, bool _isMe){
		// Every death resets the time scale, but only this player's death opens the results.
		Time.timeScale=1.0f;
        if(_self){
            _self._cameraFollow=false;
        }
        
        if(_isMe){
            StartCoroutine(_OnDeath());
        }
    }
	IEnumerator _OnDeath(){
        // When an ad rotator exists, an interstitial is shown half a second after death, before
        // the results.
        if(MyAdRotator.current!=null){
            yield return new WaitForSeconds(.5f);
			MyAdRotator.current.ShowInterstitials(false, true);
        }

        Results.SetActive(true);
        

        // Place counts down from the number of bunnies; for example, with three others of whom two
        // are dead, 4 minus 2 gives 2nd place.
        int place=players.Count+1;
        for(int i=0; i<players.Count; i++){
            if(players[i].IsDead==true && players[i].IsMe==false){
                place--;
            }
        }

        // 1st place cheers, 2nd and 3rd play one sound, and 4th or later another.
        if(place==1){
            SoundManager.current.PlayKidsCheeringSound();
        }else if(place<=3){
            SoundManager.current.Play1stPlaceSound();
        }else if(place>3){
            SoundManager.current.Play4thPlaceSound();
        }

        if(place==1){
            ResultPlace.text="1st place";
            Prize.SetActive(true);
           
            SoundManager.current.PlayScoreSound(true);
            // Ten coins are added one per frame so the counter visibly counts up.
            for(int i=0; i<10; i++){
                SessionManager.current.AddCoins(1);
                CoinsCounter.text=SessionManager.current.Coins.ToString();
                yield return null;
            }
            SoundManager.current.PlayScoreSound(false);
            Crowns[0].SetActive(true);
            Instantiate(FireworksEffect, GameCamera.position-_cameraOffset+new Vector3(0, -4, 0), Quaternion.identity);
            SoundManager.current.PlayFireworksSound();
            // Crowns earned are 3, 2 and 1 for the top three and none after; the new total is
            // submitted as the leaderboard score below.
            SessionManager.current.TotalCrowns+=3;
        }else if(place==2){
            ResultPlace.text="2nd place";
            Crowns[1].SetActive(true);
            SessionManager.current.TotalCrowns+=2;
        }else if(place==3){
            ResultPlace.text="3rd place";
            Crowns[2].SetActive(true);
            SessionManager.current.TotalCrowns+=1;
        }else{
            // Places from 4 up all read th and share the fourth crown image.
            Crowns[3].SetActive(true);
            ResultPlace.text=place+"th place";
        }
		SessionManager.current.MultiplayerGamePlays+=1;
        
        // Moves the crown by how far the camera has moved since load, keeping it in view; each
        // call adds this shift again.
        this.Crown.transform.position+=GameCamera.position-_cameraOffset;
        this.Crown.SetActive(true);
        Leaderboards.current.SubmitLeaderBoardScore(SessionManager.current.TotalCrowns, false);

        TapToRestartObject.SetActive(true);
        HomeButton.SetActive(true);
        ResultPlace.gameObject.SetActive(true);
        LikeButton.SetActive(true);
        LeaderboardsButton.SetActive(true);
		RateButton.SetActive(true);
        TapToRestart=true;
        yield return null;
    }

    /// <summary>
    /// Deactivates the first active brick within 0.4 of the point, after playing its effect by tag.
    /// A rock is replaced with a type 0 land block at the same spot, and nothing happens if no
    /// brick is found.
    /// </summary>
    public void DestroyBrick(Vector3 _pos){
        for(int i=0; i<bricks.Count; i++){
            if(bricks[i].gameObject.activeInHierarchy){
                if(Vector3.Distance(bricks[i].position, _pos)<0.4f){
                    OnCubeDestroy(GetCubetype(bricks[i].tag), _pos);
                    string _tag=bricks[i].tag;

                    bricks[i].gameObject.SetActive(false);
                    if(_tag=="Rock"){
                        AddBlock(0, _pos, true, false);
                    }
					break;
                }
            }
        }
    }

    /// <summary>
    /// Maps a tag to the effect index used by OnCubeDestroy; Land and any unlisted tag give 0.
    /// </summary>
    public int GetCubetype(string tag){
        if(tag=="Fire"){
            return 1;
        }else if(tag=="Rock"){
            return 2;
        }else if(tag=="Spring"){
            return 3;
        }else if(tag=="Mud"){
            return 4;
        }else if(tag=="Speed"){
            return 5;
        }

        return 0;
    }

    /// <summary>
    /// Fire, rock and speed have their own sounds and every other type the pop sound; the pooled
    /// effect for the type is skipped when the pool returns null.
    /// </summary>
    public void OnCubeDestroy(int _cube, Vector3 _pos){
        if(_cube==1){
            SoundManager.current.PlayFireDeathSound();
        }else if(_cube==2){
            SoundManager.current.PlayRockCrashSound();
        }else if(_cube==5){
            SoundManager.current.PlaySpeedSound();
        }else{
            SoundManager.current.PlayBrickPopSound();
        }

        GameObject _effect=PoolManager.current.GetBrickDestroyEffect(_cube);
        if(_effect!=null){
            _effect.transform.position=_pos;
            _effect.SetActive(true);
        }   
    }
    /// <summary>
    /// Every collection shows the effect, but only this player's adds a coin to the session.
    /// </summary>
    public void OnCoinCollect(Vector3 _pos, bool _isMe){
        SoundManager.current.PlayCoinSound();

        GameObject _effect=PoolManager.current.GetBrickDestroyEffect(6);
        if(_effect!=null){
            _effect.transform.position=_pos;
            _effect.SetActive(true);
        }   

        if(_isMe){
            SessionManager.current.AddCoins(1);
            CoinsCounter.text=SessionManager.current.Coins.ToString();
        }
    }


    /// <summary>
    /// A message is checked as character text first and then by its first byte. A 73 message sets
    /// the arena and is echoed back to the sender as 74, and a 74 message only sets it. An 8-byte
    /// message starting with 65 is a jump.
    /// </summary>
    public void OnMessageReceived(string sender, byte[] data){
        string _characterMessage=GameSettings.ByteToString(data);
        if(_characterMessage.Length>2 && _characterMessage.StartsWith("C-")){
            MultiplayerUser _otherUser=GetUser(sender);
            _otherUser.character=_characterMessage.Substring(2);
            UpdateUser(_otherUser);
        }
        if(data.Length>=2 && data[0]==73){
            _arenaLevel=data[1];

            // The reply reuses the received array, changing only its first byte.
            data[0]=74;
            Leaderboards.current.SendToUser(data, true, sender);  
        }else if(data.Length>=2 && data[0]==74){
            _arenaLevel=data[1];
        }else if(data.Length==8 && data[0]==65){
            // Each coordinate is one byte, so only whole values 0 to 255 travel; byte 1 is passed
            // on unchanged to the sender's bunny, skipped if it is this player.
            Vector3 _nextMove=new Vector3(data[2], data[3], data[4]);
            Vector3 _newPosition=new Vector3(data[5], data[6], data[7]);
            for(int i=0; i<players.Count; i++){
                if(players[i].ParticipateId==sender){
                    if(!players[i].IsMe){
                        players[i].OnJumpReceived(data[1], _nextMove, _newPosition);
                    }
                }
            }
        }
    }


    public void ShowLeaderboards(){
     	SoundManager.current.PlayButtonTapSound();
        Leaderboards.current.ShowLeaderboards();   
    }
    
    public void OnLikeClick(){
		SoundManager.current.PlayButtonTapSound();
        StartCoroutine(OpenFacebookPage());
    }
    /// <summary>
    /// Opens the app link, and if the app has not paused within a second, opens the web page
    /// instead.
    /// </summary>
    IEnumerator OpenFacebookPage(){
        SoundManager.current.PlayButtonTapSound();
        yield return new WaitForSeconds(.5f);
        _didLeftApp=false;
        Application.OpenURL(GameSettings.Facebook_App_Link);

        yield return new WaitForSeconds(1.0f);
        if(_didLeftApp==false){
            Application.OpenURL(GameSettings.Facebook_Page_URL);
        }

        yield return null;
    }
    public void OnRateClick(){
		SoundManager.current.PlayButtonTapSound();
        Application.OpenURL(GameSettings.GetRateURL());
    }

    /// <summary>
    /// An unknown id gets a new user that is not added to users.
    /// </summary>
    public MultiplayerUser GetUser(string id){
        for(int i=0; i<users.Count; i++){
            if(users[i].id==id){
                return users[i];
            }
        }
        MultiplayerUser user=new MultiplayerUser();
        return user;
    }
    /// <summary>
    /// Replaces every entry with the same id; with no match nothing is stored.
    /// </summary>
    public void UpdateUser(MultiplayerUser user){
        for(int i=0; i<users.Count; i++){
            if(users[i].id==user.id){
                users[i]=user;                
            }
        }
    }
}
