/*
 * Prepares a two-robot level at scene start, giving the enemy bot fixed stats, the energy-level
 * object four custom levels, and both "Robot" and "Robot2" controllers the same respawn switches.
 */
using UnityEngine;

public class EnergyLevels4_Mult_Manager : MonoBehaviour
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
		// "Robot2" must be present, since a null result from GameObject.Find makes this call
		// throw.
		rc2 = robot2.GetComponent<RoboController> ();
		enem.health = 4;
		enem.range = 4f;
		enem.speed = 1.6f;
		enem.dirFacing = -1.0f;
		enem.armorEnergy = 5f;
		// Stun period 2 here, against 6 in the one-robot setup sharing these levels and armor
		// energy.
		enem.stunPeriod = 2f;
		el.customizeLevels = true;
		el.custom_levels = new float[]{ .3f, 3.5f, 4.2f, 5.3f};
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
