using UnityEngine;

/// <summary>
/// Base for clickable sprite buttons: a click calls Clicked, which subclasses override.
/// </summary>
public class ButtonScript : MonoBehaviour
{
    void Start()
    {
        // OnMouse events need a 2D collider; one is added when the scene gives none.
        if (GetComponent<Collider2D>() == null)
            gameObject.AddComponent<BoxCollider2D>();
    }

    void OnMouseDown()
    {
        Clicked();
    }

    public virtual void Clicked()
    {
    }
}
