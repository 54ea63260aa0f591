/*
 * Plays background music from a single GameObject that is kept across scene loads, and starts it
 * unless the "MusicMuted" preference is something other than "no". SetVolume starts or stops
 * playback. FadeOut and FadeIn step the volume down or up by 0.02 per frame for 50 frames, and
 * starting either fade stops any fade already running.
 */
using UnityEngine;
using System.Collections;

public class MusicManager : MonoBehaviour
{
    private AudioSource _audioSource;

    public static MusicManager current;

    void Awake()
    {
        if (current == null)
        {
            current = this;
            DontDestroyOnLoad(this);
            _audioSource = GetComponent<AudioSource>();

            // Any saved value other than "no" leaves the music silent at startup.
            if (PlayerPrefs.GetString("MusicMuted", "no") == "no")
                _audioSource.Play();
        }
        else
        {
            Destroy(gameObject);
        }
    } 
    

    public void SetVolume(bool on)
    {
        // Passing true stops the music and passing false starts it.
        if (on)
        {
            if (_audioSource.isPlaying)
                _audioSource.Stop();
        }
        else
        {
            if (!_audioSource.isPlaying)
                _audioSource.Play();
        }
    }

    public void FadeOut()
    {
        // Stops an opposite fade still running, so the two can't fight over the volume.
        StopAllCoroutines();
        StartCoroutine(_FadeOut());
    }

    private IEnumerator _FadeOut()
    {
        for (int i = 0; i < 50; i++)
        {
            // 50 steps of 0.02 take a full volume of 1 down to 0; the clamp keeps the volume
            // between 0 and 1 when it starts partway.
            _audioSource.volume = Mathf.Clamp(_audioSource.volume - 0.02f, 0, 1);
            yield return null;
        }

        yield return null;
    }

    public void FadeIn()
    {
        StopAllCoroutines();
        StartCoroutine(_FadeIn());
    }

    private IEnumerator _FadeIn()
    {
        for (int i = 0; i < 50; i++)
        {
            _audioSource.volume = Mathf.Clamp(_audioSource.volume + 0.02f, 0, 1);
            yield return null;
        }

        yield return null;
    }
}
