using UnityEngine;

/// <summary>
/// Shows larger detectors as the enemy's health drops and unlocks the door when it reaches 0.
/// </summary>
public class TutorialManager_Prob3 : MonoBehaviour 
{
	private DetectorScript detectorScript1, detectorScript2, detectorScript3;
	private Transform detector2, detector3;
	private EnemyScript2 enem;
	private FadeObjectInOut fadeHandler;
	private bool flag;

	void Start()
	{
		fadeHandler = GetComponent<FadeObjectInOut>();
		detectorScript1 = GameObject.Find("Detector").GetComponent<DetectorScript>();
		detectorScript2 = GameObject.Find("DetectorBigger").GetComponent<DetectorScript>();
		detectorScript3 = GameObject.Find("DetectorBiggest").GetComponent<DetectorScript>();

		// INITIALLY THE DETECTOR SIZES HAVE THE WRONG SIZES
		// WE NEED TO ADJUST THEM
		// DETECTOR 1 SHOULD BE THE SMALLEST, DETECTOR 3, THE LARGEST
		detectorScript1.ChangeSize(-0.25f);
		detectorScript3.ChangeSize(0.35f);

		// These transforms are cached before deactivation because GameObject.Find cannot locate
		// inactive objects.
		detector2 = GameObject.Find("DetectorBigger").transform;
		detector3 = GameObject.Find("DetectorBiggest").transform;

		detector2.gameObject.SetActive(false);
		detector3.gameObject.SetActive(false);

		flag = false;

		enem = GameObject.Find("EnemyBot2").GetComponent<EnemyScript2>();
	}

	void Update()
	{
		// Show bigger detectors as the enemy loses health
		if(enem.health == 4 && !detector2.gameObject.activeInHierarchy)
			detector2.gameObject.SetActive(true);

		if(enem.health == 2 && !detector3.gameObject.activeInHierarchy)
			detector3.gameObject.SetActive(true);

		// Enable doors
		if(enem.health == 0)
		{
			// This runs every frame while the health is 0.
			GameObject.Find("Door").GetComponent<DoorScript>().enable = true;
		}
	}
}
