/*
 * Counts 3, 2, 1 in txtCountDown one real second apart, then clears it and resumes the game
 * through Igra.Nastavi; real time keeps running at time scale 0, and StopCountDown2 cancels the
 * count midway.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CountDown : MonoBehaviour {

	Text txtCountDown;

	void Start () {
		txtCountDown=GameObject.Find("txtCountDown").GetComponent<Text>();
	}

	public static IEnumerator WaitForRealSeconds(float time)
	{
		float kraj=Time.realtimeSinceStartup+time;
		while (Time.realtimeSinceStartup < kraj)
		{
			yield return null;
		}
	}

	public void StartCountDown()
	{
		StartCoroutine(Odbroj());
	}

	IEnumerator Odbroj()
	{
		for (int i=3; i>0; i--)
		{
			txtCountDown.text=i.ToString();
			yield return StartCoroutine(WaitForRealSeconds(1f));
		}
		txtCountDown.text="";
		GetComponent<Igra>().Nastavi();
	}

	public void StopCountDown2()
	{
		StopAllCoroutines();
		txtCountDown.text="";
	}
}
