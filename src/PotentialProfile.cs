using UnityEngine;

/// <summary>
/// The potential well: its grid, walls, floor and potential in eV per point, and the line that
/// shows the profile.
/// </summary>
public class PotentialProfile : MonoBehaviour {

	public int num_points = 105;
	public float dx;
	public float xmin = -3.8f;
	public float xmax = 4.1f;
	public float yfloor;
	public float yref = 1;
	public float[] pe_profile;
	public bool showPotentialProfile;

	LineRenderer lineRendererV;

	// Solver reads the grid in its first Update, so it is ready here; fields the scene set are kept.
	void Awake () {
		if (pe_profile == null || pe_profile.Length == 0)
			pe_profile = numeric.rep(new int[]{num_points}, 0)[0];
		if (dx == 0)
			dx = (xmax - xmin) / num_points;
		GameObject floor = GameObject.Find("FloorQ");
		if (yfloor == 0 && floor != null)
			yfloor = floor.GetComponent<BoxCollider2D>().transform.position.y + floor.GetComponent<BoxCollider2D>().offset.y;
	}

	/// <summary>
	/// Draws pe_profile.Length-1 vertices at (xmin + i*dx, pe[i]/2 + yref) when the profile is shown.
	/// </summary>
	public void ProfilePlot(float[] pe_profile){
		if (showPotentialProfile){
			lineRendererV = GetComponent<LineRenderer>();
			float x = xmin;
			lineRendererV.SetVertexCount(pe_profile.Length - 1);
			for (int i = 0; i < pe_profile.Length - 1; i++){
				lineRendererV.SetPosition(i, new Vector3(x, pe_profile[i] / 2 + yref, 0));
				x += dx;
			}
		}
	}
}
