/*
 * Shows the characters as a horizontal carousel that the player drags with one finger, and handles
 * choosing and buying them. Awake places one model per session prefab along a slider, using the
 * locked prefab for characters not yet unlocked. Update moves the slider by drag, then lets it
 * glide and snap to a slot, and each frame it enlarges the model nearest the viewport centre and
 * sets the name and buttons for it. Buying sets _isPurchasing, which pauses Update until
 * OnPurchaseFailed or the end of the success animation clears it. RevealCharacter swaps a locked
 * model for its unlocked one in place.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;

public class CharacterSelection : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the latest instance; GiftBox checks it for null before calling
    /// RevealCharacter.
    /// </summary>
    public static CharacterSelection current;

    public Camera _camera;
    public Transform _slider;
    public Text _characterName;
    public GameObject PlayButton;
    public GameObject BuyButton;
    public GameObject PurchaseOnly;
    public GameObject ReturnButton;
    public GameObject PurchaseStatus;
    public GameObject OpenGiftBoxButton;
    public GameObject FireworksPrefab;
    public GameObject ConfettiPrefab;
    
    public Text PurchaseStatusText;

    /// <summary>
    /// Entry i is the model in slot i, placed at local x = i * _characterDistance on the slider.
    /// </summary>
    private List<Transform> characters = new List<Transform>();
    private Transform _myTransform;
    private Transform _cameraTransform;
    private bool _isDragging;
    private bool _allowDrag;
    private bool _allowGlide;
    private bool _allowSnap;
    private Vector3 _cameraDefaultPosition = Vector3.zero;
    private float _glideForce;
    public float _offset = -9.18f;
    private Vector3 _startDragPosition = Vector3.zero;
    /// <summary>
    /// Spacing between neighbouring slots in slider units; slot placement, snapping and the slider
    /// range all depend on it.
    /// </summary>
    private float _characterDistance = 2.5f;
    /// <summary>
    /// Glide and snap keep the slider x between -_MaxSlideLimit and 0.
    /// </summary>
    private float _MaxSlideLimit;
    /// <summary>
    /// Name of the character in the centre band; it stays empty until Update first finds one, which
    /// OnBuyClick checks.
    /// </summary>
    private string _currentCharacter = string.Empty;
    /// <summary>
    /// While true, Update returns at once, so no input, glide, snap or rescale runs during a
    /// purchase.
    /// </summary>
    private bool _isPurchasing;

    void Awake()
    {
        current = this;
        _myTransform = transform;
        _cameraTransform = _camera.transform;
        //Set All CharacterPrefabs
        for (int i = 0; i < SessionManager.current.CharacterPrefabs.Length; i++)
        {
            GameObject _character = SessionManager.current.CharacterPrefabs[i];
            bool _unlocked = true;
            // A locked character uses the locked prefab at the same index, so
            // LockedCharacterPrefabs needs an entry for every index of CharacterPrefabs.
            if (!SessionManager.current.IsCharacterUnLocked(_character.name))
            {
                _character = SessionManager.current.LockedCharacterPrefabs[i];
                _unlocked = false;
            }

            GameObject go = GameObject.Instantiate(_character);
            // Only unlocked models get the Pops tag; RevealCharacter adds it when a model is
            // swapped.
            if (_unlocked)
                go.tag = "Pops";

            // The object name is the key passed to SessionManager for unlock checks and selection,
            // so the clone suffix Instantiate adds is replaced with the prefab name.
            go.name = _character.name;
            // The collider lets the tap raycast in Update hit the model, and the kinematic body
            // keeps physics forces from moving it.
            go.AddComponent<BoxCollider>();
            Rigidbody _body = go.AddComponent<Rigidbody>();
            _body.isKinematic = true;
        
            go.transform.parent = _slider;
            // Slot i sits i spacings to the right, e.g. the third character (i = 2) at x = 5.
            go.transform.localPosition = new Vector3(i * _characterDistance, 0, 0);

            characters.Add(go.transform);
        }

        // With five characters the limit is 4 * 2.5 = 10, so the slider x stays between -10 and 0.
        _MaxSlideLimit = (characters.Count - 1) * _characterDistance;
    }

    void OnEnable()
    {
        // Saved so OnDisable can put the camera back.
        _cameraDefaultPosition = _cameraTransform.position;
        _slider.localPosition = new Vector3(0, 0, 0);
        // Only x changes, to the camera's x plus _offset; y and z are kept.
        _myTransform.position = new Vector3(_cameraTransform.position.x + _offset, _myTransform.position.y, _myTransform.position.z);
    
        for (int i = 0; i < characters.Count; i++)
        {
            // Shifting the slider left by i slots brings the current character to the slider
            // origin, e.g. index 2 gives slider x = -5; with no match the slider stays at 0.
            if (characters[i].name == SessionManager.current.CurrentCharacter)
            {
                _slider.localPosition = new Vector3(-i * _characterDistance, 0, 0);
            }
        }
    }

    void OnDisable()
    {
        // Unity's overloaded bool is false once the camera has been destroyed, as can happen while
        // a scene unloads, and the restore is then skipped.
        if (_camera)
        {
            _cameraTransform.position = _cameraDefaultPosition;
        }
    }

    void Update()
    {
        if (_isPurchasing)
        {
            return;
        }

        //check keyboard back button
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Back closes the screen only while the Return button is showing.
            if (ReturnButton.activeInHierarchy)
            {
                UIManager.current.CloseCharacterSelection();
            }
        }
    
        //check for touch
        if (Input.touchCount == 1)
        {
            Touch _touch = Input.GetTouch(0);
            //check for touch began
            if (_touch.phase == TouchPhase.Began)
            {
                // A new touch dismisses the status text left over from a failed purchase.
                if (PurchaseStatus.activeSelf)
                {
                    PurchaseStatus.SetActive(false);
                }

                // Each touch starts out as a possible tap; it becomes a drag only if it moves, and
                // glide and snap stop while the finger is down.
                _isDragging = false;
                _allowDrag = true;
                _allowGlide = false;
                _allowSnap = false;
                // The same screen depth is used here and on move, so the x deltas between the two
                // are comparable.
                _startDragPosition = _camera.ScreenToWorldPoint(new Vector3(_touch.position.x, _touch.position.y, -6.3f));
            }

            //check for touch moved
            if (_touch.phase == TouchPhase.Moved && _allowDrag)
            {
                Vector3 _currentDragPosition = _camera.ScreenToWorldPoint(new Vector3(_touch.position.x, _touch.position.y, -6.3f));
                // Measured from the previous frame's point, because _startDragPosition is moved
                // forward each frame below.
                float _xDifference = _currentDragPosition.x - _startDragPosition.x;
                // Any nonzero movement marks this touch as a drag, so its release is not treated
                // as a tap.
                if (Mathf.Abs(_xDifference) > 0)
                {
                    _isDragging = true;
                    _allowSnap = false;
                }
                // The slider moves twice the finger's world movement, and the last frame's doubled
                // step is kept as the glide speed for after release.
                _glideForce = _xDifference * 2;
                _slider.localPosition = _slider.localPosition + new Vector3(_xDifference, 0, 0) * 2;
                _startDragPosition = _currentDragPosition;
            }

            //check for touch end
            if (_touch.phase == TouchPhase.Ended)
            {                
                // A drag hands over to glide and snap; a touch that never moved is a tap and is
                // raycast instead.
                if (_isDragging)
                {
                    _allowGlide = true;
                    _allowSnap = true;
                }
                else
                {
                    //Touch
                    Ray _ray = Camera.main.ScreenPointToRay(_touch.position);
                    RaycastHit _hit;
                    if (Physics.Raycast(_ray, out _hit))
                    {
                        // Only an enlarged model counts: near the centre the scale approaches 2 -
                        // d * 10, so a scale over 1.5 needs d under 0.05 of the viewport width.
                        // Tapping such a model that is unlocked selects it through OnPlayClick.
                        if (_hit.collider.gameObject.transform.localScale.x > 1.5f)
                        {
                            if (SessionManager.current.IsCharacterUnLocked(_hit.collider.gameObject.name))
                            {
                                _currentCharacter = _hit.collider.gameObject.name;
                                OnPlayClick();
                            }
                        }
                    }
                }
                _allowDrag = false;
                _isDragging = false;
            }
        }

        //glide check
        if (Mathf.Abs(_glideForce) > 0 && _allowGlide)
        {
            // The glide speed is a step per frame that decays toward zero by 5 units per second
            // without crossing it, e.g. -0.4 reaches 0 after 0.08 s. A step that would leave the
            // slider range is skipped and ends the glide, which hands over to snap.
            if (_glideForce < 0)
            {
                _glideForce = _glideForce + Time.deltaTime * 5;
                if (_glideForce > 0)
                {
                    _glideForce = 0;
                }
                // Moving left is bounded by -_MaxSlideLimit.
                if (_slider.localPosition.x + _glideForce > -_MaxSlideLimit)
                {
                    _slider.localPosition = _slider.localPosition + new Vector3(_glideForce, 0, 0);
                }
                else
                {
                    _allowGlide = false;
                }
            }
            else
            {
                _glideForce = _glideForce - Time.deltaTime * 5;
                if (_glideForce < 0)
                {
                    _glideForce = 0;
                }
                // Moving right is bounded by 0.
                if (_slider.localPosition.x + _glideForce < 0)
                {
                    _slider.localPosition = _slider.localPosition + new Vector3(_glideForce, 0, 0);
                }
                else
                {
                    _allowGlide = false;
                }
            }
        }
        else if (!_isDragging && _allowSnap)
        {
            //snap check
            Vector3 _snapPosition = _slider.localPosition;
            // Snap runs only once the glide is over. It rounds to the nearest slot, e.g. x = -6
            // gives -6 / 2.5 = -2.4, which rounds to -2, for a target of -5, and then clamps the
            // target into range.
            _snapPosition.x = Mathf.Round(_slider.localPosition.x / _characterDistance) * _characterDistance;
            _snapPosition.x = Mathf.Clamp(_snapPosition.x, -_MaxSlideLimit, 0);
            // Eases part of the way each frame and stops snapping once within 0.05 of the slot.
            _slider.localPosition = Vector3.Lerp(_slider.localPosition, _snapPosition, Time.deltaTime * 10);
            if (Mathf.Abs(_snapPosition.x - _slider.localPosition.x) < 0.05f)
            {
                _allowSnap = false;
            }
        }
    
        //resize
        for (int i = 0; i < characters.Count; i++)
        {
            // Models outside the centre band ease back to scale 1.
            float _targetScale = 1f;
            Vector3 _characterScreenPosition = _camera.WorldToViewportPoint(characters[i].position);
            // Distance from the viewport's horizontal middle, where 0.5 is the centre and 0 and 1
            // are the edges.
            float _characterScreenDistance = Mathf.Abs(_characterScreenPosition.x - 0.5f);
            if (_characterScreenDistance < 0.1f)
            {
                // Within 0.1 of the centre, the target grows linearly from 1 at the band edge to 2
                // at the centre, e.g. d = 0.03 gives 1.7.
                _targetScale = 2 - _characterScreenDistance * 10;
                _characterName.text = characters[i].name;
                // The sound and the buttons change only when a different character enters the
                // band, not on every frame.
                if (_currentCharacter != characters[i].name)
                {
                    _currentCharacter = characters[i].name;
                    SoundManager.current.PlayTockSound();
                    if (SessionManager.current.IsCharacterUnLocked(_currentCharacter))
                    {
                        PlayButton.SetActive(true);
                        BuyButton.SetActive(false);
                        PurchaseOnly.SetActive(false);
                    }
                    else
                    {
                        PlayButton.SetActive(false);
                        BuyButton.SetActive(true);
                        // PurchaseOnly is shown alongside Buy only when IsPurchaseOnly is true for
                        // this character.
                        if (SessionManager.current.IsPurchaseOnly(_currentCharacter))
                        {
                            PurchaseOnly.SetActive(true);
                        }
                        else
                        {
                            PurchaseOnly.SetActive(false);
                        }
                    }
                }
            }
            // Eases each scale toward its target at a rate of 20 per second of frame time, so
            // sizes follow the slider smoothly.
            characters[i].localScale = Vector3.Lerp(characters[i].localScale, new Vector3(_targetScale, _targetScale, _targetScale), Time.deltaTime * 20);
        }
    }

    public void OnPlayClick()
    {
        // Play shows only for an unlocked centred character, so a tap on a locked one does nothing
        // here.
        if (PlayButton.activeSelf == false)
            return;

        SessionManager.current.OnCharacterSelect(_currentCharacter);
        UIManager.current.UpdateSelectedCharacter();
        UIManager.current.CloseCharacterSelection();
    }

    public void OnBuyClick()
    {
        // An empty name means no character has been centred yet.
        if (_currentCharacter == string.Empty)
            return;

        // Set before the coroutine starts, so Update is paused from this frame on.
        _isPurchasing = true;

        StartCoroutine(_BuyCharacter(_currentCharacter));
    }

    IEnumerator _BuyCharacter(string _name)
    {
        OpenGiftBoxButton.SetActive(false);
        PurchaseStatus.SetActive(true);
        PurchaseStatusText.text = "Please Wait...";
        // Return, Buy and the gift box button are hidden so the screen cannot be left and a second
        // purchase cannot start while this one is pending; only OnPurchaseFailed and
        // _OnPurchaseSuccess bring them back.
        ReturnButton.SetActive(false);
        BuyButton.SetActive(false);
        SoundManager.current.PlayButtonTapSound();

        // The result is not awaited here; the screen stays paused until OnPurchaseFailed or
        // OnPurchaseSuccess runs.
        ShopManager.current.Purchase(_name);
        yield return null;
    }
    
    /// <summary>
    /// Restores the controls hidden by _BuyCharacter and resumes Update; the failure text stays up
    /// until the next touch begins.
    /// </summary>
    public void OnPurchaseFailed()
    {
        PurchaseStatusText.text = "Purchase Failed!";
        ReturnButton.SetActive(true);
        _isPurchasing = false;
        BuyButton.SetActive(true);
        OpenGiftBoxButton.SetActive(true);
    }
    
    /// <summary>
    /// The reveal animation runs as a coroutine, and _isPurchasing stays set so Update remains
    /// paused until it ends.
    /// </summary>
    public void OnPurchaseSuccess(string _name)
    {
        StartCoroutine(_OnPurchaseSuccess(_name));
    }

    /// <summary>
    /// Finds the model whose name matches _name, ignoring case, and replaces it in the same slot
    /// with a fresh copy of the prefab SessionManager returns. The copy takes the old scale so its
    /// size does not jump. The old object is destroyed, the list entry is swapped and the new
    /// transform is returned, or null when no name matches. GiftBox also calls this after a gift is
    /// won.
    /// </summary>
    public Transform RevealCharacter(string _name)
    {
        for (int i = 0; i < characters.Count; i++)
        {
            if (characters[i].name.ToLower() == _name.ToLower())
            {
                GameObject go = characters[i].gameObject;

                GameObject character = SessionManager.current.GetCharacterPrefab(_name);
                GameObject _character = GameObject.Instantiate(character);
                // Copying the prefab name keeps the name usable as the lookup key, as in Awake.
                _character.name = character.name;
                _character.AddComponent<BoxCollider>();
                Rigidbody _body = _character.AddComponent<Rigidbody>();
                _body.isKinematic = true;

                _character.transform.parent = _slider;
                _character.transform.localScale = characters[i].localScale;
                _character.transform.localPosition = new Vector3(i * _characterDistance, 0, 0);
                _character.tag = "Pops";

                Destroy(go);

                characters[i] = _character.transform;

                PurchaseOnly.SetActive(false);
                return characters[i];
            }
        }
        return null;
    }

    IEnumerator _OnPurchaseSuccess(string _name)
    {
        PurchaseStatus.SetActive(false);
        Instantiate(ConfettiPrefab, Vector3.zero, Quaternion.identity);
        SoundManager.current.PlayKidsCheeringSound();
        Transform _item = RevealCharacter(_name);
        if (_item != null)
        {
            // Spins the new model about its z axis for 201 frames with a step shrinking from 25
            // degrees to 0, about 2512 degrees in all.
            for (int i = 0; i <= 200; i++)
            {
                _item.Rotate(new Vector3(0, 0, (200 - i) / 8f));
                yield return null;
            }

            // Then turns it on in 0.3 degree steps until its world euler y angle reaches 90.
            while (_item.rotation.eulerAngles.y < 90f)
            {
                _item.Rotate(new Vector3(0, 0, 0.3f));
                yield return null;
            }
        }

        yield return new WaitForSeconds(0.5f);
        Instantiate(FireworksPrefab, Vector3.zero, Quaternion.identity);
        SoundManager.current.PlayFireworksSound();
        ReturnButton.SetActive(true);
        // Play is set directly because _currentCharacter has not changed, so Update will not redo
        // the buttons for this character.
        PlayButton.SetActive(true);
        OpenGiftBoxButton.SetActive(true);
        // Cleared last, so input stays paused through the whole celebration.
        _isPurchasing = false;
        yield return null;
    }
}
