using UnityEngine;

public class PlayerScript : MonoBehaviour {
	// Horizontal speed of the player, which ScrollingScript moves the layers by.
	public static float speed=2f;
}
