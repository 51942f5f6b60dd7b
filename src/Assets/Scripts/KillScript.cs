/*
 * Die and Reset both reload the currently loaded scene from its start.
 */
using UnityEngine;

public class KillScript : MonoBehaviour {

    public void Die () {
        Reset();
    }

    public void Reset()
    {
        Application.LoadLevel(Application.loadedLevel);
    }
}
