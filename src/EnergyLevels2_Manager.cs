/*
 * Prepares one level at scene start by finding the enemy bot, the energy-level object and the
 * robot by name, then writing fixed enemy stats, four custom energy levels and the robot's respawn
 * switches into them.
 */
using UnityEngine;

public class EnergyLevels2_Manager : MonoBehaviour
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
		enem.health = 2;
		enem.range = 7.0f;
		enem.speed = 1.4f;
		enem.dirFacing = -1.0f;
		// This armor energy of 4.0 falls between the 3.2 and 4.9 entries of custom_levels below.
		enem.armorEnergy = 4.0f;
		enem.stunPeriod = 6f;
		el.customizeLevels = true;
		el.custom_levels = new float[]{ 1, 3.2f, 4.9f, 7.5f };
		rc.respawn = true;
		rc.shiftEnemyOnDeath = true;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
