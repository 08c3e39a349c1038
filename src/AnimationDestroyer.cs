/*
 * Destroys the GameObject this script is attached to whenever its DestroyGameObject method is
 * called.
 */
using UnityEngine;

public class AnimationDestroyer : MonoBehaviour {

	void DestroyGameObject () {
		Destroy (gameObject);
	}
}
