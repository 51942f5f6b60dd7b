/*
 * Loads the Intro scene after 200 frames, so the delay depends on frame rate.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class KillIntro : MonoBehaviour {
    private int i;
    void Update()
    {
        i++;
        if (i >= 200)
        {
            SceneManager.LoadScene("Intro");
        }
    }


}
