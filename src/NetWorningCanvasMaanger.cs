/*
 * Component whose Start and Update do nothing.
 */
using UnityEngine;

public class NetWorningCanvasMaanger : MonoBehaviour {

	void Start () {
	}
	
	void Update () {
	
	}
}
