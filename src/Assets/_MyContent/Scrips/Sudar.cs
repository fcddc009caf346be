/*
 * An Item is scored as bonus and removed; anything else calls HitWall unless the game is already
 * over.
 */
using UnityEngine;

public class Sudar : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D other)
	{
		Igra igra=Camera.main.GetComponent<Igra>();
		if (other.tag=="Item")
		{
			Score.bonusScore++;
			Destroy(other.gameObject);
		}
		else if (!igra.bKrajIgre)
		{
			igra.HitWall();
		}
	}
}
