using UnityEngine;

public class TrunkScript : MonoBehaviour {


    public GameObject note;
	// Use this for initialization

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Nut")
        {
            // Only shows the note; nothing here hides it again.
            note.SetActive(true);
        }
    }
}
