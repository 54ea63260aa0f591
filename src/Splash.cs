/*
 * DoSplash launches each bit; every frame, active bits shrink, and each is deactivated once its x
 * scale is no longer positive.
 */
using UnityEngine;
using System;

public class Splash : MonoBehaviour
{
    public Rigidbody[] bits;

    public void DoSplash()
    {
        for (int i = 0; i < bits.Length; i++)
        {
            bits[i].gameObject.SetActive(true);
            // The force is upward plus the bit's local offset times 40, so bits farther from the
            // centre fly outward harder.
            bits[i].AddForce(transform.up * 180f + bits[i].transform.localPosition * 40f);
            bits[i].AddTorque(new Vector3(UnityEngine.Random.Range(100, 400), UnityEngine.Random.Range(100, 400), UnityEngine.Random.Range(100, 400)));
        }
    }

    void Update()
    {
        for (int i = 0; i < bits.Length; i++)
        {
            if (bits[i].gameObject.activeSelf)
            {
                if (bits[i].transform.localScale.x > 0)
                {
                    // Shrinks by 0.2 per second, so a bit of scale 1 is gone after about 5 s.
                    bits[i].transform.localScale = bits[i].transform.localScale - new Vector3(0.2f, 0.2f, 0.2f) * Time.deltaTime;
                }
                else
                {
                    bits[i].gameObject.SetActive(false);
                }
            }
        }
    }
}
