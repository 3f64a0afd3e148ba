/*
 * Searches for a descendant by name. Each level checks its direct children first and then recurses
 * into each child in order, returning the first match or null.
 */
using UnityEngine;

public static class TransformDeepChildExtension
{
    public static Transform FindDeepChild(this Transform aParent, string aName)
    {
        // A plain name only matches direct children, so deeper levels come from the recursion
        // below.
        Transform result = aParent.Find(aName);
        if (result != null)
            return result;
        foreach (Transform child in aParent)
        {
            result = child.FindDeepChild(aName);
            if (result != null)
                return result;
        }
        return null;
    }
}
