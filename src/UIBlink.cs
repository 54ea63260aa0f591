/*
 * Blinks the Text on this object for as long as the coroutine runs: it is hidden for half a
 * second, then shown for one second, over and over.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class UIBlink : MonoBehaviour {

    Text _text;

    void Awake()
    {
        _text = GetComponent<Text>();
    }

	void Start () {
        StartCoroutine(_blink());
	}
	
	IEnumerator _blink()
    {
        while(true)
        {
            _text.enabled = false;
            yield return new WaitForSeconds(0.5f);
            _text.enabled = true;
            yield return new WaitForSeconds(1.0f);
        }
    }
}
