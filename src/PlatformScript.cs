using UnityEngine;

/// <summary>
/// A platform over the well. measured is true while the shown measurement lies within the
/// platform's x extent (its LineRenderer bounds); when a measurement lands there the platform is
/// charged and shocks the lure enemy and any robot standing on it. probability is the share of the
/// current density over that extent.
/// </summary>
public class PlatformScript : MonoBehaviour {

	public bool measured;
	public float probability;

	ProbDense pd;
	Measurements measurements;

	void Start () {
		pd = GameObject.Find("ProbDenseObj").GetComponent<ProbDense>();
		measurements = GameObject.Find("Measurements").GetComponent<Measurements>();
	}

	void Update () {
		Bounds extent = GetComponent<LineRenderer>().bounds;
		// isMeasuring is on from the lever pull, when pd.Measure sets measuredX, until the reset.
		bool now = measurements.isMeasuring && pd.measuredX >= extent.min.x && pd.measuredX <= extent.max.x;
		if (now && !measured) {
			Shock();
		}
		measured = now;

		if (pd.cumprob != null) {
			// Bin i sits at xmin + i*dx, as in ProbDense.Measure; its share is the step in cumprob.
			probability = 0;
			for (int i = 0; i < pd.cumprob.Length; i++) {
				float x = pd.xmin + i * pd.dx;
				if (x >= extent.min.x && x <= extent.max.x) {
					probability += pd.cumprob[i] - (i > 0 ? pd.cumprob[i - 1] : 0);
				}
			}
		}
	}

	void Shock () {
		Collider2D platform = GetComponent<Collider2D>();
		GameObject enemyBottom = GameObject.Find("EnemySideBottomCollider");
		if (enemyBottom != null && platform.IsTouching(enemyBottom.GetComponent<Collider2D>())) {
			GameObject.Find("EnemyBotLure").GetComponent<EnemyBotLure>().Damage();
		}
		foreach (string name in new string[] { "Robot", "Robot2" }) {
			GameObject robot = GameObject.Find(name);
			if (robot != null && platform.IsTouching(robot.transform.FindDeepChild("RoboBottom").GetComponent<Collider2D>())) {
				RoboController rc = robot.GetComponent<RoboController>();
				rc.StartCoroutine(rc.Shock());
			}
		}
	}
}
