/*
 * Draws a potential profile as a LineRenderer, only when PotentialProfile's showPotentialProfile
 * is set. It takes xmin, dx, yref and num_points from that object, placing each value at half
 * height above yref.
 */
using UnityEngine;

public class TempProfile : MonoBehaviour {

	LineRenderer lineRendererV;
	PotentialProfile pp;
	


	// Use this for initialization
	void Start () {
		pp =GameObject.Find("PotentialProfileObj").GetComponent<PotentialProfile>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

		public void ProfilePlot(float[] pe_profile){
			if(pp.showPotentialProfile){

			lineRendererV = GetComponent<LineRenderer>();
			float x = pp.xmin;
			// The vertex count comes from the array length while the loop uses pp.num_points, so
			// the array length must equal pp.num_points.
			lineRendererV.SetVertexCount(pe_profile.Length-1);


			for (int i=0 ; i<pp.num_points-1 ;i++){

				
				lineRendererV.SetPosition (i,new Vector3(x, pe_profile[i]/2 + pp.yref, 0));
		
				x+= pp.dx;

			}
			}
		}
	
}
