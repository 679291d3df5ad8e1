/*
 * Spawns Cylinder prefabs at this object's position once MainSceneManager has started, with a
 * random gap between spawns whose lower bound rises as play goes on.
 */
using UnityEngine;

public class CylinderManager : MonoBehaviour
{	
	public float killFloat = 0;
	
	private GameObject Cylinder;
	
	private IntervalSystem cis = new IntervalSystem(0.0f,2.0f);
	
	void Start ()
	{
		Cylinder = Resources.Load("Prefab/Cylinder") as GameObject;
	}

	void Update ()
	{
		if(!SingletonMonoBehaviour<MainSceneManager>.Ins.Started){
			return;
		}

		// killFloat grows by 0.01 per second of play and is held at 1.5, so the lower bound of the
		// next gap starts at 0.5 seconds and moves up.
		if(killFloat < 1.5f){
			killFloat += Time.deltaTime * 0.01f;
		}
		
		if(killFloat > 1.5f){
			killFloat = 1.5f;
		}
		
		if(cis.Increment(Time.deltaTime)){
			cis.Elapse = Random.Range(0.5f + killFloat , 1.55f);
			spawn();
		}
	}

	void spawn ()
	{		
		GameObject go = GameObject.Instantiate (Cylinder,transform.position,transform.rotation) as GameObject;
		go.transform.parent = SingletonMonoBehaviour<MainSceneManager>.Ins.transform;
	}
}
