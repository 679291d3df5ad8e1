using UnityEngine;

/// <summary>
/// Holds one canvas at a time; each switch makes the next anew from Resources, so its Awake and Start run again.
/// </summary>
public class CanvasManager : SingletonMonoBehaviour<CanvasManager>
{
	public GameObject CurrentCanvas;

	public void SetNextCanvas(Canvases next){
		if(CurrentCanvas){
			Destroy(CurrentCanvas);
		}
		CurrentCanvas = Instantiate(Resources.Load("Canvas/" + next.ToString()), Vector3.zero, Quaternion.identity) as GameObject;
		CurrentCanvas.transform.parent = transform;
	}
}
