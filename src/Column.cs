/*
 * Adds a score point through GameControl whenever a collider carrying a Bird enters this column's
 * trigger.
 */
using UnityEngine;

public class Column : MonoBehaviour {

	public Transform top;								
	public Transform bot;
   
	void OnTriggerEnter2D (Collider2D other)
    {
		if (other.GetComponent<Bird>() != null)
        {
            GameControl.instance.BirdScored();
        }

	}
}
