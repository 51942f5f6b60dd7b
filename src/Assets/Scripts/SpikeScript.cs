using UnityEngine;

public class SpikeScript : MonoBehaviour {
   
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            // The player needs a KillScript; Die reloads the current level.
            other.GetComponent<KillScript>().Die();
        }
    }

    // Update is called once per frame
    void Update () {
	
	}
}
