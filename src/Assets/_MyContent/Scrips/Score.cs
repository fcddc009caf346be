/*
 * Each frame takes the root's whole-unit x gain since Start as distance, keeps its best, adds 10
 * per bonus item for the score, e.g. 0 + 1 × 10 = 10, and raises LastMaxDist past the saved best;
 * once the game is over it saves the run once.
 */
using UnityEngine;

public class Score : MonoBehaviour {

	public static int GameMaxDist=0;
	public static int bonusScore=0;
	public static int bonusScoreVal=10;
	public static int MaxDist=0;
	public static int LastMaxDist=0;
	Transform teddyRoot;
	float startX;
	Igra igra;
	bool bZapisano=false;

	void Start () {
		GameMaxDist=0;
		bonusScore=0;
		MaxDist=Statistics.GetMaxDist();
		LastMaxDist=MaxDist;
		teddyRoot=GameObject.Find("root").transform;
		startX=teddyRoot.position.x;
		igra=GetComponent<Igra>();
	}

	void Update () {
		int dist=(int)(teddyRoot.position.x-startX);
		if (dist>GameMaxDist) GameMaxDist=dist;
		int score=GameMaxDist+bonusScore*bonusScoreVal;
		if (score>LastMaxDist) LastMaxDist=score;

		if (igra.bKrajIgre && !bZapisano)
		{
			bZapisano=true;
			Statistics.ZapisiIgru(GameMaxDist, bonusScore, score, igra.vreme);
		}
	}
}
