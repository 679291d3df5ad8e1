/*
 * Component whose Start and Update do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class TitleCanvasManager : MonoBehaviour
{
	void Start ()
	{	
	}

	void Update ()
	{
	}
}
