/*
 * At start, it sets the detector to ChangeSize(0.15), gives EnemyBot2 an energyShieldValue of 1
 * and hides the door. Each frame after that, it enables the door whenever the enemy's health
 * equals 0.
 */
using UnityEngine;

public class TutorialManager_EL2 : TutorialUtilities {
    DetectorScript detectorScript1;
    DetectorScript detectorScript2;
    DetectorScript detectorScript3;
    Transform detector2;
    Transform detector3;
    EnemyScript2 enem;
    FadeObjectInOut fadeHandler;
    private bool flag;

    // Use this for initialization
    void Start () {
        fadeHandler = GetComponent<FadeObjectInOut>();
        detectorScript1 = GameObject.Find("Detector").GetComponent<DetectorScript>();
        detectorScript1.ChangeSize(0.15f);
        enem = GameObject.Find("EnemyBot2").GetComponent<EnemyScript2>();
        enem.energyShieldValue = 1f;
        fadeHandler.Hide(GameObject.Find("Door"));
    }
	
	// Update is called once per frame
	void Update () {
        // This is an exact comparison, checked every frame. Once health is 0, the door's enable is
        // set again on every frame.
        if (enem.health==0f)
            GameObject.Find("Door").GetComponent<DoorScript>().enable = true;
    }
}
