/*
 * Sets up the enemy and the player robot by finding scene objects by name at Start, then fixing
 * the enemy's health, range, speed, facing, armor and stun period, and enabling respawn. Update
 * does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class Platforms2_Manager : MonoBehaviour {
	

	EnemyBotLure enem;
	EnergyLevels el;
	ProbDense pd;
	PotentialProfile pp;
	GameObject robot;
	RoboController rc;

	// Use this for initialization
	void Start () {
		// Each named object must exist in the scene, because GameObject.Find returns null
		// otherwise and the chained GetComponent call then throws.
		enem = GameObject.Find("EnemyBotLure").GetComponent<EnemyBotLure>();
		el = GameObject.Find("EnergyLevelsObj").GetComponent<EnergyLevels>();
		pd = GameObject.Find("ProbDenseObj").GetComponent<ProbDense>();
		pp = GameObject.Find("PotentialProfileObj").GetComponent<PotentialProfile>();
		robot = GameObject.Find("Robot");
		rc = robot.GetComponent<RoboController>();

		enem.health = 3;
		enem.range = 5;
		enem.speed = 1.5f;
		enem.dirFacing = -1;
		enem.armorEnergy = 0;
		enem.stunPeriod = 6;

		rc.respawn = true;
		rc.shiftEnemyOnDeath = true;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
