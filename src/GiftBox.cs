/*
 * Runs the gift box screen, where pressing the open button opens a box to reveal a randomly chosen
 * character. OnEnable resets the box and moves the camera to UIManager's start position, and
 * OnDisable moves it back. OpenBox runs _OpenBox or, when a gift is already shown, _CloseBox,
 * which drops the old box away and a fresh one in before starting _OpenBox. _OpenBox picks and
 * records the gift, turns the handle and lid, and starts ShowCharacter alongside. ShowCharacter
 * raises and enlarges the character and calls OnCharacterWon to restore the UI and swap the model
 * in CharacterSelection.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;

public class GiftBox : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the latest instance.
    /// </summary>
    public static GiftBox current;
    public Transform _camera;
    public GameObject BoxOpenEffectPrefab;
    public GameObject FirewordsEffectPrefab;
    public Button OpenBoxButton;
    public GameObject CloseGiftBoxButton;
    public Image[] UIImages;
    public Text CharacterName;
    public Text UnlockBoxCost;
    public GameObject PlayButton;
    public GameObject AllGiftsUnlocked;
    public Transform Handle;
    public Transform Lead;
    public GameObject PopEffectPrefab;
    public GameObject BoxBody;

    private Quaternion _leadDefaultRotation;
    private Quaternion _handleDefaultRotation;
    private Transform _myTransform;
    private Transform Character;
    /// <summary>
    /// True once a gift has been shown; the next OpenBox then closes this box before opening a new
    /// one.
    /// </summary>
    private bool _isBoxOpen = false;
    /// <summary>
    /// Handle spin in degrees per second, applied in Update. _OpenBox sets y to -1500 and Update
    /// decays it by 500 per second, so the spin stops after 3 s, having turned about 2250 degrees.
    /// </summary>
    private Vector3 _handleRotation = Vector3.zero;
    private Vector3 _cameraPosition = Vector3.zero;
    private bool _isOpening;

    void Awake()
    {
        current = this;
        _myTransform = transform;
        // The default handle and lid rotations are saved once so ResetBox can undo each
        // animation's turns.
        _handleDefaultRotation = Handle.localRotation;
        _leadDefaultRotation = Lead.localRotation;
    }

    void OnEnable()
    {
        PlayButton.SetActive(false);
        // Stops any animation left on this component before the state below is reset.
        StopAllCoroutines();
        _handleRotation = Vector3.zero;
        _isBoxOpen = false;
        CharacterName.text = string.Empty;
        CharacterName.gameObject.SetActive(true);
        OpenBoxButton.gameObject.SetActive(true);
        CloseGiftBoxButton.SetActive(true);
        EnableUI(true);
        ResetBox();

        // Saved before the camera is moved, so OnDisable can put it back.
        _cameraPosition = _camera.position;
        _camera.position = UIManager.current.StartCameraPosition;
    }

    void OnDisable()
    {
        // Unity's overloaded bool makes these checks false for objects already destroyed, as
        // during scene unload, and the cleanup is then skipped.
        if (!_camera)
            return;
        if (!OpenBoxButton)
            return;
        if (!OpenBoxButton.gameObject)
            return;
        OpenBoxButton.gameObject.SetActive(false);
        CloseGiftBoxButton.SetActive(false);
        PlayButton.SetActive(false);
        AllGiftsUnlocked.SetActive(false);
        _camera.position = _cameraPosition;
        // Closing the screen during the lid wobble stops _OpenBox before its end, so its end is done
        // here.
        if (_isOpening)
        {
            _isOpening = false;
            MusicManager.current.FadeIn();
        }
    }

    void Update()
    {
        Handle.Rotate(_handleRotation * Time.deltaTime);
        // The spin decays toward zero without crossing it; at rest _handleRotation is zero, so the
        // Rotate above does nothing.
        if (_handleRotation.y < 0)
        {
            _handleRotation.y = _handleRotation.y + Time.deltaTime * 500;
            if (_handleRotation.y > 0)
                _handleRotation.y = 0;
        }

        //check keyboard back button
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Back closes the screen only while the close button is showing, and EnableUI hides it
            // during an opening.
            if (CloseGiftBoxButton.activeInHierarchy)
            {
                UIManager.current.CloseGiftBox();
            }
        }
    }

    void EnableUI(bool _enabled)
    {
        // Disabling the Button component and dimming the images and cost to half alpha mark the
        // open control as unavailable; passing true restores full alpha.
        OpenBoxButton.enabled = _enabled;
        CloseGiftBoxButton.SetActive(_enabled);
        if (_enabled)
        {
            for (int i = 0; i < UIImages.Length; i++)
            {
                Color _color = UIImages[i].color;
                _color.a = 1;
                UIImages[i].color = _color;
            }
            Color _costColor = UnlockBoxCost.color;
            _costColor.a = 1;
            UnlockBoxCost.color = _costColor;
        }
        else
        {
            for (int i = 0; i < UIImages.Length; i++)
            {
                Color _color = UIImages[i].color;
                _color.a = 0.5f;
                UIImages[i].color = _color;
            }
            Color _costColor = UnlockBoxCost.color;
            _costColor.a = 0.5f;
            UnlockBoxCost.color = _costColor;
        }
    }

    void ResetBox()
    {
        // Destroys the previously won character, if any, before showing the closed box again.
        if (Character)
        {
            Destroy(Character.gameObject);
        }

        PlayButton.SetActive(false);
        Lead.gameObject.SetActive(true);
        Handle.gameObject.SetActive(true);
        BoxBody.SetActive(true);
        Handle.localRotation = _handleDefaultRotation;
        Lead.localRotation = _leadDefaultRotation;
    }

    public void OpenBox()
    {
        // Stops a second press from starting another animation; cleared at the end of _OpenBox, or
        // when the screen closes before it.
        if (_isOpening)
            return;

        _isOpening = true;

        SoundManager.current.PlaySpendCoinSound();
        PlayButton.SetActive(false);
        EnableUI(false);

        // A box that already holds a gift is first sent away by _CloseBox, which then starts
        // _OpenBox.
        if (_isBoxOpen)
        {
            StartCoroutine(_CloseBox());
        }
        else
        {
            StartCoroutine(_OpenBox());
        }
    }

    IEnumerator _CloseBox()
    {
        CharacterName.text = string.Empty;
        // Lifts 0.3 units a frame for 5 frames, 1.5 in all, before the drop.
        for (int i = 0; i < 5; i++)
        {
            _myTransform.position = _myTransform.position + new Vector3(0, 0.3f, 0);
            yield return null;
        }

        SoundManager.current.PlayUIWooshSound();
        // Falls at 50 units per second until below -14; the box is then reset and placed at y = 12
        // to fall in fresh.
        while (_myTransform.position.y > -14.0f)
        {
            _myTransform.position = _myTransform.position - new Vector3(0, 50, 0) * Time.deltaTime;
            yield return null;
        }

        ResetBox();
        _myTransform.position = new Vector3(_myTransform.position.x, 12, _myTransform.position.z);

        SoundManager.current.PlayUIWooshSound();
        // The second fall stops on the first frame below -1, so the box rests just under -1 by up
        // to one frame's step, about 0.83 at 60 frames per second.
        while (_myTransform.position.y > -1.0f)
        {
            _myTransform.position = _myTransform.position - new Vector3(0, 50, 0) * Time.deltaTime;
            yield return null;
        }

        // A small bounce, up and then down at 5 units per second for 5 frames each.
        for (int i = 0; i < 5; i++)
        {
            _myTransform.position = _myTransform.position + new Vector3(0, 5, 0) * Time.deltaTime;
            yield return null;
        }

        for (int i = 0; i < 5; i++)
        {
            _myTransform.position = _myTransform.position - new Vector3(0, 5, 0) * Time.deltaTime;
            yield return null;
        }

        // _isOpening stays true through the close, because only _OpenBox clears it.
        StartCoroutine(_OpenBox());
        yield return null;
    }

    IEnumerator _OpenBox()
    {
        // Music faded out here is faded back in at the end, or by OnDisable if the screen closes
        // first.
        MusicManager.current.FadeOut();

        GameObject _characterPrefab = SessionManager.current.GetRandomGiftCharacter();
        GameObject _gift = GameObject.Instantiate(_characterPrefab);
        // The clone keeps the prefab's name, which is the key for OnGiftWon, the name label,
        // RevealCharacter and OnPlayButton.
        _gift.name = _characterPrefab.name;
        Character = _gift.transform;
        Character.parent = transform;
        Character.localPosition = new Vector3(0, 0.3f, 0);
        // Coin stays disabled until ShowCharacter ends its animation.
        Coin _coin = Character.gameObject.AddComponent<Coin>();
        _coin.enabled = false;
        // The gift is recorded before any animation, so closing the screen partway through still
        // keeps it.
        SessionManager.current.OnGiftWon(_gift.name);
        
        yield return new WaitForSeconds(1f);
        SoundManager.current.PlayGiftBoxOpeningSound();
        // 150 frames of handle turns shrinking from 7.5 degrees to 0.05, about 566 degrees in all.
        for (int i = 0; i < 150; i++)
        {
            Handle.Rotate(new Vector3(0, (150 - i) / 20f, 0));
            yield return null;
        }

        yield return new WaitForSeconds(0.4f);
        _handleRotation = new Vector3(0, -1500, 0);
        SoundManager.current.PlayGiftBoxDoorOpenSound();
        // The lid opens at 500 degrees per second of frame time for 20 frames.
        for (int i = 0; i < 20; i++)
        {
            Lead.Rotate(0, -Time.deltaTime * 500, 0);
            yield return null;
        }

        // ShowCharacter runs alongside the lid wobble below, not after it.
        StartCoroutine(ShowCharacter());

        // The lid rocks 10 frames each way at 100 degrees per second, then 5 frames each way at
        // 50.
        for (int i = 0; i < 10; i++)
        {
            Lead.Rotate(0, Time.deltaTime * 100, 0);
            yield return null;
        }
        for (int i = 0; i < 10; i++)
        {
            Lead.Rotate(0, -Time.deltaTime * 100, 0);
            yield return null;
        }
        for (int i = 0; i < 5; i++)
        {
            Lead.Rotate(0, Time.deltaTime * 50, 0);
            yield return null;
        }
        for (int i = 0; i < 5; i++)
        {
            Lead.Rotate(0, -Time.deltaTime * 50, 0);
            yield return null;
        }

        // With the character out, the box parts are hidden and a double-size pop effect plays one
        // unit above the box.
        BoxBody.SetActive(false);
        Lead.gameObject.SetActive(false);
        Handle.gameObject.SetActive(false);

        GameObject _pop = Instantiate(PopEffectPrefab, _myTransform.position + Vector3.up, Quaternion.identity);
        _pop.transform.localScale = new Vector3(2, 2, 2);

        _isOpening = false;
        MusicManager.current.FadeIn();
        yield return null;
    }

    IEnumerator ShowCharacter()
    {
        SoundManager.current.PlayKidsCheeringSound();
        for (int i = 0; i < 10; i++)
        {
            // Rises 0.1 a frame for 10 frames, from y 0.3 to 1.3.
            Character.localPosition = Character.localPosition + new Vector3(0, 1.0f, 0) / 10f;
            yield return null;
        }

        Instantiate(BoxOpenEffectPrefab, _myTransform.position + new Vector3(0, 2f, 0), Quaternion.identity);
        Instantiate(FirewordsEffectPrefab, _myTransform.position + new Vector3(0, 4f, 0), Quaternion.identity);
        for (int i = 0; i < 10; i++)
        {
            // Over these 10 frames the character moves by (-0.5, -0.5, 0.5) and grows by about
            // 0.67 on each axis.
            Character.localPosition = Character.localPosition + new Vector3(-1, -1, 1) / 20f;
            Character.localScale = Character.localScale + new Vector3(1, 1, 1) / 15f;
            yield return null;
        }

        // The UI is restored and the name shown partway through the animation, before the pulses
        // below.
        OnCharacterWon(Character.name);

        // Three pulses grow and then shrink by equal steps, so each ends where it began; growth
        // per pulse is 0.6, 0.3 and 0.2 for j = 1, 2 and 3.
        for (int j = 1; j < 4; j++)
        {
            for (int i = 0; i < 6; i++)
            {
                Character.localPosition = Character.localPosition + new Vector3(-1, 0, 1) / (15 * j);
                Character.localScale = Character.localScale + new Vector3(1, 1, 1) / (10 * j);
                yield return null;
            }

            for (int i = 0; i < 6; i++)
            {
                Character.localPosition = Character.localPosition - new Vector3(-1, 0, 1) / (15f * j);
                Character.localScale = Character.localScale - new Vector3(1, 1, 1) / (10f * j);
                yield return null;
            }
        }

        SoundManager.current.PlayFireworksSound();
        Character.GetComponent<Coin>().enabled = true;
        yield return null;
    }

    void OnCharacterWon(string _name)
    {
        EnableUI(true);
        CharacterName.text = _name;
        _isBoxOpen = true;
        // When no free gift can be unlocked, the open control is dimmed again right after EnableUI
        // brightened it.
        if (!SessionManager.current.CanUnlockFreeGift())
        {
            UpdateUnlockButton();
        }

        if (CharacterSelection.current != null)
        {
            // Swaps the locked model for the unlocked one in the selection screen whenever
            // CharacterSelection.current is set.
            CharacterSelection.current.RevealCharacter(_name);
        }

        PlayButton.SetActive(true);
    }

    public void UpdateUnlockButton()
    {
        if (!SessionManager.current.CanUnlockFreeGift())
        {
            OpenBoxButton.enabled = false;
            // Stops one short of the end, so the last image in UIImages keeps its alpha.
            for (int i = 0; i < UIImages.Length - 1; i++)
            {
                Color _color = UIImages[i].color;
                _color.a = 0.5f;
                UIImages[i].color = _color;
            }
            Color _costColor = UnlockBoxCost.color;
            _costColor.a = 0.5f;
            UnlockBoxCost.color = _costColor;

            if (SessionManager.current.AllGiftsUnlocked())
            {
                AllGiftsUnlocked.SetActive(true);
            }
        }
    }

    public void OnPlayButton()
    {
        SoundManager.current.PlayButtonTapSound();
        // The label holds the won character's name, which serves as its key.
        SessionManager.current.OnCharacterSelect(CharacterName.text);
        SessionManager.current.RestartGameClicked = true;
        GameManager.current.LoadMenu();
    }
}
