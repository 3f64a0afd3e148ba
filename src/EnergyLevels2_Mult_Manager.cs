/*
 * Prepares a two-robot level at scene start: the enemy bot gets fixed stats, the energy-level
 * object gets custom levels, and the controllers found on "Robot" and "Robot2" get identical
 * respawn settings.
 */
using UnityEngine;

public class EnergyLevels2_Mult_Manager : MonoBehaviour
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
		// Both names must exist in the scene, since GameObject.Find returns null for a missing one
		// and this call would then throw.
		rc2 = robot2.GetComponent<RoboController> ();
		enem.health = 2;
		enem.range = 6.0f;
		enem.speed = 1.4f;
		enem.dirFacing = -1.0f;
		enem.armorEnergy = 6.0f;
		enem.stunPeriod = 1.5f;
		el.customizeLevels = true;
		// Only three levels here, and the armor energy of 6.0 set above equals the highest of
		// them.
		el.custom_levels = new float[]{2, 3.7f, 6};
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
