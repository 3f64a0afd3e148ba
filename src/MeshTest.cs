using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shades the area under the probability curve (ProbDense.pointArray) between rangeEnds[0] and
/// rangeEnds[1] while enable is on. An area the scene gives no range follows the player's detector
/// (tag Owned), the same range Measurements' catch test reads.
/// </summary>
public class MeshTest : MonoBehaviour {

	public bool enable;
	public float[] rangeEnds = new float[0];

	ProbDense pd;
	bool followDetector;

	void Start () {
		pd = GameObject.Find("ProbDenseObj").GetComponent<ProbDense>();
		followDetector = rangeEnds.Length == 0;
	}

	void Update () {
		if (followDetector) {
			GameObject owned = GameObject.FindGameObjectWithTag("Owned");
			if (owned != null) {
				rangeEnds = new float[] { owned.transform.FindDeepChild("DetectorLeftEnd").position.x,
					owned.transform.FindDeepChild("DetectorRightEnd").position.x };
			}
		}
		GetComponent<MeshRenderer>().enabled = enable;
		if (enable && rangeEnds.Length == 2 && pd.psi_square != null) {
			DrawArea();
		}
	}

	/// <summary>
	/// One quad per pair of neighbouring curve points inside the range, from the floor up to the
	/// curve. Index 0 of pointArray is skipped: ProbDense stores it offset from the plotted vertex.
	/// </summary>
	void DrawArea () {
		Vector3[] points = pd.pointArray;
		List<Vector3> vertices = new List<Vector3>();
		List<int> triangles = new List<int>();
		for (int i = 1; i < pd.psi_square.Length; i++) {
			Vector3 p = points[i];
			if (p.x < rangeEnds[0] || p.x > rangeEnds[1]) continue;
			int n = vertices.Count;
			vertices.Add(new Vector3(p.x, pd.yfloor, p.z) - transform.position);
			vertices.Add(p - transform.position);
			if (n >= 2) {
				triangles.AddRange(new int[] { n - 2, n - 1, n + 1, n - 2, n + 1, n });
			}
		}
		Mesh mesh = new Mesh();
		mesh.vertices = vertices.ToArray();
		mesh.triangles = triangles.ToArray();
		GetComponent<MeshFilter>().mesh = mesh;
	}
}
