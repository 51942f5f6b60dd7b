/*
 * Plays a scripted conversation in a UI Text, typing one line at a time and moving to the next
 * line on each z or return press. Start saves the Text's authored content as the first line,
 * clears the display and starts typing it. Update uses commNumber as the current step: each press
 * replaces message, clears the display, increments commNumber and starts a new TypeText for that
 * step. TypeText appends one character per delay and plays a random voice clip every fifth
 * character while voiceQuickFix is set. Once commNumber reaches 11, the next Update loads the
 * MainLevel scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StorageScript : MonoBehaviour
{

    /// <summary>
    /// Seconds waited after each character, so an 80-character line takes about 4 seconds at the
    /// default 0.05.
    /// </summary>
    public float delay = 0.05f;
    /// <summary>
    /// While false, TypeText plays no voice clips; it is cleared for Daniel's lines and set again
    /// for Eugene's.
    /// </summary>
    private bool voiceQuickFix;
    /// <summary>
    /// Position in the five-character voice cycle, where a clip plays only at 0; it is shared by
    /// every running TypeText and is reset only in Start.
    /// </summary>
    int counter;
    /// <summary>
    /// Current dialogue step, from 0 for the authored opening line up to 11, which loads the next
    /// scene; TypeText also checks it to stop typing a replaced line.
    /// </summary>
    int commNumber;
    Text instruction;

    /// <summary>
    /// Voice clips chosen at random by TypeText; only indices 1 to 6 are played, so the array needs
    /// at least seven entries.
    /// </summary>
    public AudioClip[] eugeneSounds;

    private bool grabOne;
    private bool grabTwo;

    private AudioSource audioSource;
    // Attach this script as a Component of a UI Text.
    string message;
    Text textComp;

    void Start()
    {
        voiceQuickFix = true;
        grabOne = false;
        grabTwo = false;
        audioSource = GetComponentInChildren<AudioSource>();
        // Fetch the Text Component
        textComp = GetComponent<Text>();
        // Save the original text.
        message = textComp.text;
        // Clear the text.
        textComp.text = string.Empty;

        //Set commNumber to 0
        commNumber = 0;
        // Starting at 0 makes the first character of the opening line play a clip.
        counter = 0;
        // Start the coroutine we define below.
        StartCoroutine(TypeText(commNumber));
    }

    void Update()
    {
        // Each branch reads GetKeyDown, so holding the key advances only one step, and a press
        // while a line is still typing cuts it short and starts the next line.
        if (commNumber == 0)
        {
            if (Input.GetKeyDown("z") || Input.GetKeyDown("return"))
            {
                message = "Boy: Uhm.... my name is Daniel.";
                textComp.text = string.Empty;
                commNumber++;
                // This reply is Daniel's, so it is typed without voice clips.
                voiceQuickFix = false;
                StartCoroutine(TypeText(commNumber));
            }
        }
        else if (commNumber == 1)
        {
            if (Input.GetKeyDown("z") || Input.GetKeyDown("return"))
            {
                message = "Eugene: Nice to meet you, Daniel. I know this may be a bit rude, but I really need your help. Please, can you hand me that book, that one next to the door?";
                textComp.text = string.Empty;
                commNumber++;
                voiceQuickFix = true;
                grabOne = true;
                StartCoroutine(TypeText(commNumber));
            }
        }
        else if (commNumber == 2)
        {
            if (Input.GetKeyDown("z") || Input.GetKeyDown("return"))
            {
                message = "Eugene: My dear thanks, human. Now, would you kindly light both of these torches for me?";
                textComp.text = string.Empty;
                commNumber++;
                StartCoroutine(TypeText(commNumber));
            }
        }
        else if (commNumber == 3)
        {
            if (Input.GetKeyDown("z") || Input.GetKeyDown("return"))
            {
                message = "Eugene: Thanks so much for your help, I couldn't have done this alone. Now that I know I can trust you, I can tell you my story.";
                textComp.text = string.Empty;
                commNumber++;
                StartCoroutine(TypeText(commNumber));
            }
        }
        else if (commNumber == 4)
        {
            if (Input.GetKeyDown("z") || Input.GetKeyDown("return"))
            {
                message = "Eugene: I used to be a powerful Wizard, protecting lands far and wide with my powers, until, one day, an evil Necromancer decided to pay me a visit.";
                textComp.text = string.Empty;
                commNumber++;
                StartCoroutine(TypeText(commNumber));
            }
        }
        else if (commNumber == 5)
        {
            if (Input.GetKeyDown("z") || Input.GetKeyDown("return"))
            {
                message = "Eugene: Valiantly, I fought him, knowing that if I failed, all the people that I protected would be utterly obliverated. But he was by far stronger than me.";
                textComp.text = string.Empty;
                commNumber++;
                StartCoroutine(TypeText(commNumber));
            }
        }
        else if (commNumber == 6)
        {
            if (Input.GetKeyDown("z") || Input.GetKeyDown("return"))
            {
                message = "He easily won the duel, and just before dealing the final blow... he decided not to kill me.";
                textComp.text = string.Empty;
                commNumber++;
                StartCoroutine(TypeText(commNumber));
            }
        }
        else if (commNumber == 7)
        {
            if (Input.GetKeyDown("z") || Input.GetKeyDown("return"))
            {
                message = "He decided to torture me for the rest of my life, trapping me in this fragile frame.";
                textComp.text = string.Empty;
                commNumber++;
                StartCoroutine(TypeText(commNumber));
            }
        }
        else if (commNumber == 8)
        {
            if (Input.GetKeyDown("z") || Input.GetKeyDown("return"))
            {
                message = "Eugene: Daniel, I seriously need your help. Please help me get rid of this powerless form, so that I may claim revenge upon the evil Necromancer.";
                textComp.text = string.Empty;
                commNumber++;
                StartCoroutine(TypeText(commNumber));
            }
        }
        else if (commNumber == 9)
        {
            if (Input.GetKeyDown("z") || Input.GetKeyDown("return"))
            {
                message = "Daniel: ...I'm sorry, but absolutely not. Seriously man, I don't even know how to fight.";
                textComp.text = string.Empty;
                commNumber++;
                // Daniel speaks again, so the voice is off for this line and turned back on at the
                // next step.
                voiceQuickFix = false;
                StartCoroutine(TypeText(commNumber));
            }
        }
        else if (commNumber == 10)
        {
            if (Input.GetKeyDown("z") || Input.GetKeyDown("return"))
            {
                message = "Eugene: Well, I wasn't asking.";
                textComp.text = string.Empty;
                commNumber++;
                voiceQuickFix = true;
                StartCoroutine(TypeText(commNumber));
            }
        }
        else if (commNumber == 11)
        {
            // Runs on the first frame after the final line starts, without waiting for another key
            // press.
            SceneManager.LoadScene("MainLevel");
        }

    }

    IEnumerator TypeText(int number)
    {
        // ToCharArray runs once, so later changes to message don't alter the line already being
        // typed; only the step check below stops it.
        foreach (char letter in message.ToCharArray())
        {
            if (counter == 0 && voiceQuickFix)
            {
                // With int bounds the upper limit is excluded, giving 1 to 6.
                int randomInt = Random.Range(1, 7);
                audioSource.PlayOneShot(eugeneSounds[randomInt]);
            }
            counter = (counter + 1) % 5;
            // After a press moves commNumber on, the older coroutine stops here on its next step
            // and adds nothing to the new line's cleared text.
            if (number != commNumber)
            {
                break;
            }
            textComp.text += letter;
            yield return new WaitForSeconds(delay);
        }
    }
}
