using MathNet.Numerics.LinearAlgebra;

/// <summary>
/// The few numeric.js routines the solvers use, on float arrays of rows.
/// </summary>
public static class numeric {

	public const double epsilon = 2.220446049250313e-16;

	/// <summary>
	/// An array of the given shape filled with v; a one-element shape {n} gives one row of n.
	/// </summary>
	public static float[][] rep(int[] shape, float v){
		int rows = shape.Length > 1 ? shape[0] : 1;
		float[][] a = new float[rows][];
		for (int i = 0; i < rows; i++){
			a[i] = new float[shape[shape.Length - 1]];
			for (int j = 0; j < a[i].Length; j++)
				a[i][j] = v;
		}
		return a;
	}

	public static float[][] diag(float[] d){
		float[][] a = new float[d.Length][];
		for (int i = 0; i < d.Length; i++){
			a[i] = new float[d.Length];
			a[i][i] = d[i];
		}
		return a;
	}

	public static float[][] transpose(float[][] a){
		float[][] t = new float[a[0].Length][];
		for (int j = 0; j < t.Length; j++){
			t[j] = new float[a.Length];
			for (int i = 0; i < a.Length; i++)
				t[j][i] = a[i][j];
		}
		return t;
	}

	/// <summary>
	/// n evenly spaced points from a to b, both ends included.
	/// </summary>
	public static float[] linspace(float a, float b, int n){
		float[] x = new float[n];
		for (int i = 0; i < n; i++)
			x[i] = a + (b - a) * i / (n - 1);
		return x;
	}

	/// <summary>
	/// Returns {U, S}: U as rows, S the singular values largest first, U's columns in the same
	/// order. Worked out in double.
	/// </summary>
	public static object[] svd(float[][] a){
		var m = Matrix<double>.Build.Dense(a.Length, a[0].Length, (i, j) => a[i][j]);
		var s = m.Svd(true);
		float[][] u = new float[s.U.RowCount][];
		for (int i = 0; i < u.Length; i++){
			u[i] = new float[s.U.ColumnCount];
			for (int j = 0; j < u[i].Length; j++)
				u[i][j] = (float)s.U[i, j];
		}
		float[] sv = new float[s.S.Count];
		for (int i = 0; i < sv.Length; i++)
			sv[i] = (float)s.S[i];
		return new object[]{ u, sv };
	}
}
