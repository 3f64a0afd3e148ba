/*
 * Sets up a two-robot scene once in Start: it finds the lure enemy, both robots and one
 * RoboBottomScript, then gives them fixed settings, and Update does nothing.
 */
using UnityEngine;

public class Platforms5_Mult_Manager : MonoBehaviour 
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
		enem = GameObject.Find("EnemyBotLure").GetComponent<EnemyBotLure>();
		el = GameObject.Find("EnergyLevelsObj").GetComponent<EnergyLevels>();
		pd = GameObject.Find("ProbDenseObj").GetComponent<ProbDense>();
		pp = GameObject.Find("PotentialProfileObj").GetComponent<PotentialProfile>();
		rc1 = GameObject.Find ("Robot").GetComponent<RoboController>();
		rc2 = GameObject.Find ("Robot2").GetComponent<RoboController>();
		rb1 = GameObject.Find("RoboBottom").GetComponent<RoboBottomScript>();

        // Three health, a 6.0 range, a speed of 1.6 and a short stun period of 1.5. Both robots
        // respawn and shift the enemy when they die.
        enem.health = 3;
        enem.range = 6.0f;
        enem.speed = 1.6f;
        enem.dirFacing = -1f;
        enem.armorEnergy = 0;
		enem.stunPeriod = 1.5f;
		rc1.respawn = true;
		rc1.shiftEnemyOnDeath= true;
		rc2.respawn = true;
		rc2.shiftEnemyOnDeath= true;
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
