/*
 * Component whose Start and Update do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class RootCanvasManager : MonoBehaviour
{
	
	void Start ()
	{	
	}
	
	void Update ()
	{
	}
}
