/*
 * Forwards trigger entries from this child collider to the Wolf on its parent, which decides
 * whether to chase.
 */
using UnityEngine;

public class WolfCollider : MonoBehaviour {

    private Wolf wolf;

	// Use this for initialization
	void Start ()
    {
        wolf = transform.parent.GetComponent<Wolf>();
	}
	
	void OnTriggerEnter(Collider other)
    {
        wolf.TriggerEntered(other);
    }
}
