/*
 * Squares the solver's wave function for the selected energy level into a density and normalises
 * its running sum into a cumulative table. The density is drawn as a line above the potential
 * floor. Measure samples a position from that table. setPsiSquare must run before Measure, because
 * it allocates the arrays Measure fills. ProbabilityPlot writes pointArray, which setPsiSquare
 * allocates. ProbabilityPlot also raises setTrigger for half a second through a coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ProbDense : MonoBehaviour {

    LineRenderer lineRenderer;  

    PotentialProfile pp;
    Solver solver;
    EnergyLevels el;
    RoboController robotC;

    private float t;

    public float[] cumprob;
    public float[] psi_square;
    public float[] measured_psi_square;
    public float[] lerp_psi_square;
    public float scaleY;
    public float xmin, xmax, yfloor, dx, measuredX;
    public bool measureTrigger;
    public Vector3[] pointArray;

    public int E;


    public int num_points;
    float sumprob;
    public bool pDone;

    GameObject electron;
    GameObject robot;
    GameObject cloud;

    public bool setTrigger;

    // Use this for initialization
    void Start () {
        solver = GameObject.Find("SolverObj").GetComponent<Solver>();
        pp = GameObject.Find("PotentialProfileObj").GetComponent<PotentialProfile>();
        el = GameObject.Find("EnergyLevelsObj").GetComponent<EnergyLevels>();

        lineRenderer = GetComponent<LineRenderer>();
        robotC = GameObject.Find("Robot").GetComponent<RoboController>();

        float lineWidth = 0.02f;
        lineRenderer.SetWidth(lineWidth, lineWidth);

        robot = GameObject.Find("Robot");
    }
	
	// Update is called once per frame
	void Update () {
	}

    public void setPsiSquare()
    {
        num_points = pp.num_points;
        dx = pp.dx;
        E = el.E;
        pointArray = new Vector3[num_points];

        // The density comes from prob, so psi_square[i] is psi[i] squared.
        psi_square = prob(solver.waveFunctions[E]);
        measured_psi_square = new float[psi_square.Length];
        cumprob = new float[psi_square.Length];
        cumprob[0] = psi_square[0];
         sumprob = 0;
        for (int i = 0; i < psi_square.Length; i++)
        {
            sumprob += psi_square[i];
        }
        // This builds a running sum that is then divided by the total, so the last entry is 1:
        // psi_square {1,2,1} gives sum 4 and cumprob {0.25,0.75,1}.
        for(int i  =1; i < psi_square.Length; i++)
        {
            cumprob[i] = cumprob[i - 1] + psi_square[i];
        }

        for(int i = 0; i < cumprob.Length; i++)
        {
            cumprob[i] = cumprob[i] / sumprob;
        }

 
        ProbabilityPlot(psi_square);
    }

    public void Measure()
    {
        float rand = Random.value;
        int index = -1;

        // This is an inverse-CDF lookup: it takes the first i whose bracket
        // cumprob[i-1]..cumprob[i] holds rand. With {0.25,0.75,1}, rand 0.5 picks index 1. If no
        // bracket holds rand, index stays -1 and every measured entry below becomes 0.
        for (int i = 1; i < cumprob.Length; i++)
        {
            if (rand <= cumprob[i] && rand >= cumprob[i-1])
            {
                index = i;
                break;
            }
        }
        // dx here is the value ProbabilityPlot last set, (xmax - xmin) / length, not pp.dx.
        measuredX = xmin + index * dx;

        // Builds a single spike of height 0.4 at the sampled index, with zeros elsewhere.
        for (int i = 0; i < measured_psi_square.Length; i++)
        {
            if (i == index)
            {
                measured_psi_square[i] = 0.4f;
            }
            else
            {
                measured_psi_square[i] = 0f;
            }
        }

       
       
    }

    public void ProbabilityPlot(float[] plotProb)
    {
        xmin = pp.xmin;
        xmax = pp.xmax;
        yfloor = pp.yfloor + 0.1f;
        // E 0 gives 7, E 1 gives 3.5: higher levels are drawn smaller.
        scaleY = 7f / (1 + el.E);

        lineRenderer = GetComponent<LineRenderer>();

        // x starts at xmin and steps by dx, so the last vertex sits at xmin + (n-1)*dx, one step
        // short of xmax.
        dx = (xmax - xmin) / plotProb.Length;      

            float x = xmin;
            lineRenderer.SetVertexCount(plotProb.Length);
            // The first vertex sits on the floor and ignores plotProb[0]; its pointArray entry is
            // shifted 0.5 right with z 2.
            lineRenderer.SetPosition(0, new Vector3(xmin, yfloor, -0.1f));
            pointArray[0] = new Vector3(xmin + 0.5f, yfloor, 2);
            for (int i = 1; i < plotProb.Length; i++)
            {
                x += dx;

                lineRenderer.SetPosition(i, new Vector3(x, scaleY * plotProb[i] + yfloor, -0.1f));
                pointArray[i] = new Vector3(x, scaleY * plotProb[i] + yfloor, -0.1f);
            }
        // setTrigger stays true for 0.5 seconds; each new plot starts another coroutine.
        setTrigger = true;
        StartCoroutine(TriggerOnPeriod());
    }

    public IEnumerator TriggerOnPeriod()
    {
        yield return new WaitForSeconds(0.5f);
        setTrigger = false;
    }

    float[] prob(float[] psi)
    {
        float[] prob = new float[psi.Length];
        for (int i = 0; i < psi.Length; i++)
        {
            prob[i] = psi[i] * psi[i];
        }
        return prob;
    }
}
