using UnityEngine;

/// <summary>
/// Caches RoboTop and RoboBottom by name at start; nothing else uses them.
/// </summary>
public class RoboBody : MonoBehaviour
{

    GameObject roboTop, roboBottom;

    // Use this for initialization
    void Start()
    {
        roboTop = GameObject.Find("RoboTop");
        roboBottom = GameObject.Find("RoboBottom");
    }

    // Update is called once per frame
    void Update()
    {

    }
}
