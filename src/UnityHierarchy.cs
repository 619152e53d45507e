using UnityEngine;

public static class UnityHierarchy {
	// From the transform itself up through its parents; null when none holds a T.
	public static T FindAncestorWithCoponent<T>(Transform transform) where T : Component {
		for (Transform t = transform; t != null; t = t.parent) {
			T component = t.GetComponent<T>();
			if (component != null)
				return component;
		}
		return null;
	}
}
