/*
 * Prepares one level at scene start: it finds the enemy bot, the energy-level object and the robot
 * by name, then sets enemy stats, four custom levels and the robot's respawn switches.
 */
using UnityEngine;

public class EnergyLevels4_Manager : MonoBehaviour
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
		enem.health = 4;
		enem.range = 7f;
		enem.speed = 1.6f;
		enem.dirFacing = -1.0f;
		// Armor energy 5 lies between the 4.2 and 5.3 levels, and the first gap, .3 to 3.5, is
		// 3.2.
		enem.armorEnergy = 5f;
		enem.stunPeriod = 6f;
		el.customizeLevels = true;
		el.custom_levels = new float[]{ .3f, 3.5f, 4.2f, 5.3f};
		rc.respawn = true;
		rc.shiftEnemyOnDeath = true;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
