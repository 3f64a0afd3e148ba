/*
 * Drives the lever from an ally robot. With periodicMeasure on and no cycle running, Update starts
 * a coroutine that takes a measurement and raises the arm, holds for displayTime, resets both,
 * then waits gapTime before another cycle can start.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// The ally robot working the "Lever": MeasureOn/MeasureOff as RoboController's, and with
/// periodicMeasure it measures for displayTime, resets, waits gapTime and repeats.
/// </summary>
public class AllyScript : MonoBehaviour {

	public bool periodicMeasure;
	public float gapTime = 0.8f, displayTime = 0.8f;

	LeverScript lever;
	Animator measuringArm;
	bool isElectronBeingMeasured;

	void Start () {
		lever = GameObject.Find("Lever").GetComponent<LeverScript>();
		measuringArm = transform.FindDeepChild("RoboArmTest").GetComponent<Animator>();
	}

	void Update () {
		// isElectronBeingMeasured stays true through both waits, so one cycle runs at a time;
		// MeasureOn also sets it, holding off periodic cycles until MeasureOff.
		if (periodicMeasure && !isElectronBeingMeasured) {
			StartCoroutine(electronMeasure());
		}
	}

	IEnumerator electronMeasure() {
		isElectronBeingMeasured = true;
		lever.TakeMeasurement();
		measuringArm.SetBool("measure", true);
		yield return new WaitForSeconds(displayTime);
		lever.Reset();
		measuringArm.SetBool("measure", false);
		yield return new WaitForSeconds(gapTime);
		isElectronBeingMeasured = false;
	}

	public void MeasureOn() {
		isElectronBeingMeasured = true;
		lever.TakeMeasurement();
		measuringArm.SetBool("measure", true);
	}

	public void MeasureOff() {
		isElectronBeingMeasured = false;
		lever.Reset();
		measuringArm.SetBool("measure", false);
	}
}
