/*
 * Copies the system language once, in Awake, and holds the Pouse flag.
 */
using UnityEngine;

public class Root : SingletonMonoBehaviour<Root>
{
	public SystemLanguage Language;

	public bool Pouse = false;

	void Awake ()
	{
		Language = Application.systemLanguage;
	}
}
