/*
 * Runs the rope-swing gameplay. A tap fires the rope from the rope's parent body toward a target
 * placed at a fixed viewport point, and FixedUpdate grows the rope until it reaches the target,
 * then enables the HingeJoint2D and reels in to a minimum length. Releasing detaches the rope and
 * lets the body fall. LateUpdate moves the character root to follow the rope parent, blending
 * between hands during a swap. Pauziraj and Nastavi freeze and restore time and the body's
 * velocity, guarded by a cooldown counted in unscaled time. HitWall ends the run and asks
 * Interfejs for the end menu.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class Igra : MonoBehaviour {
	
	/// <summary>
	/// Static count of Start calls across all game scene loads.
	/// </summary>
	public static int instant=0;
	private Vector3 anchor=Vector3.zero;
	private Vector3 dir=Vector3.zero;
	private Transform handL;
	private Transform handR;
	private Vector3 hand;
	/// <summary>
	/// Lerp factor for the hand swap. It is reset to 0 on each swap and grows by 4.5 per second in
	/// FixedUpdate, so a swap blends over about 0.22 s. Lerp clamps values above 1.
	/// </summary>
	private float swapHandsTime=1.1f;
	private bool bLeftHand=true;
	/// <summary>
	/// Viewport point: 0.55 of the width, at the top edge, 9 units in front of the camera.
	/// </summary>
	private Vector3 TargetLoc=new Vector3(0.55f,1f,9f);
	private Transform teddyRoot;
	/// <summary>
	/// Rope parent position from the previous LateUpdate, used to move the character by the
	/// parent's per-frame displacement.
	/// </summary>
	private Vector3 ParentOldPos=Vector3.zero;
	private Transform rope;
	private Transform target;
	private Transform target1;
	private Transform target2;
	private Transform col_head;
	private Transform col_hips;
	private Transform head;
	private Transform hips;
	private Transform PET;
	private Vector3 LastVelocity;
	private HingeJoint2D hinge;
	private float angle;
	private bool bStart=false;
	private bool bFalling=false;
	private Animator anim;
	/// <summary>
	/// ropeScale is the rope's local y scale, which is 10 per world unit. That is why dist is
	/// multiplied by 10 and the hinge anchor is -dist/10.
	/// </summary>
	private float ropeScale=0f;
	private float ropeShootSpeed=500f;
	public bool bShootRope=false;
	private bool bShortenRope=false;
	private float dist=0;
	/// <summary>
	/// A scale of 15 keeps the rope at least 1.5 world units long.
	/// </summary>
	private float minRopeScale=15f;
	private float ropeShortenSpeed=25f;
	public bool bKrajIgre=false;
	public bool bZaustavi=true;
	/// <summary>
	/// Minimum unscaled seconds between pause and resume toggles, compared against vremePauze.
	/// </summary>
	public float vremeSledecePauze=0.5f;
	GameObject TUTORIAL;
	GameObject TUTORIAL_S;
	GameObject TUTORIAL_F;
	Audio audioC;
	private float oldTimeScale=1f;
	
	/// <summary>
	/// Play time in real seconds. It stays 0 until the first resume, which marks the tutorial
	/// state.
	/// </summary>
	public float vreme=0f;
	public float vremePauze=0f;
	
	ParticleSystem puff;
	ParticaleAnimator puffControl;
	
	
	void Awake () 
	{
		if (!GlavniMeni.bSplash) 
		{
			GlavniMeni.bSplash=true;
			Application.LoadLevel("splashScreen");
		}
	}
	
	void Start ()
	{	
		Time.timeScale=1f;
		instant++;
		vreme=0f;
		Input.multiTouchEnabled=false;
		PET=GameObject.Find("Pet").transform;
		handL=GameObject.Find("f_index_01_L").transform;
		handR=GameObject.Find("f_index_01_R").transform;
		hand=handL.position;
		teddyRoot=GameObject.Find("root").transform;
		rope=GameObject.Find("rope").transform;
		target1=GameObject.Find("target").transform;
		target2=GameObject.Find("target2").transform;
		target=target1;
		hinge=rope.parent.GetComponent<HingeJoint2D>();
		anim=PET.GetComponent<Animator>();
		anim.SetBool("bEnd",false);
		
		rope.parent.rigidbody2D.Sleep();
		GameObject.Find("Mesh").renderer.sortingLayerName="Default";
		GameObject.Find("Mesh").renderer.sortingOrder=0;
		
		
		col_head=GameObject.Find("Col_head").transform;
		col_hips=GameObject.Find("Col_hips").transform;
		head=GameObject.Find("eye_R").transform;
		hips=GameObject.Find("spine").transform;
		
		
		puff=GameObject.Find("Puff").particleSystem;
		puff.renderer.sortingLayerName="particles";
		puff.Stop();
		
		puffControl=GameObject.Find("Puff").GetComponent<ParticaleAnimator>();
		puffControl.Stop();
		
		col_head.position=head.position;
		col_hips.position=hips.position;
		
		TUTORIAL=GameObject.Find("TUTORIAL");
		TUTORIAL.transform.position=new Vector3(0,0.6f,0f);
		TUTORIAL_S=GameObject.Find("TUTORIAL_S");
		TUTORIAL_F=GameObject.Find("TUTORIAL_F");
		
		if (GameObject.Find("AUDIO")!=null) 
		{
			audioC=GameObject.Find("AUDIO").transform.GetComponent<Audio>();
		}
		
		
	}
	
	void Update ()
	{	
		// Uses unscaled time so the cooldown keeps running while timeScale is 0.
		vremePauze+=Time.unscaledDeltaTime;
		
		if (!bZaustavi)
		{
			// Dividing by timeScale turns scaled time back into real seconds. For example, at
			// timeScale 1.3 a 0.013 s step adds 0.01. This branch never runs while paused, so it
			// never divides by 0.
			vreme+=Time.deltaTime/Time.timeScale;
		}
		else
		{	
			// bZaustavi starts true, so before the first resume any tap starts the game. Later
			// resumes need another caller of Nastavi.
			if (vreme == 0)
			{
				if (Input.GetMouseButtonDown(0))
				{
					Nastavi();		
				}
			}

		}
		
		// After game over, input is ignored, but timers and LateUpdate keep running.
		if (bKrajIgre) return;
		
		if (!bZaustavi)
		{
			if (Input.GetMouseButtonDown(0))
			{
				
				// Lets the body rotate while swinging. On release it is locked again.
				rope.parent.rigidbody2D.fixedAngle=false;
				bShortenRope=false;
				bFalling=false;
				// A tap is ignored while the rope is still extending.
				if (!bShootRope)
				{
					audioC.PlayRopeswoosh();
					// The first tap plays the start animation. Each later tap alternates hands:
					// from bLeftHand false it goes to tGrabRight, from true to tGrabLeft.
					if (!bStart) {
						bStart=true;
						anim.SetTrigger("tStart");
						bLeftHand=false;
					}
					else
						if (bLeftHand)
					{
						bLeftHand=false;
						anim.SetTrigger("tGrabLeft");
						
						swapHandsTime = 0f;
						// The sorting order draws the rope behind (-5) or in front (5) of the
						// character, depending on the hand.
						rope.GetComponent<SpriteRenderer>().sortingOrder=-5;
					}
					else
					{
						bLeftHand=true;
						anim.SetTrigger("tGrabRight");
						
						swapHandsTime = 0f;
						rope.GetComponent<SpriteRenderer>().sortingOrder=5;
					}
					
					// The two targets alternate. The one not in use is moved to TargetLoc and
					// becomes current, while the previous one stays where it was.
					if (target1==target) {
						target2.position=Camera.main.ViewportToWorldPoint(TargetLoc);
						target=target2;
					}
					else
					if (target2==target) {
						target1.position=Camera.main.ViewportToWorldPoint(TargetLoc);
						target=target1;	
					}
					
					// Distance is measured in the rope's z plane and converted to scale units.
					dist= Vector3.Distance(new Vector3(target.position.x,target.position.y,rope.position.z),rope.position)*10;
					bShootRope=true;
					
					dir= new Vector3(target.position.x,target.position.y,rope.position.z) - rope.position;
					
					angle=Mathf.Atan2(dir.y,dir.x)*Mathf.Rad2Deg;
					// The rope extends along its local -y. Rotating by angle+90 points that axis
					// along dir.
					rope.parent.rotation=Quaternion.AngleAxis(angle + 90, Vector3.forward);
					
				}
			}
			
			if (Input.GetMouseButtonUp(0))
			{
				// Releasing collapses the rope, detaches the hinge and starts the fall.
				bShootRope=false;
				bShortenRope=false;
				ropeScale=0;
				rope.localScale=new Vector3(0.3f,0f,1f);
				hinge.connectedBody=null;
				hinge.enabled=false;
				
				// The falling animation plays only if the player is still falling 0.2 s later, so
				// a quick re-tap skips it.
				StartCoroutine(DelayFall());
				
				bFalling=true;
				rope.parent.rigidbody2D.fixedAngle=true;
			}
		}
	}
	public void HitCeiling()
	{
	}
	void FixedUpdate() {
		if (bKrajIgre) return;
		
		
		if (bShootRope)
		{
			// The body moves while the rope extends, so the aim is recomputed every physics step.
			dir= new Vector3(target.position.x,target.position.y,rope.position.z) - rope.position;
			
			angle=Mathf.Atan2(dir.y,dir.x)*Mathf.Rad2Deg;
			rope.parent.rotation=Quaternion.AngleAxis(angle + 90, Vector3.forward);
			dist= Vector3.Distance(new Vector3(target.position.x,target.position.y,rope.position.z),rope.position)*10;
			
			
			// The rope grows 500 per second. For example, with a 0.02 s step it grows 10 per step,
			// so dist 60 (6 units) is reached in 6 steps.
			if (!bShortenRope && dist > 0 && ropeScale<=dist)
			{
				ropeScale+=ropeShootSpeed*Time.fixedDeltaTime;
				
				if (ropeScale >= dist)
				{
					bShortenRope=true;
					
					// Clamping to dist puts the hinge anchor exactly at the target. Clearing
					// bShootRope stops re-aiming, and bShortenRope starts reeling in.
					ropeScale=dist;
					rope.localScale=new Vector3(0.3f,ropeScale,1f);
					anchor=new Vector3(0,-dist/10,0);
					hinge.enabled=true;
					hinge.connectedBody=target.rigidbody2D;
					hinge.anchor=anchor;
					dist=0;
					bShootRope=false;
				}
				else
				{
					rope.localScale=new Vector3(0.3f,ropeScale,1f);
				}
			}
		}
		// Reels in 25 per second down to minRopeScale, moving the anchor each step to pull the
		// body toward the target. From 60 this takes 1.8 s.
		if (bShortenRope && ropeScale >=minRopeScale)
		{
			ropeScale-=ropeShortenSpeed*Time.fixedDeltaTime;
			if (ropeScale < minRopeScale) ropeScale=minRopeScale;
			dist=ropeScale;
			rope.localScale=new Vector3(0.3f,ropeScale,1f);
			anchor=new Vector3(0,-dist/10,0);
			hinge.anchor=anchor;
		}
		// Advances the hand-swap blend until it reaches 1.1.
		if (swapHandsTime<1.1f) swapHandsTime+=4.5f*Time.fixedDeltaTime;
	}
	
	void LateUpdate()
	{
		float zOffset=0;
		if (bFalling)
		{
			// While falling, the root only carries the parent's movement since the last frame.
			teddyRoot.position+=(rope.parent.position-ParentOldPos);
		}
		else
		{
			if (bLeftHand) 
			{
				zOffset=-2f;
				hand=Vector3.Lerp(handL.position,handR.position,swapHandsTime);
			}
			else{
				hand=Vector3.Lerp(handR.position,handL.position,swapHandsTime);
			}
			
			// At t=0 the root just follows the parent's displacement. At t>=1 it is placed so the
			// hand, offset in z, lands on the rope parent. Values in between blend the two.
			teddyRoot.position=Vector3.Lerp(teddyRoot.position+(rope.parent.position-ParentOldPos), (rope.parent.position-(hand+new Vector3(0,0,zOffset)-teddyRoot.position)),swapHandsTime);		
		}
		
		// The collider objects follow the head and spine bones after the character moves.
		col_head.position=head.position;
		col_hips.position=hips.position;
		
		ParentOldPos=rope.parent.position;
		
		if (!bZaustavi)
		{
			// Speeds up with distance: GameMaxDist 500 gives 1.2, and the 1.3 cap is reached at
			// 750. It only runs while not paused, so the paused timeScale of 0 is kept.
			Time.timeScale =1+Score.GameMaxDist/2500f;
			if (Time.timeScale>1.3f) Time.timeScale=1.3f;
		}
	}
	
	IEnumerator DelayFall()
	{
		yield return new WaitForSeconds(0.2f);
		if (bFalling) anim.SetTrigger("tFalling");
	}
	
	/// <summary>
	/// The body is frozen and hidden, and the puff is played. Pauziraj only takes effect if its
	/// cooldown has passed. Interfejs must sit on the same object.
	/// </summary>
	public void HitWall()
	{
		anim.SetTrigger("tEnd");
		anim.SetBool("bEnd",true);
		
		ropeScale=0;
		rope.localScale=new Vector3(0.3f,ropeScale,1f);
		rope.parent.rigidbody2D.isKinematic=true;
		rope.parent.rigidbody2D.Sleep();
		bKrajIgre=true;
		
		
		puffControl.Play();
		
		
		PET.FindChild("Mesh").renderer.enabled=false;
		if (PET.FindChild("zvezdica1")!=null) 
		{
			PET.FindChild("zvezdica1").renderer.enabled=false;
			PET.FindChild("zvezdica2").renderer.enabled=false;
		}
		audioC.PlayDestroy();
		Pauziraj();
		
		transform.GetComponent<Interfejs>().PrikaziMeniKraj(101,0.5f);
		
	}	
	
	
	public void Pauziraj()
	{
		// The cooldown gate. Passing it resets vremePauze, so Nastavi must then wait
		// vremeSledecePauze again.
		if (vremePauze> vremeSledecePauze) 
		{
			vremePauze=0;
			bZaustavi=true;
			// Saved so Nastavi restores the speed that was in effect, such as 1.2.
			oldTimeScale=Time.timeScale;
			Time.timeScale=0;
			// Velocity is stored before the body sleeps so Nastavi can give it back.
			if (!rope.parent.rigidbody2D.IsSleeping())
			{
				LastVelocity=rope.parent.rigidbody2D.velocity;
				rope.parent.rigidbody2D.Sleep();
			}
		}
	}
	
	public void Nastavi()
	{
		if (vremePauze> vremeSledecePauze) 
		{
			Time.timeScale=oldTimeScale;
			// The first resume removes the tutorial objects.
			if (vreme==0)
			{
				TUTORIAL.transform.position=new Vector3(100,100,0f);
				TUTORIAL_S.transform.position=new Vector3(100,100,0f);
				TUTORIAL_F.transform.position=new Vector3(100,100,0f);
				Destroy(TUTORIAL_S);
				Destroy(TUTORIAL_F);
				Destroy(TUTORIAL);
			}
			
			bZaustavi=false;
			vremePauze=0;
			if (rope.parent.rigidbody2D.IsSleeping())
			{
				
				rope.parent.rigidbody2D.WakeUp();
				// Restores the velocity stored by Pauziraj, then clears it.
				rope.parent.rigidbody2D.velocity=LastVelocity;
				
				LastVelocity=Vector3.zero;
			}
		}
	}
}
