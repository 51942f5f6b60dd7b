/*
 * Holds how much a pickup adds to the player's life or mana.
 */
using UnityEngine;

public class RegenScript : MonoBehaviour {
    public int healAmnt;
}
