using UnityEngine;

public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T ins;

	/// <summary>
	/// The live instance; found again once the old one is destroyed.
	/// </summary>
	public static T Ins {
		get {
			if(ins == null){
				ins = (T)FindObjectOfType(typeof(T));
			}
			return ins;
		}
	}
}
