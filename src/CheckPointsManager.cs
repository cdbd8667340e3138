/*
 * Restores the scene for a saved checkpoint. LoadCheckPoint picks one handler by integer id, and
 * each handler switches on the start objects, spawn groups and scenery that belong after that
 * point. Ids 0 to 7 work through s1, 10 to 13 through s2, and 20 to 25 through s3, so the matching
 * story reference must be assigned for the ids a scene uses. Most s1 handlers also move the katie
 * object to the player and reset FPC.footWater. Most story fields are null-checked before use, so
 * a missing or destroyed object is skipped rather than throwing.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;
public class CheckPointsManager:MonoBehaviour{
	public story1 s1; public story2 s2; public story3 s3;
	public weaponswap ws;
	public FirstPersonController FPC;
	
	/// <summary>
	/// Holds checkpoint objects set in the Inspector; the handlers below key only on the id passed
	/// to LoadCheckPoint.
	/// </summary>
	public List<checkpoint> CheckPoints=new List<checkpoint>();
	/// <summary>
	/// Ids without a case (8, 9, 14 to 19, above 25 or below 0) match nothing in the switch and
	/// change nothing, with no error.
	/// </summary>
	public void LoadCheckPoint(int identifier){
		switch(identifier){
			case 0: Checkpoint0(); break;
			case 1: Checkpoint1(); break;
			case 2: Checkpoint2(); break;
			case 3: Checkpoint3(); break;
			case 4: Checkpoint4(); break;
			case 5: Checkpoint5(); break;
			case 6: Checkpoint6(); break;
			case 7: Checkpoint7(); break;
			case 10: Checkpoint10(); break;
			case 11: Checkpoint11(); break;
			case 12: Checkpoint12(); break;
			case 13: Checkpoint13(); break;
			case 20: Checkpoint20(); break;
			case 21: Checkpoint21(); break;
			case 22: Checkpoint22(); break;
			case 23: Checkpoint23(); break;
			case 24: Checkpoint24(); break;
			case 25: Checkpoint25(); break;
		}
	}
	
	/// <summary>
	/// Id 0 is a valid case but restores nothing, leaving the scene as it was loaded.
	/// </summary>
	public void Checkpoint0(){
	}
	
	public void Checkpoint1(){
		// Only this handler returns early when s1 is unassigned or destroyed; the other s1
		// handlers dereference s1 directly and need it set.
		if(!s1 == true){return;}
		if(s1.start4!=null){s1.start4.SetActive(true);}
		if(s1.spawns4!=null){s1.spawns4.SetActive(true);}
		// Disabling, moving and re-enabling katie places it at the player's current position and
		// makes Unity run OnDisable and OnEnable on its components again; s1.player is not
		// null-checked, so it must be assigned whenever katie is.
		if(s1.katie!=null){s1.katie.SetActive(false);}
		if(s1.katie!=null){s1.katie.transform.position=s1.player.transform.position;}
		if(s1.katie!=null){s1.katie.SetActive(true);}
		// Enabling an object that is already active has no effect, so these lines can run again on
		// a repeated load.
		if(s1.playergoback!=null){s1.playergoback.SetActive(true);}
		if(s1.playersuckon!=null){s1.playersuckon.SetActive(true);}
		if(s1.katiedontscareme!=null){s1.katiedontscareme.SetActive(true);}
		if(s1.katiekillthese!=null){s1.katiekillthese.SetActive(true);}
		if(s1.katiefuckingcrazy!=null){s1.katiefuckingcrazy.SetActive(true);}
		if(s1.katielookbetter!=null){s1.katielookbetter.SetActive(true);}
		if(s1.katiekeepmoving!=null){s1.katiekeepmoving.SetActive(true);}
		if(s1.weapon4active!=null){s1.weapon4active.SetActive(true);}
		// FPC is dereferenced without a check, so it must be assigned before any handler that
		// resets footWater.
		FPC.footWater=false;
	}
	
	public void Checkpoint2(){
		if(s1.start801!=null){s1.start801.SetActive(true);}
		if(s1.start802!=null){s1.start802.SetActive(true);}
		if(s1.start803!=null){s1.start803.SetActive(true);}
		if(s1.start804!=null){s1.start804.SetActive(true);}
		if(s1.spawns703!=null){s1.spawns703.SetActive(true);}
		if(s1.katie!=null){s1.katie.SetActive(false);}
		if(s1.katie!=null){s1.katie.transform.position=s1.player.transform.position;}
		if(s1.katie!=null){s1.katie.SetActive(true);}
		if(s1.playergoback!=null){s1.playergoback.SetActive(true);}
		if(s1.playersuckon!=null){s1.playersuckon.SetActive(true);}
		if(s1.katiedontscareme!=null){s1.katiedontscareme.SetActive(true);}
		if(s1.katiekillthese!=null){s1.katiekillthese.SetActive(true);}
		if(s1.katiefuckingcrazy!=null){s1.katiefuckingcrazy.SetActive(true);}
		if(s1.katielookbetter!=null){s1.katielookbetter.SetActive(true);}
		if(s1.katiekeepmoving!=null){s1.katiekeepmoving.SetActive(true);}
		FPC.footWater=false;
	}
	
	public void Checkpoint3(){
		if(s1.start9!=null){s1.start9.SetActive(true);}
		if(s1.start904!=null){s1.start904.SetActive(true);}
		if(s1.start10!=null){s1.start10.SetActive(true);}
		if(s1.start905!=null){s1.start905.SetActive(true);}
		if(s1.spawns903!=null){s1.spawns903.SetActive(true);}
		if(s1.spawns905!=null){s1.spawns905.SetActive(true);}
		if(s1.katie!=null){s1.katie.SetActive(false);}
		if(s1.katie!=null){s1.katie.transform.position=s1.player.transform.position;}
		if(s1.katie!=null){s1.katie.SetActive(true);}
		if(s1.playergoback!=null){s1.playergoback.SetActive(true);}
		if(s1.playersuckon!=null){s1.playersuckon.SetActive(true);}
		if(s1.katiedontscareme!=null){s1.katiedontscareme.SetActive(true);}
		if(s1.katiekillthese!=null){s1.katiekillthese.SetActive(true);}
		if(s1.katiefuckingcrazy!=null){s1.katiefuckingcrazy.SetActive(true);}
		if(s1.katielookbetter!=null){s1.katielookbetter.SetActive(true);}
		if(s1.katiekeepmoving!=null){s1.katiekeepmoving.SetActive(true);}
		FPC.footWater=false;
	}
	
	/// <summary>
	/// Unlike the other handlers for ids 1 to 6, this one leaves FPC.footWater untouched.
	/// </summary>
	public void Checkpoint4(){
		if(s1.start1200!=null){s1.start1200.SetActive(true);}
		if(s1.start12!=null){s1.start12.SetActive(true);}
		if(s1.start1201!=null){s1.start1201.SetActive(true);}
		if(s1.start13!=null){s1.start13.SetActive(true);}
		// Swaps the locked door for an open one: a copy of door11open is created at door11lock's
		// position and rotation, then door11lock is destroyed with zero delay, which Unity carries
		// out at the end of the current frame. Both references must be set, or neither step runs.
		if(s1.door11lock!=null && s1.door11open!=null){GameObject doorcyl=(GameObject)Instantiate(s1.door11open,s1.door11lock.transform.position,s1.door11lock.transform.rotation);Destroy(s1.door11lock,0);}
		if(s1.katie!=null){s1.katie.SetActive(false);}
		if(s1.katie!=null){s1.katie.transform.position=s1.player.transform.position;}
		if(s1.katie!=null){s1.katie.SetActive(true);}
		if(s1.playergoback!=null){s1.playergoback.SetActive(true);}
		if(s1.playersuckon!=null){s1.playersuckon.SetActive(true);}
		if(s1.katiedontscareme!=null){s1.katiedontscareme.SetActive(true);}
		if(s1.katiekillthese!=null){s1.katiekillthese.SetActive(true);}
		if(s1.katiefuckingcrazy!=null){s1.katiefuckingcrazy.SetActive(true);}
		if(s1.katielookbetter!=null){s1.katielookbetter.SetActive(true);}
		if(s1.katiekeepmoving!=null){s1.katiekeepmoving.SetActive(true);}
	}
	
	public void Checkpoint5(){
		if(s1.start1401!=null){s1.start1401.SetActive(true);}
		if(s1.start1402!=null){s1.start1402.SetActive(true);}
		if(s1.start1403!=null){s1.start1403.SetActive(true);}
		if(s1.spawns1401!=null){s1.spawns1401.SetActive(true);}
		if(s1.spawns1402!=null){s1.spawns1402.SetActive(true);}
		// Repeats the door11 swap from Checkpoint4, so loading id 5 on its own still opens that
		// door, then swaps door14 the same way.
		if(s1.door11lock!=null && s1.door11open!=null){GameObject doorcyl=(GameObject)Instantiate(s1.door11open,s1.door11lock.transform.position,s1.door11lock.transform.rotation);Destroy(s1.door11lock,0);}
		if(s1.door14lock!=null && s1.door14open!=null){GameObject doorcyl=(GameObject)Instantiate(s1.door14open,s1.door14lock.transform.position,s1.door14lock.transform.rotation);Destroy(s1.door14lock,0);}
		if(s1.katie!=null){s1.katie.SetActive(false);}
		if(s1.katie!=null){s1.katie.transform.position=s1.player.transform.position;}
		if(s1.katie!=null){s1.katie.SetActive(true);}
		if(s1.playergoback!=null){s1.playergoback.SetActive(true);}
		if(s1.playersuckon!=null){s1.playersuckon.SetActive(true);}
		if(s1.katiedontscareme!=null){s1.katiedontscareme.SetActive(true);}
		if(s1.katiekillthese!=null){s1.katiekillthese.SetActive(true);}
		if(s1.katiefuckingcrazy!=null){s1.katiefuckingcrazy.SetActive(true);}
		if(s1.katielookbetter!=null){s1.katielookbetter.SetActive(true);}
		if(s1.katiekeepmoving!=null){s1.katiekeepmoving.SetActive(true);}
		FPC.footWater=false;
	}
	
	public void Checkpoint6(){
		if(s1.spawns15!=null){s1.spawns15.SetActive(true);}
		if(s1.start1501!=null){s1.start1501.SetActive(true);}
		if(s1.start1502!=null){s1.start1502.SetActive(true);}
		if(s1.start1503!=null){s1.start1503.SetActive(true);}
		if(s1.start1504!=null){s1.start1504.SetActive(true);}
		if(s1.katie!=null){s1.katie.SetActive(false);}
		if(s1.katie!=null){s1.katie.transform.position=s1.player.transform.position;}
		if(s1.katie!=null){s1.katie.SetActive(true);}
		if(s1.playergoback!=null){s1.playergoback.SetActive(true);}
		if(s1.playersuckon!=null){s1.playersuckon.SetActive(true);}
		if(s1.katiedontscareme!=null){s1.katiedontscareme.SetActive(true);}
		if(s1.katiekillthese!=null){s1.katiekillthese.SetActive(true);}
		if(s1.katiefuckingcrazy!=null){s1.katiefuckingcrazy.SetActive(true);}
		if(s1.katielookbetter!=null){s1.katielookbetter.SetActive(true);}
		if(s1.katiekeepmoving!=null){s1.katiekeepmoving.SetActive(true);}
		// Plays the clip once at volume 1f through playerAudio, and only when both are assigned.
		if(s1.playerAudio!=null&&s1.playercomeonkatie!=null){s1.playerAudio.PlayOneShot(s1.playercomeonkatie,1f);}
		FPC.footWater=false;
	}
	
	/// <summary>
	/// Besides its two groups this handler only moves katie, without enabling playergoback and the
	/// other objects that Checkpoint1 to Checkpoint6 enable.
	/// </summary>
	public void Checkpoint7(){
		if(s1.start1601!=null){s1.start1601.SetActive(true);}
		if(s1.spawns1504!=null){s1.spawns1504.SetActive(true);}
		if(s1.katie!=null){s1.katie.SetActive(false);}
		if(s1.katie!=null){s1.katie.transform.position=s1.player.transform.position;}
		if(s1.katie!=null){s1.katie.SetActive(true);}
		FPC.footWater=false;
	}
	
	public void Checkpoint10(){
		// The ammo counts are static fields on the PlayerShooting classes, so they apply to every
		// instance at once and need no reference here; they are assigned, not added, so the player
		// ends with exactly these totals.
		PlayerShooting2.ammo2=200;
		PlayerShooting3.ammo3=200;
		PlayerShooting4.ammo4=20;
		PlayerShooting5.ammo5=250;
		PlayerShooting6.ammo6=100;
		if(s2.spawns10!=null){s2.spawns10.SetActive(true);}
	}
	
	/// <summary>
	/// Checkpoints 11 and 12 enable the same four start4 objects and differ only in which spawn
	/// group follows.
	/// </summary>
	public void Checkpoint11(){
		if(s2.start4stone1!=null){s2.start4stone1.SetActive(true);}
		if(s2.start4stone2!=null){s2.start4stone2.SetActive(true);}
		if(s2.start4stone3!=null){s2.start4stone3.SetActive(true);}
		if(s2.start4wall!=null){s2.start4wall.SetActive(true);}
		if(s2.spawns11!=null){s2.spawns11.SetActive(true);}
	}
	
	public void Checkpoint12(){
		if(s2.start4stone1!=null){s2.start4stone1.SetActive(true);}
		if(s2.start4stone2!=null){s2.start4stone2.SetActive(true);}
		if(s2.start4stone3!=null){s2.start4stone3.SetActive(true);}
		if(s2.start4wall!=null){s2.start4wall.SetActive(true);}
		if(s2.spawns12!=null){s2.spawns12.SetActive(true);}
	}
	
	public void Checkpoint13(){
		if(s2.start7!=null){s2.start7.SetActive(true);}
		if(s2.start6!=null){s2.start6.SetActive(true);}
		if(s2.spawns13!=null){s2.spawns13.SetActive(true);}
	}
	
	/// <summary>
	/// Id 20 only enables start1 and field1, the first stage of the chain in the handlers below.
	/// </summary>
	public void Checkpoint20(){
		if(s3.start1!=null){s3.start1.SetActive(true);}
		if(s3.field1!=null){s3.field1.SetActive(true);}
	}
	
	/// <summary>
	/// Checkpoints 21 to 24 form a chain: each turns off start1 and the fields before it, then
	/// turns on its own (21 field2, 22 field3, 23 field4); later fields stay as the scene has them,
	/// and 24 turns field1 to field5 all off.
	/// </summary>
	public void Checkpoint21(){
		if(s3.start1!=null){s3.start1.SetActive(false);}
		if(s3.start1stone1!=null){s3.start1stone1.SetActive(true);}
		if(s3.field1!=null){s3.field1.SetActive(false);}
		if(s3.field2!=null){s3.field2.SetActive(true);}
		if(s3.spawns1!=null){s3.spawns1.SetActive(true);}
	}
	
	public void Checkpoint22(){
		if(s3.start1!=null){s3.start1.SetActive(false);}
		if(s3.start1stone2!=null){s3.start1stone2.SetActive(true);}
		if(s3.field1!=null){s3.field1.SetActive(false);}
		if(s3.field2!=null){s3.field2.SetActive(false);}
		if(s3.field3!=null){s3.field3.SetActive(true);}
		if(s3.spawns2!=null){s3.spawns2.SetActive(true);}
	}
	
	public void Checkpoint23(){
		if(s3.start1!=null){s3.start1.SetActive(false);}
		if(s3.start1stone3!=null){s3.start1stone3.SetActive(true);}
		if(s3.field1!=null){s3.field1.SetActive(false);}
		if(s3.field2!=null){s3.field2.SetActive(false);}
		if(s3.field3!=null){s3.field3.SetActive(false);}
		if(s3.field4!=null){s3.field4.SetActive(true);}
		if(s3.spawns3!=null){s3.spawns3.SetActive(true);}
	}
	
	public void Checkpoint24(){
		if(s3.start1!=null){s3.start1.SetActive(false);}
		if(s3.start2stone2!=null){s3.start2stone2.SetActive(true);}
		if(s3.field1!=null){s3.field1.SetActive(false);}
		if(s3.field2!=null){s3.field2.SetActive(false);}
		if(s3.field3!=null){s3.field3.SetActive(false);}
		if(s3.field4!=null){s3.field4.SetActive(false);}
		if(s3.field5!=null){s3.field5.SetActive(false);}
		if(s3.spawns4!=null){s3.spawns4.SetActive(true);}
	}
	
	/// <summary>
	/// Only disables start1; no field or spawn group changes.
	/// </summary>
	public void Checkpoint25(){
		if(s3.start1!=null){s3.start1.SetActive(false);}
	}
}
