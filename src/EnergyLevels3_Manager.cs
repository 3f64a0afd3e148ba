/*
 * Prepares one level at scene start: the enemy bot found by name gets fixed stats, the
 * energy-level object gets four custom levels, and the robot's controller has respawn and
 * shiftEnemyOnDeath switched on.
 */
using UnityEngine;

public class EnergyLevels3_Manager : MonoBehaviour
{
	EnemyBotLure enem;
    EnergyLevels el;
    ProbDense pd;
    PotentialProfile pp;
    RoboController rc;

    void Start()
    {
    	enem = GameObject.Find("EnemyBotLure").GetComponent<EnemyBotLure>();
		el = GameObject.Find ("EnergyLevelsObj").GetComponent<EnergyLevels> ();
		pd = GameObject.Find ("ProbDenseObj").GetComponent<ProbDense> ();
		pp = GameObject.Find ("PotentialProfileObj").GetComponent<PotentialProfile> ();
		rc = GameObject.Find ("Robot").GetComponent<RoboController> ();
		enem.health = 3;
		enem.range = 6.0f;
		enem.speed = 1.5f;
		enem.dirFacing = -1.0f;
		// Armor energy 4.0 lies between the 3.1 and 5 entries of custom_levels.
		enem.armorEnergy = 4.0f;
		enem.stunPeriod = 6f;
		el.customizeLevels = true;
		el.custom_levels = new float[]{ .5f, 1.1f, 3.1f, 5};
		rc.respawn = true;
		rc.shiftEnemyOnDeath = true;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
