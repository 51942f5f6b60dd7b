using UnityEngine;

/// <summary>
/// Sends this object back to where it started whenever it touches a Thorn.
/// </summary>
public class BirchScript : MonoBehaviour {

    private Vector3 SpawnPoint;
    Rigidbody2D rb;
    // Use this for initialization
    void Start () {
        SpawnPoint = transform.position;
        rb = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update () {
	
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Thorn")
        {
            // Zeroing velocity after the teleport stops old momentum carrying it off the spawn
            // point.
            transform.position = SpawnPoint;
            rb.velocity = Vector2.zero;
        }
    }
}
