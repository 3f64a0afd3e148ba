using UnityEngine;

/// <summary>
/// The electron's energy levels: the set in eV (from the solver, or custom_levels when
/// customizeLevels is set), the current level E, and one line "EnergyLevel i" per level.
/// </summary>
public class EnergyLevels : MonoBehaviour {

	/// <summary>
	/// Index of the current level, not an energy value.
	/// </summary>
	public int E;
	public int num_elevel = 4;
	public float[] energy_set;
	public float energyPositionScale = 1;
	public float yref;
	public bool showEnergyLevels = true;
	public bool customizeLevels;
	public float[] custom_levels;

	Material lineMaterial;

	// Callers set the fields in their Start, so only the shared material is prepared here.
	void Awake () {
		lineMaterial = Resources.Load("Line") as Material;
	}

	// The lines follow showEnergyLevels from the frame it changes.
	void Update () {
		for (int i = 0; i < num_elevel; i++){
			Transform level = transform.Find("EnergyLevel " + i);
			if (level != null) level.GetComponent<LineRenderer>().enabled = showEnergyLevels;
		}
	}

	public float energyDifference(int from, int to){
		return energy_set[to] - energy_set[from];
	}

	/// <summary>
	/// Takes the current energies, draws level i at y = energy * energyPositionScale + yref across
	/// the well, level E in blue, then redraws the density of level E.
	/// </summary>
	public void energyPlot(){
		PotentialProfile pp = GameObject.Find("PotentialProfileObj").GetComponent<PotentialProfile>();
		if (customizeLevels){
			energy_set = custom_levels;
			num_elevel = custom_levels.Length;
		}
		else
			energy_set = GameObject.Find("SolverObj").GetComponent<Solver>().energy_set;

		for (int i = 0; i < num_elevel; i++){
			Transform level = transform.Find("EnergyLevel " + i);
			if (level == null){
				level = new GameObject("EnergyLevel " + i).transform;
				level.parent = transform;
				LineRenderer created = level.gameObject.AddComponent<LineRenderer>();
				created.material = lineMaterial;
				created.SetWidth(0.05f, 0.05f);
				created.SetVertexCount(2);
			}
			LineRenderer line = level.GetComponent<LineRenderer>();
			float y = energy_set[i] * energyPositionScale + yref;
			line.SetPosition(0, new Vector3(pp.xmin, y, 0));
			line.SetPosition(1, new Vector3(pp.xmax, y, 0));
			Color c = i == E ? Color.blue : Color.white;
			line.SetColors(c, c);
			line.enabled = showEnergyLevels;
		}

		GameObject.Find("ProbDenseObj").GetComponent<ProbDense>().setPsiSquare();
	}
}
