/*
 * Prepares a two-robot level at scene start by writing fixed enemy stats, four custom energy
 * levels and the same respawn switches for the controllers found on "Robot" and "Robot2".
 */
using UnityEngine;

public class EnergyLevels3_Mult_Manager : MonoBehaviour
{
	EnemyBotLure enem;
    EnergyLevels el;
    ProbDense pd;
    PotentialProfile pp;
    GameObject robot1;
    GameObject robot2;
    RoboController rc1;
    RoboController rc2;

    void Start()
    {
    	enem = GameObject.Find("EnemyBotLure").GetComponent<EnemyBotLure>();
		el = GameObject.Find ("EnergyLevelsObj").GetComponent<EnergyLevels> ();
		pd = GameObject.Find ("ProbDenseObj").GetComponent<ProbDense> ();
		pp = GameObject.Find ("PotentialProfileObj").GetComponent<PotentialProfile> ();
		robot1 = GameObject.Find ("Robot");
		robot2 = GameObject.Find ("Robot2");
		rc1 = robot1.GetComponent<RoboController> ();
		// "Robot2" must exist, or GameObject.Find returns null and this call throws.
		rc2 = robot2.GetComponent<RoboController> ();
		enem.health = 3;
		enem.range = 4f;
		enem.speed = 1.5f;
		enem.dirFacing = -1.0f;
		// Armor energy 4.9 sits between the 3.1 level and the top level of 5.
		enem.armorEnergy = 4.9f;
		// Stun period 1.5 here, against 6 in the one-robot setup with the same levels.
		enem.stunPeriod = 1.5f;
		el.customizeLevels = true;
		el.custom_levels = new float[]{ .5f, 1.1f, 3.1f, 5};
		rc1.respawn = true;
		rc1.shiftEnemyOnDeath = true;
		rc2.respawn = true;
		rc2.shiftEnemyOnDeath = true;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
