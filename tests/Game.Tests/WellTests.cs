/*
 * Builds small quantum-well scenes from GameObjects that each carry a LineRenderer, advances the
 * host, and checks the solver's energies and wavefunctions along with the lines drawn for density,
 * energy levels and the potential profile. Each case also checks the numeric SVD helper or custom
 * level lists.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class WellTests : SceneTest {
	/// <summary>
	/// Every component built here gets a LineRenderer on its own object, added before the component
	/// itself.
	/// </summary>
	static T Obj<T>(string name) where T : Component, new() {
		var go = Make(name);
		go.AddComponent<LineRenderer>();
		return go.AddComponent<T>();
	}

	// J4 scene: flat well of 105 points (the profile defaults), four levels.
	static (Solver s, PotentialProfile pp, EnergyLevels el, ProbDense pd) Well() {
		// The well scene includes an object named Robot alongside the four components.
		Make("Robot");
		return (Obj<Solver>("SolverObj"), Obj<PotentialProfile>("PotentialProfileObj"),
			Obj<EnergyLevels>("EnergyLevelsObj"), Obj<ProbDense>("ProbDenseObj"));
	}

	static float[] Ys(LineRenderer l) => Enumerable.Range(0, l.positionCount).Select(i => l.GetPosition(i).y).ToArray();
	static LineRenderer Level(int i) => GameObject.Find("EnergyLevel " + i).GetComponent<LineRenderer>();

	[Fact]
	public void J4_SolvesFlatWellAndPlotsDensityAndLevels() {
		var (s, pp, el, pd) = Well();
		Host.Step(2);
		float[] e = s.energy_set;
		Assert.Equal(el.num_elevel, e.Length);
		// Energies of a flat well grow as n squared, so levels 2 and 3 sit near 4 and 9 times the
		// ground energy.
		Assert.InRange(e[1] / e[0], 3.9f, 4.1f);
		Assert.InRange(e[2] / e[0], 8.8f, 9.2f);
		Assert.True(e[3] > e[2]);
		foreach (float[] psi in s.waveFunctions) {
			Assert.Equal(pp.num_points, psi.Length);
			Assert.Equal(0f, psi[0]);
			Assert.Equal(0f, psi[psi.Length - 1]);
			// The sum of psi squared times dx approximates the normalisation integral, which
			// should be 1.
			Assert.InRange(psi.Sum(v => v * v) * pp.dx, 0.99f, 1.01f);
		}
		float[] ys = Ys(pd.GetComponent<LineRenderer>());
		Assert.Equal(pp.num_points, ys.Length);
		// With 105 points the centre is index 52, where the ground-state density peaks.
		Assert.InRange(Array.IndexOf(ys, ys.Max()), 50, 54);
		for (int i = 0; i < el.num_elevel; i++)
			Assert.Equal(e[i] * el.energyPositionScale + el.yref, Level(i).GetPosition(0).y, 4);
		Assert.Equal(Color.blue, Level(0).startColor);

		el.E = 1;
		el.energyPlot();
		ys = Ys(pd.GetComponent<LineRenderer>());
		// Level 1 has a node at the centre, so its density at index 52 falls back to the baseline
		// yfloor + 0.1.
		Assert.InRange(ys[52] - (pp.yfloor + 0.1f), -0.01f, 0.01f);
		// The peak height above the baseline is 3.5 times the largest psi squared of level 1.
		Assert.Equal(3.5f * s.waveFunctions[1].Max(v => v * v), ys.Max() - (pp.yfloor + 0.1f), 3);
		Assert.Equal(Color.blue, Level(1).startColor);
		NoErrors();
	}

	[Fact]
	public void J5_SimplePlotDrawsGroundStateAboveFloorQ() {
		var floor = Make("FloorQ", y: -2);
		floor.AddComponent<BoxCollider2D>();
		floor.AddComponent<LineRenderer>();
		floor.AddComponent<SimplePlot>();
		Host.Step();
		// The floor sits at y = -2, and (y + 2) / 4 recovers the density values.
		float[] d = Ys(floor.GetComponent<LineRenderer>()).Select(y => (y + 2) / 4).ToArray();
		Assert.Equal(105, d.Length);
		// The sum times 7.9 / 105 is a Riemann sum over a width of 7.9, which should integrate to
		// 1.
		Assert.InRange(d.Sum() * 7.9f / 105, 0.99f, 1.01f);
		Assert.InRange(Array.IndexOf(d, d.Max()), 50, 54);
		// For a sine-squared ground state, a quarter of the width gives sin²(π/4) = 0.5 of the
		// peak.
		Assert.InRange(d[26] / d[52], 0.45f, 0.55f);
		NoErrors();
	}

	[Fact]
	public void J6_TempProfileDrawsTheProfileLine() {
		var pp = Obj<PotentialProfile>("PotentialProfileObj");
		var tp = Obj<TempProfile>("TempProfileObj");
		pp.showPotentialProfile = true;
		// Point 40 holds 4.0, and the test expects it drawn at yref + 2.
		pp.pe_profile = Enumerable.Range(0, 105).Select(i => i * 0.1f).ToArray();
		Host.Step();
		tp.ProfilePlot(pp.pe_profile);
		pp.ProfilePlot(pp.pe_profile);
		foreach (var l in new[] { tp.GetComponent<LineRenderer>(), pp.GetComponent<LineRenderer>() }) {
			Assert.Equal(104, l.positionCount);
			Assert.Equal(pp.xmin + 40 * pp.dx, l.GetPosition(40).x, 3);
			Assert.Equal(2f + pp.yref, l.GetPosition(40).y, 4);
		}
	}

	[Fact]
	public void Svd_LargestFirstWithMatchingColumns() {
		float[][] a = { new[] { 2f, 1, 0 }, new[] { 1f, 3, 1 }, new[] { 0f, 1, 4 } };
		object[] r = numeric.svd(a);
		float[][] u = numeric.transpose((float[][])r[0]);
		float[] sv = (float[])r[1];
		Assert.True(sv[0] > sv[1] && sv[1] > sv[2]);
		for (int k = 0; k < 3; k++)
			for (int i = 0; i < 3; i++)
				Assert.Equal(sv[k] * u[k][i], a[i].Select((v, j) => v * u[k][j]).Sum(), 4);
	}

	[Theory]
	[InlineData(new[] { .5f, 2.2f, 4.3f, 7.7f }, 0, 1, 1.7f)]
	[InlineData(new[] { 2f, 3.7f, 6f }, 1, 2, 2.3f)]
	public void CustomLevels_ReplaceSolverEnergies(float[] levels, int from, int to, float diff) {
		var (s, pp, el, pd) = Well();
		el.customizeLevels = true;
		el.custom_levels = levels;
		el.showEnergyLevels = false;
		Host.Step();
		Assert.Equal(levels.Length, el.num_elevel);
		Assert.Equal(diff, el.energyDifference(from, to), 4);
		Assert.Equal(0f, el.energyDifference(to, to));
		// With showEnergyLevels off, the line for the last custom level exists but is disabled,
		// and no line is made beyond that count.
		Assert.False(Level(levels.Length - 1).enabled);
		Assert.Null(Find("EnergyLevel " + levels.Length));
		NoErrors();
	}
}
