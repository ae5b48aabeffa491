/*
 * Keeps the player's health in a static that the tests set.
 */
using UnityEngine;

public class CollisionControlScript : MonoBehaviour {

    public static int PlayerHealth;
}
