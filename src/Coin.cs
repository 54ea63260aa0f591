using UnityEngine;

/// <summary>
/// Spins its object about the vertical axis while enabled.
/// </summary>
public class Coin : MonoBehaviour
{
    void Update()
    {
        transform.Rotate(new Vector3(0f, 180f * Time.deltaTime, 0f));
    }
}
