/*
 * Loads the Menu scene three seconds after Start; Invoke finds LoadGame by its name.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadingScreen : MonoBehaviour
{
    void Start()
    {
        Invoke("LoadGame", 3.0f);
    }

    void LoadGame()
    {
        SceneManager.LoadScene("Menu");
    }
}
