/*
 * When the player touches it, turns the gotIt image white and hides this pickup object.
 */
using UnityEngine;
using UnityEngine.UI;

public class CollectScript : MonoBehaviour {
    public Image gotIt;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            gotIt.color = Color.white;
            gameObject.SetActive(false);
        }
    }
}
