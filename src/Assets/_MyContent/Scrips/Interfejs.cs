/*
 * Drives the in-game UI on the camera object, together with Igra and CountDown: live distance
 * labels, the pause menu, the end-score menu and the sound/FX toggles. Button handlers record the
 * action in btnClicked and fire a menu's Sakrij or Prikazi trigger. WaitPPM then plays a popup
 * sound, and MeniScoreUpAnimEnd later calls UcitajScenu, which loads a scene based on btnClicked.
 * Delays use CountDown.WaitForRealSeconds because timeScale may be 0.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class Interfejs : MonoBehaviour {

	Text txtEndScore;
	Text txtHighScore;
	Text txtPGameScore;
	Text txtMaxDist;
	Text txtDist;
	CountDown cntD;
	GameObject btnPause;
	Animator animMeni;
	Animator animPauza;
	Igra igra;
	public Sprite imgSoundOn;
	public Sprite imgSoundOff;
	public Sprite imgFXOn;
	public Sprite imgFXOff;
	Audio audioC;
	GameObject Shade;
	/// <summary>
	/// The last menu action. WaitPPM reads it to pick the show or hide sound, and UcitajScenu reads
	/// it to pick the scene. An empty value loads nothing.
	/// </summary>
	string btnClicked="";
	
	// Use this for initialization
	void Start () {
		txtDist=GameObject.Find("txtDist").GetComponent<Text>();
		txtMaxDist=GameObject.Find("txtMaxDist").GetComponent<Text>();
		txtEndScore=GameObject.Find("txtEndScore").GetComponent<Text>();
		txtHighScore=GameObject.Find("txtHighScore").GetComponent<Text>();
		txtPGameScore=GameObject.Find("txtPGameScore").GetComponent<Text>();
		btnPause=GameObject.Find("btnPause");
		
		
		if (GameObject.Find("MeniEndScore")!=null)
		{
			animMeni=GameObject.Find("MeniEndScore").GetComponent<Animator>();	
		}
		
		if (GameObject.Find("MeniPauza")!=null)
		{
			animPauza=GameObject.Find("MeniPauza").GetComponent<Animator>();	
		}
		
		if (GameObject.Find("AUDIO")!=null)
		{
			audioC=GameObject.Find("AUDIO").transform.GetComponent<Audio>();
		}
		
		Shade=GameObject.Find("Shade");
		// Igra is taken from the main camera, and Update reads its state every frame.
		igra=Camera.main.transform.GetComponent<Igra>();
		SetImgSound();
		SetImgFX();
		cntD=transform.GetComponent<CountDown>();
	}
	
	// Update is called once per frame
	void Update () {
		// Escape is ignored while the mouse button is held, so it does not pause in the middle of
		// a swing.
		if(Input.GetKeyDown(KeyCode.Escape) && !Input.GetMouseButton(0))
		{
			btnPauseClick();
		}
		
		if (!igra.bZaustavi)
		{
			// Shown distance is GameMaxDist + bonusScore * bonusScoreVal. For example, 120 + 3 *
			// 10 gives "150 M".
			txtDist.text=(Score.GameMaxDist+Score.bonusScore*Score.bonusScoreVal)+" M";
			// Shows how far remains to the best distance. For example, MaxDist 400 with a current
			// 150 gives "250 M". Once the best is passed, the label is blank.
			if (Score.MaxDist-Score.GameMaxDist-Score.bonusScore*Score.bonusScoreVal > 0)
			{
				txtMaxDist.text=(Score.MaxDist-Score.GameMaxDist-Score.bonusScore*Score.bonusScoreVal)+" M";
			}else
			{
				txtMaxDist.text="";
			}
		}
		
	}
	
	public void btnRestartClick()
	{
		
		btnClicked="restart";
		// Clearing a pending Prikazi keeps it from firing after Sakrij.
		animMeni.ResetTrigger("Prikazi");
		animMeni.SetTrigger("Sakrij");
		StartCoroutine(WaitPPM());
		
		
		if(audioC!=null) 
		{
			audioC.PlayBtnClick();
		}
	}
	
	public void btnHomeClick()
	{
		
		btnClicked="home";
		animMeni.ResetTrigger("Prikazi");
		animMeni.SetTrigger("Sakrij");
		

		
		StartCoroutine(WaitPPM());
		if(audioC!=null) 
		{
			audioC.PlayBtnClick();
		}
	}
	
	public void btnPauseClick()
	{
		// Uses the same cooldown and running check as Igra.Pauziraj, so the menu only opens when
		// the game will actually pause.
		if (igra.vremePauze> igra.vremeSledecePauze && !igra.bZaustavi)
		{
			txtPGameScore.text=Score.LastMaxDist+" M";
			
			btnClicked="pause";	
			animPauza.ResetTrigger("Sakrij");
			animPauza.SetTrigger("Prikazi");
			Shade.GetComponent<RectTransform>().anchoredPosition=new Vector3(0,0,0);
			

			if(audioC!=null  && !igra.bZaustavi) 
			{
				// With btnClicked "pause", WaitPPM plays the show-popup sound.
				StartCoroutine(WaitPPM());
			};
			if(audioC!=null) 
			{
				audioC.PlayBtnClick();
			}
			
			// Pauses after the menu is triggered. The same condition was checked above, so
			// Pauziraj's own gate passes.
			igra.Pauziraj();
		}
	}
	
	
	public void btnSoundClick()
	{
		if(audioC!=null) 
		{
			audioC.SoundEnabled=!audioC.SoundEnabled;	
			if (GameObject.Find("btnSound")!=null) 
			{
				Image img=GameObject.Find("btnSound").transform.GetComponent<Image>();
				img.sprite=(audioC.SoundEnabled ? imgSoundOn : imgSoundOff);
			}
			
			audioC.PlayBtnClick();
		}
	}
	private void SetImgSound()
	{
		if(audioC!=null && GameObject.Find("btnSound")!=null) 
		{
			Image img=GameObject.Find("btnSound").transform.GetComponent<Image>();
			img.sprite=(audioC.SoundEnabled ? imgSoundOn : imgSoundOff);
		}
	}
	
	public void btnFXClick()
	{
		if(audioC!=null) 
		{
			audioC.FXEnabled=!audioC.FXEnabled;	
			if (GameObject.Find("btnFX")!=null) 
			{
				Image img=GameObject.Find("btnFX").transform.GetComponent<Image>();
				img.sprite=(audioC.FXEnabled ? imgFXOn : imgFXOff);
			}

			audioC.PlayBtnClick();
		}
	}
	private void SetImgFX()
	{
		if(audioC!=null && GameObject.Find("btnFX")!=null) 
		{
			Image img=GameObject.Find("btnFX").transform.GetComponent<Image>();
			img.sprite=(audioC.FXEnabled ? imgFXOn : imgFXOff);
		}
	}
	
	public void btnPlayClick()
	{
		
		// Resuming is left to the countdown. This method does not call Igra.Nastavi itself.
		btnClicked="play";
		animPauza.ResetTrigger("Prikazi");
		animPauza.SetTrigger("Sakrij");		
		
		cntD.StartCountDown();
		btnPause.GetComponent<Button>().interactable=true;
		StartCoroutine(WaitPPM());
		if(audioC!=null) 
		{
			audioC.PlayBtnClick();
		}
	}
	
	public void btnHome2Click()
	{
		
		btnClicked="home";
		animPauza.ResetTrigger("Prikazi");
		animPauza.SetTrigger("Sakrij");		

		StartCoroutine(WaitPPM());
		if(audioC!=null) 
		{
			audioC.PlayBtnClick();
		}
	}
	
	IEnumerator WaitPPM()
	{	
		// Waits in real seconds, since timeScale is 0 while paused.
		yield return StartCoroutine(CountDown.WaitForRealSeconds(0.15f));
		if(audioC!=null) 
		{
			if(btnClicked=="pause")
			{
				audioC.PlayShowPopup();
			}
			else
			{
				audioC.PlayHidePopup();
			}
		}
		
	}
	
	
	/// <summary>
	/// Speed 1000 makes the pause menu's hide animation finish almost at once. The end menu appears
	/// after pauza real seconds.
	/// </summary>
	public void PrikaziMeniKraj(int gameScore,float pauza)
	{
		ZenvirixCMS.Instance.ShowInterstitial(2);
		animPauza.ResetTrigger("Prikazi");
		animPauza.SetTrigger("Sakrij");
		animPauza.speed=1000;
		cntD.StopCountDown2();
		btnPause.GetComponent<Button>().interactable=false;
		
		StartCoroutine(WaitPrikaziMeniKraj(pauza));
		
	}
	
	IEnumerator WaitPrikaziMeniKraj(float pauza)
	{	
		// After the delay, the pause menu is hidden and the countdown stopped again, then the
		// final scores are written.
		yield return StartCoroutine(CountDown.WaitForRealSeconds(pauza));
		Shade.GetComponent<RectTransform>().anchoredPosition=new Vector3(0,0,0);
		btnPause.SetActive(false);
		animPauza.ResetTrigger("Prikazi");
		animPauza.SetTrigger("Sakrij");
		animPauza.speed=1000;
		cntD.StopCountDown2();
		txtDist.text=(Score.GameMaxDist+Score.bonusScore*Score.bonusScoreVal)+" M";
		// Uses the same formula as the live label, so the end score matches the last distance
		// shown.
		txtEndScore.text=(Score.GameMaxDist+Score.bonusScore*Score.bonusScoreVal)+" M";
		txtHighScore.text=Score.LastMaxDist+" M";
		
		
		if (animMeni!=null)
		{
			animMeni.SetTrigger("Prikazi");
		}
		
		if(audioC!=null) 
		{
			audioC.PlayGameOver();
			// The new-high-score sound follows game over by 1.2 real seconds, and only when audio
			// exists.
			StartCoroutine(WaitHighScore());
		}
		
	}
	
	IEnumerator WaitHighScore()
	{	
		yield return StartCoroutine(CountDown.WaitForRealSeconds(1.2f));
		audioC.PlayNewHighScore();
	}
	
	public void MeniScoreDownAnimEnd()
	{
		btnPause.GetComponent<Button>().interactable=false;
	}
	
	public void MeniScoreUpAnimEnd()
	{
		// After game over, any recorded action loads a scene. During play, only "home" does, so
		// closing with "play" loads nothing.
		if (igra.bKrajIgre)
		{
			UcitajScenu();
		}
		else
		{
			if (btnClicked=="home"){
				UcitajScenu();	
			}
			
		}
		
	}
	
	public void UcitajScenu()
	{
		// "restart" loads the game scene "igra", and "home" loads "meni". Other values, such as
		// "play" or "pause", load nothing.
		switch (btnClicked)
		{
		case "restart":
			int rng=Mathf.CeilToInt(Random.Range(0,10));
			if (rng>5)
			{
				Application.LoadLevel("igra");
			}
			else
			{
				Application.LoadLevel("igra");	
			}
			break;
		case "home":
			Application.LoadLevel("meni");
			break;
			
		}
	}
	
}
