/*
 * Solves a one-dimensional Schrödinger problem by finite differences on num_points grid samples of
 * a zero potential and plots the probability density of level E. Start fixes the grid, runs
 * Calculator, which leaves psi_square set, and then draws it with ProbabilityPlot. That method
 * also builds cumprob, a normalised running sum of the density.
 */
using UnityEngine;


public class SimplePlot : MonoBehaviour {

	LineRenderer lineRenderer;

	public float xmin;
	public float xmax;
	public float yref;
	public float yfloor;
	public int num_points;
	public int num_elevel; 
	public int E;

	float[] cumprob;
	float[] measured_psi_square;
	float[] lerp_psi_square;
	float[] graph;
	float[] pe_profile;
	float[] energy_set;
	float[] psi_square;
	float[] psi;
	float scaleY;

	float t;
	float[][] waveFunctions;
	object[] solution;

	// Use this for initialization
	void Start () {
		xmin=-3.8f;
		xmax=4.1f;
		yref=1;
		// The floor collider's centre height serves as the baseline every plotted density sits on.
		yfloor=GameObject.Find("FloorQ").GetComponent<BoxCollider2D>().transform.position.y+GameObject.Find("FloorQ").GetComponent<BoxCollider2D>().offset.y;
		num_points=105;
		num_elevel=4;
		scaleY=4;
		t=0;
		E=0;



		// The potential handed to Calculator is all zeros.
		pe_profile=numeric.rep(new int[]{num_points},0)[0];
	
		
		// Must precede the plot, since Calculator is what assigns psi_square.
		Calculator();

		ProbabilityPlot(psi_square);

		


	}
	
	// Update is called once per frame
	void Update () {
		
	
	}

	public void ProbabilityPlot(float[] plotProb)
		{
			
			lineRenderer = GetComponent<LineRenderer>();
			// With the Start values the step is (4.1 + 3.8) / 105 ≈ 0.0752.
			float dx = (xmax-xmin) / num_points;
			float x = xmin;
			Color c = new Color(1f,1f,1f,1f);
			var w = Resources.Load("Line") as Material;

			lineRenderer.material = w;

			lineRenderer.SetVertexCount(plotProb.Length);

			lineRenderer.SetColors(c,c);

			// The first vertex sits on the baseline; later densities are scaled by scaleY (4) and
			// lifted by yfloor.
			lineRenderer.SetPosition (0,new Vector3(xmin, yfloor, -0.1f));
			for (int i=1 ; i<plotProb.Length ;i++){

				x+= dx;
				lineRenderer.SetPosition (i,new Vector3(x, scaleY*plotProb[i] + yfloor, -0.1f));


		

			}

			// Each entry is the running sum divided by the total, so the last entry is 1. For
			// example, densities [0,1,3,0] give [0,0.25,1,1]; a zero total would make every entry
			// a division by zero.
			cumprob=new float[plotProb.Length];
			cumprob[0]=plotProb[0];
			float totalarea=0;
			
		
			for(int i=0 ; i<plotProb.Length ;i++){
						totalarea+=plotProb[i];
			}

			for (int i=1 ; i<plotProb.Length ;i++){
						cumprob[i]=cumprob[i-1]+plotProb[i];
			}

			for (int i=0 ; i<cumprob.Length ;i++){
						cumprob[i]=cumprob[i]/totalarea;
			}

				


		}
	
	/// <summary>
	/// Builds the matrix for the num_points-2 interior points: a tridiagonal kinetic part plus the
	/// potential on the diagonal. An SVD gives the vectors and values; each vector is padded with
	/// zero walls and normalised, and the last num_elevel are kept.
	/// </summary>
	void Calculator(){

// find all Eigen vectors and Eigen values
// returns k lower Eigen vectors and values

float[] mountainShape = pe_profile;
float hbar = 6.6260697E-34f;
float nm = 1E-9f;
float ev = 1.6E-19f;
float electronMass = 9.1093825E-31f;

// This is the kinetic coefficient -h^2/(2m) in units of nm and eV, worked out in double because
// hbar*hbar underflows a float. hbar holds Planck's h, as Solver's 1.506167 does.
float coef=(float)(-(double)hbar*hbar/2/electronMass/nm/nm/ev);// -hbar^2/2m *(lambda/d)^2  ,in nm and eV

float[] xw = numeric.linspace(xmin,xmax,num_points-2);

float dx = (xmax-xmin)/num_points;



// With dx ≈ 0.0752, dx² ≈ 0.00566 and coef/dx² ≈ -266.07, so z is -266. The diagonal then holds
// 532 and the neighbours -266.
int z=(int) Mathf.Round((coef / (dx*dx)));



float[][] offDiagonal=numeric.rep(new int[]{num_points-2}, (-2*z));


float[][] M=numeric.diag(offDiagonal[0]);

// Runs num_points-3 times, filling both neighbours of each diagonal entry, which keeps the matrix
// symmetric.
for(int i=0;i<num_points-3;i+=1){
				M[i][i+1]=z;
				M[i+1][i]=z;
			} 


  // Must yield num_points-2 values so mRiver matches M entry by entry below.
  float[] mountYinside = ArrayTools.SubArray<float>(mountainShape,1,num_points-1);
  int minus_ener=0;
  
  float min=Mathf.Min(mountYinside);
  bool addMin=false;



  // Zero counts as below epsilon, so the flat profile here always adds a shift of round(0 + 1) =
  // 1. For a symmetric matrix the singular values are the absolute eigenvalues, so the shift keeps
  // them positive; it is subtracted back after the SVD.
  if (min<numeric.epsilon){

		minus_ener = (int) Mathf.Round(Mathf.Abs(min)+1);
		addMin=true;
  }



  float[][] mRiver=numeric.diag(mountYinside);



  float[][] E1=new float[M.Length][];

  for (int k=0; k<M.Length;k++)
			{E1[k]=new float[M[k].Length];
		for (int j = 0; j < M[k].Length; j++) {
						E1[k][j] = M[k][j] + mRiver[k][j];}}



    if (addMin) {
	  
		

			float[][] offDiagonal2=numeric.rep(new int[]{num_points-2}, minus_ener);

			float[][] M2=numeric.diag(offDiagonal2[0]);

			for(int i=0;i<E1.Length;i+=1){
				for(int j=0;j<E1[0].Length;j+=1){
			E1[i][j] = M2[i][j] + E1[i][j];
					}
			} 

  }

  object[] buffSol = (object[])numeric.svd(E1);
  // Transposed so each row of sol is one vector, matching the values in buffSol[1].
  float[][] sol =numeric.transpose((float[][])buffSol[0]);
  float[] energy_sol = (float[])buffSol[1];


  if (addMin) {
				for (int i = 0; i < energy_sol.Length; i++) {
						energy_sol [i] = energy_sol [i] - minus_ener;
				}
		}
  

  //generate psi_i
	float[][] eigenVecs=new float[num_points-2][];

  for (int k=0;k< num_points-2;k++){
	  
	  float[] psi = sol[k];
	  
  		  // A zero is added at each end for the walls, restoring num_points samples.
  		  psi = ArrayTools.Push<float>(psi , 0);
	  	  psi = ArrayTools.PushLast<float>(psi , 0);

		 
		// Dividing psi by √area divides psi² by area, so the trapezoid integral of the density
		// becomes 1.
		float psiArea= trapz(dx , prob(psi));
	
	  
		  for(int i=0;i<psi.Length; i+=1)
		  {psi[i]= psi[i]/Mathf.Sqrt(psiArea);}
		  
	  	  eigenVecs[k] = psi;
		 
		
  }



  // return eigenvectors and corresponding value with minimum energy

float[][] effEigVec=new float[num_elevel][];
float[] effEigVal=new float[num_elevel];

for (int k=0 ;k<num_elevel ; k++){

			// Levels are read from the end backwards: with 105 points, level 0 takes index 102 and
			// level 3 takes index 99.
			effEigVec[k]=eigenVecs [num_points-3-k];
	  
			  effEigVal[k]= energy_sol[num_points-3-k];
}

energy_set=effEigVal;
waveFunctions=effEigVec;

Debug.Log(effEigVec.Length);
// E picks which level Start plots; E = 0 is the entry taken from index 102.
psi = waveFunctions[E];
psi_square=prob(psi);
	}


	float[] prob(float[] psi){
		float[] buff=new float[psi.Length];
		for (int i=0;i<psi.Length;i+=1)
		{buff[i]=psi[i]*psi[i];}
		return buff;

	}

	/// <summary>
	/// Trapezoid rule on uniform spacing: y = [0,1,1,0] with dx = 0.5 gives (0+0)/2 + 1 + 1 = 2,
	/// times 0.5 = 1.
	/// </summary>
	float trapz(float dx,float[] y)
	{
		int i;
		int n=y.Length-1;
		float sum=(y[0]+y[n])/2;
		for(i=1 ; i<n ; i+=1)
		{sum=sum+y[i];}

		return sum*dx;
	}


}
