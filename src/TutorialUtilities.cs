using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base of the tutorial scripts: steps advanced on Space, bubble moves, labels and arrows.
/// Arrows are built at runtime; the arrow sprite points down at rotation 0 (degrees about z).
/// </summary>
public abstract class TutorialUtilities : MonoBehaviour {
    // The running slide of each object, so a new Move of the same object replaces it.
    Dictionary<GameObject, Coroutine> slides = new Dictionary<GameObject, Coroutine>();

    /// <summary>
    /// Runs steps[counter] and returns counter + 1 when Space is pressed and a step is left;
    /// otherwise returns counter unchanged.
    /// </summary>
    protected int ActionManager(Action[] steps, int counter)
    {
        if (Input.GetKeyDown(KeyCode.Space) && counter < steps.Length)
        {
            steps[counter]();
            return counter + 1;
        }
        return counter;
    }

    /// <summary>
    /// Slides obj to target over the given seconds as a coroutine of this script.
    /// </summary>
    protected void Move(GameObject obj, Vector3 target, float seconds = 0.5f)
    {
        Coroutine running;
        if (slides.TryGetValue(obj, out running))
        {
            StopCoroutine(running);
        }
        slides[obj] = StartCoroutine(Slide(obj, target, seconds));
    }

    IEnumerator Slide(GameObject obj, Vector3 target, float seconds)
    {
        Vector3 start = obj.transform.position;
        for (float t = 0; t < seconds; t += Time.deltaTime)
        {
            obj.transform.position = Vector3.Lerp(start, target, t / seconds);
            yield return null;
        }
        obj.transform.position = target;
    }

    /// <summary>
    /// Makes an object at position with a UI Text child showing text.
    /// </summary>
    protected GameObject CreateText(Vector3 position, string text)
    {
        GameObject label = new GameObject("TextLabel");
        label.transform.position = position;
        GameObject child = new GameObject("Text");
        child.AddComponent<Text>().text = text;
        child.transform.parent = label.transform;
        child.transform.localPosition = Vector3.zero;
        return label;
    }

    /// <summary>
    /// Makes an arrow at position, turned rotationZ degrees from pointing down.
    /// </summary>
    protected GameObject CreateArrow(Vector3 position, float rotationZ)
    {
        GameObject arrow = new GameObject("Arrow");
        arrow.AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Arrow");
        arrow.transform.position = position;
        arrow.transform.rotation = Quaternion.Euler(0, 0, rotationZ);
        return arrow;
    }

    /// <summary>
    /// Makes an arrow next to target pointing at it in direction ("up": below it, pointing up).
    /// </summary>
    protected GameObject CreateArrowG(GameObject target, string direction, Transform parent = null)
    {
        GameObject arrow = CreateArrow(NextTo(target, direction), Angle(direction));
        if (parent != null)
        {
            arrow.transform.parent = parent;
        }
        return arrow;
    }

    /// <summary>
    /// Makes one root holding an arrow pointing at target in direction and a label behind it.
    /// </summary>
    protected GameObject CreateTextArrow(GameObject target, string text, string direction, Transform parent = null)
    {
        return CreateTextArrow(NextTo(target, direction), text, direction, parent);
    }

    /// <summary>
    /// Makes one root at position holding an arrow pointing in direction and a label behind it.
    /// </summary>
    protected GameObject CreateTextArrow(Vector3 position, string text, string direction, Transform parent = null)
    {
        GameObject root = new GameObject("TextArrow");
        root.transform.position = position;
        CreateArrow(position, Angle(direction)).transform.parent = root.transform;
        CreateText(position - Pointing(direction) * 0.8f, text).transform.parent = root.transform;
        if (parent != null)
        {
            root.transform.parent = parent;
        }
        return root;
    }

    /// <summary>
    /// Makes a text arrow at target's position plus offset.
    /// </summary>
    protected GameObject CreateTextArrow(GameObject target, Vector3 offset, string text, string direction)
    {
        return CreateTextArrow(target.transform.position + offset, text, direction);
    }

    // Unit vector an arrow pointing in direction points along.
    static Vector3 Pointing(string direction)
    {
        switch (direction)
        {
            case "up": return Vector3.up;
            case "left": return Vector3.left;
            case "right": return Vector3.right;
            default: return Vector3.down;
        }
    }

    // Rotation about z that turns the down-pointing sprite to direction.
    static float Angle(string direction)
    {
        switch (direction)
        {
            case "up": return 180;
            case "left": return 270;
            case "right": return 90;
            default: return 0;
        }
    }

    // A point 0.6 units out from target's rendered edge, on the side the arrow comes from.
    static Vector3 NextTo(GameObject target, string direction)
    {
        Vector3 dir = Pointing(direction);
        Vector3 centre = target.transform.position;
        float reach = 0;
        Renderer r = target.GetComponent<Renderer>();
        if (r != null)
        {
            centre = r.bounds.center;
            reach = Mathf.Abs(dir.x) * r.bounds.extents.x + Mathf.Abs(dir.y) * r.bounds.extents.y;
        }
        return centre - dir * (reach + 0.6f);
    }
}
