using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SlowTextScript : MonoBehaviour
{

    public float delay = 0.05f;
    int counter;
    public AudioClip[] bossSounds;
    private AudioSource audioSource;
    // Attach this script as a Component of a UI Text.
    string message;
    Text textComp;

    void Start()
    {
        audioSource = GetComponentInChildren<AudioSource>();
        // Fetch the Text Component
        textComp = GetComponent<Text>();
        // Save the original text.
        message = textComp.text;
        // Clear the text.
        textComp.text = string.Empty;
        counter = 0;
        // Start the coroutine we define below.
        StartCoroutine(TypeText());
    }

    IEnumerator TypeText()
    {
        // ToCharArray copies the text, so the letters typed are fixed once typing starts.
        foreach (char letter in message.ToCharArray())
        {
            if (counter == 0)
            {
                // Integer Range excludes 8, giving indices 1 to 7, so bossSounds needs at least
                // eight clips.
                int randomInt = Random.Range(1, 8);
                audioSource.PlayOneShot(bossSounds[randomInt]);
            }
            // A voice clip plays on letters 0, 3, 6 and so on: one per three characters.
            counter = (counter + 1) % 3;
            textComp.text += letter;
            yield return new WaitForSeconds(delay);
        }
    }
}
