/*
 * Drifts the cloud right at its x scale in units per second; once past x = 4, it jumps back left
 * by 8 or 9 units.
 */
using UnityEngine;
using System;

public class Cloud : MonoBehaviour
{
    private Transform _myTransform;

    void Awake()
    {
        _myTransform = transform;
    }

    void Update()
    {
        _myTransform.position = _myTransform.position + new Vector3(1, 0, 0) * Time.deltaTime * _myTransform.localScale.x;
        if (_myTransform.position.x > 4)
        {
            _myTransform.position = _myTransform.position - new Vector3(UnityEngine.Random.Range(8, 10), 0, 0);
        }
    }
}
