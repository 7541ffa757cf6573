using UnityEngine;

/// <summary>
/// Transform helpers.
/// </summary>
public static class FBUtils
{
    /// <summary>
    /// Depth-first search of the descendants of parent (not parent itself); null when absent.
    /// </summary>
    public static Transform findChildRecursively(Transform parent, string name)
    {
        foreach (Transform child in parent)
        {
            if (child.name == name)
            {
                return child;
            }
            Transform found = findChildRecursively(child, name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }
}
