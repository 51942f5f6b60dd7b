/*
 * Loads the Storage scene when this object's collider hits an object tagged LevelLoader.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class IntroScript : MonoBehaviour {

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "LevelLoader")
        {
            SceneManager.LoadScene("Storage");
        }
    }

}
