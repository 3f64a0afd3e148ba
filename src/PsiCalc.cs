using UnityEngine;

/// <summary>
/// Every method here is empty; the public arrays are only holders.
/// </summary>
public class PsiCalc : MonoBehaviour
{

    public float[] psi_valuesInit, probM, cumprob, xss;


    void Awake()
    {

    }

    // Use this for initialization
    void Start()
    {
    }

    public void psiCalcDisplay()
    {
    }

    // Update is called once per frame
    void FixedUpdate()
    {
       
    }
}
