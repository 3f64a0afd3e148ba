/*
 * Runs the same finite-difference eigen solve as SimplePlot, but takes the grid size, spacing and
 * potential from PotentialProfile and the level count from EnergyLevels. The solve runs in Update
 * whenever ready is true, then clears it. It stores energy_set and waveFunctions, then redraws the
 * profile, the density and the energy levels.
 */
using UnityEngine;

public class Solver : MonoBehaviour {
	
	PotentialProfile pp;
	EnergyLevels el;
	ProbDense pd;
	Charge charge;

public float xmin;
public float xmax;
public float yref;
public float yfloor;
public int num_points;
public int num_elevel; 
public int E;		// energy at current level


public float[]	pe_profile;

	public float[] energy_set;
	public float[] psi_square;
	public float[] psi;//wavefunction



	public float[][] waveFunctions;

	public bool update;

	public bool ready;

public	float energyScale;

	// Use this for initialization
	void Start () {

		

		pp = GameObject.Find("PotentialProfileObj").GetComponent<PotentialProfile>();
		el =GameObject.Find("EnergyLevelsObj").GetComponent<EnergyLevels>();
		pd =GameObject.Find("ProbDenseObj").GetComponent<ProbDense>();

		// Deferring the first solve to Update means every Start in the loaded scene has already
		// run.
		ready=true;
	


	}
	
	// Update is called once per frame
	void Update () {


		if (ready){
			// Cleared before solving, so each request produces exactly one solve.
			ready=false;
			Calculator();
		}

	}

	public void Calculator(){
  num_points=pp.num_points;
  float dx = pp.dx;
  num_elevel=el.num_elevel;
float[] mountainShape =pp.pe_profile;
// find all Eigen vectors and Eigen values
// returns k lower Eigen vectors and values
float coef=-1.506167f;// -hbar^2/2m *(lambda/d)^2  ,in nm and eV




// Depends on pp.dx: a dx of 0.1 gives -1.506167/0.01 ≈ -150.6, rounded to -151.
int z=(int) Mathf.Round((coef / (dx*dx)));



float[][] offDiagonal=numeric.rep(new int[]{num_points-2}, (-2*z));


float[][] M=numeric.diag(offDiagonal[0]);

for(int i=0;i<num_points-3;i+=1){
				M[i][i+1]=z;
				M[i+1][i]=z;
			} 


  float[] mountYinside = ArrayTools.SubArray<float>(mountainShape,1,num_points-1);
  int minus_ener=0;
  
  float min=Mathf.Min(mountYinside);
  bool addMin=false;



  // Zero or negative potential raises the diagonal by round(|min| + 1), since singular values lose
  // the sign of negative eigenvalues; the shift is removed from energy_sol afterwards.
  if (min<numeric.epsilon){

		minus_ener = (int) Mathf.Round(Mathf.Abs(min)+1);
		addMin=true;
  }



  float[][] mRiver=numeric.diag(mountYinside);



  float[][] E1=new float[M.Length][];

  for (int k=0; k<M.Length;k++)
			{E1[k]=new float[M[k].Length];
		for (int j = 0; j < M[k].Length; j++) {
						// mRiver must have the same size as M, so SubArray has to yield
						// num_points-2 values.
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
  // Transposed so each row of sol is one vector matching buffSol[1]'s values.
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
	  
  		  psi = ArrayTools.Push<float>(psi , 0);
	  	  // Zero walls are added at both ends, giving num_points samples spaced pp.dx.
	  	  psi = ArrayTools.PushLast<float>(psi , 0);

		 
		// Dividing by √area makes the trapezoid integral of psi² equal 1.
		float psiArea= trapz(dx , prob(psi));
	
	  
		  for(int i=0;i<psi.Length; i+=1)
		  {psi[i]= psi[i]/Mathf.Sqrt(psiArea);}
		  
	  	  eigenVecs[k] = psi;
		 
		
  }



  // return eigenvectors and corresponding value with minimum energy

float[][] effEigVec=new float[num_elevel][];
float[] effEigVal=new float[num_elevel];

for (int k=0 ;k<num_elevel ; k++){

			// Taken from the end backwards; with 105 points, levels 0 to 3 read indices 102 down
			// to 99.
			effEigVec[k]=eigenVecs [num_points-3-k];
	  
			  effEigVal[k]= energy_sol[num_points-3-k];
}

energy_set=effEigVal;




waveFunctions=effEigVec;





// Runs after energy_set and waveFunctions are assigned, so these calls see this solve's results.
pp.ProfilePlot(mountainShape);
pd.setPsiSquare();
el.energyPlot();
	}


	float[] prob(float[] psi){
		float[] buff=new float[psi.Length];
		for (int i=0;i<psi.Length;i+=1)
		{buff[i]=psi[i]*psi[i];}
		return buff;

	}

	/// <summary>
	/// Trapezoid rule: endpoints count half, interior points fully, and the sum is times dx.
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
