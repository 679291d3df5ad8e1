// Stand-in of GameFeat's ad SDK component: it only logs that the popup or the wall was shown.
using UnityEngine;

public class GameFeatObserverA : MonoBehaviour
{
	public void loadPoupGF ()
	{
		Debug.Log("GameFeat popup shown");
	}

	public void loadGF ()
	{
		Debug.Log("GameFeat wall shown");
	}
}
