/*
 * Adds a depth-first name search over descendants and an x-only Euler angle setter.
 */
using UnityEngine;

public static class TransformExtensions
{
	/// <summary>
	/// Searches every descendant, inactive ones too.
	/// </summary>
	public static Transform FindDeep(this Transform self, string name){
		foreach (Transform child in self) {
			if(child.name == name){
				return child;
			}
			var found = child.FindDeep(name);
			if(found != null){
				return found;
			}
		}
		return null;
	}

	public static void SetEulerAnglesX(this Transform self, float x){
		// eulerAngles gives a copy, so it is changed and written back whole.
		var angles = self.eulerAngles;
		angles.x = x;
		self.eulerAngles = angles;
	}
}
