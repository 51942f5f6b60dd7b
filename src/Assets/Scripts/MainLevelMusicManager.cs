/*
 * Plays the intro clip once, then switches musicSource to the loop clip after waiting the intro's
 * length, using a coroutine started from Start.
 */
using UnityEngine;
using System.Collections;


[RequireComponent(typeof(AudioSource))]
public class MainLevelMusicManager : MonoBehaviour {
    public AudioSource musicSource;

    public AudioClip intro;
    public AudioClip loop;

    // Use this for initialization
    void Start () {
        GetComponent<AudioSource>().loop = true;
        StartCoroutine(playLoop());
    }

    IEnumerator playLoop()
    {
        musicSource.clip = intro;
        musicSource.Play();
        // WaitForSeconds counts scaled game time, so a changed time scale shifts when the loop
        // begins.
        yield return new WaitForSeconds(musicSource.clip.length);
        musicSource.clip = loop;
        musicSource.Play();
        musicSource.Play();
    }
}
