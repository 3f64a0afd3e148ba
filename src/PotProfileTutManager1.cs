/*
 * Sets up a two-robot scene once in Start: it configures the lure enemy, turns on respawn and four
 * lives for both robots, and shows the potential profile. Update does nothing.
 */
using UnityEngine;

public class PotProfileTutManager1 : MonoBehaviour
{
	EnemyBotLure enem;
	EnergyLevels el;
	ProbDense pd;
	PotentialProfile pp;
	RoboController rc1;
	RoboController rc2;
	RoboBottomScript rb1;
	RoboBottomScript rb2;

	// Use this for initialization
	void Start ()
	{

		//Setting up bots
		enem = GameObject.Find ("EnemyBotLure").GetComponent<EnemyBotLure> ();
		el = GameObject.Find ("EnergyLevelsObj").GetComponent<EnergyLevels> ();
		pd = GameObject.Find ("ProbDenseObj").GetComponent<ProbDense> ();
		pp = GameObject.Find ("PotentialProfileObj").GetComponent<PotentialProfile> ();
		rc1 = GameObject.Find ("Robot").GetComponent<RoboController> ();
		rc2 = GameObject.Find ("Robot2").GetComponent<RoboController> ();
		rb1 = GameObject.Find ("RoboBottom").GetComponent<RoboBottomScript> ();

		// Two health and a stun period of 3.5. Unlike the other scene setups shown,
		// shiftEnemyOnDeath is not set here.
		enem.health = 2;
		enem.range = 6.0f;
		enem.speed = 1.6f;
		enem.dirFacing = -1f;
		enem.armorEnergy = 0;
		enem.stunPeriod = 3.5f;
		rc1.respawn = true;
		rc2.respawn = true;
		// Makes the potential profile visible in this scene.
		pp.showPotentialProfile = true;
		rc1.lives = 4;
		rc2.lives = 4;
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
