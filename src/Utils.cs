/*
 * Static helpers that search a transform hierarchy by name or tag, either downward depth-first or
 * upward through parents.
 */
using UnityEngine;


public class Utils {
	/// <summary>
	/// Checks target itself first, then each child subtree in order, and returns the first match
	/// found depth-first, or null. The tag search works the same way.
	/// </summary>
	public static Transform FindChildByName (Transform target, string withName)
	{
		if(target.name == withName)
		{
			return target;
		}
		for(int i = 0; i < target.transform.childCount; i++)
		{
			Transform nextTarget = FindChildByName(target.transform.GetChild(i), withName);			
			if(nextTarget != null)
			{
				return nextTarget;
			}
		}
			
		return null;
	}
    public static Transform FindChildByTag(Transform target, string withTag)
    {
        if (target.tag == withTag)
        {
            return target;
        }
        for (int i = 0; i < target.transform.childCount; i++)
        {
            Transform nextTarget = FindChildByTag(target.transform.GetChild(i), withTag);
            if (nextTarget != null)
            {
                return nextTarget;
            }
        }

        return null;
    }
    public static GameObject FindParentByTag(Transform child, string tagName)
    {
        // Starts at the parent, so the child's own tag never matches; returns null on reaching the
        // root.
        Transform P = child.parent;
        while (P != null)
        {
            if (P.CompareTag(tagName))
            {
                return P.gameObject;
            }
            P = P.parent;
        }
        return null;
    }
}
