/*
 * Sets up a one-robot scene once in Start: it finds the scene's lure enemy and robot and gives
 * them fixed settings, and Update does nothing.
 */
using UnityEngine;

public class Platforms4_Manager : MonoBehaviour 
{
	EnemyBotLure enem;
	EnergyLevels el;
	ProbDense pd;
	PotentialProfile pp;
	RoboController rc;

	// Use this for initialization
	void Start () 
	{

		//Setting up bots
		enem = GameObject.Find("EnemyBotLure").GetComponent<EnemyBotLure>();
		el = GameObject.Find("EnergyLevelsObj").GetComponent<EnergyLevels>();
		pd = GameObject.Find("ProbDenseObj").GetComponent<ProbDense>();
		pp = GameObject.Find("PotentialProfileObj").GetComponent<PotentialProfile>();
		rc = GameObject.Find ("Robot").GetComponent<RoboController>();

        // Three health, an 8.0 range, a speed of 1.7 and a stun period of 6. The robot respawns
        // and shifts the enemy when it dies.
        enem.health = 3;
        enem.range = 8.0f;
        enem.speed = 1.7f;
        enem.dirFacing = -1f;
        enem.armorEnergy = 0;
		enem.stunPeriod = 6f;
		rc.respawn = true;
		rc.shiftEnemyOnDeath= true;
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
