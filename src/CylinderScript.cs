/*
 * Flies a spawned cylinder straight at HeadPos at a random speed and colours it by that speed. It
 * removes itself after ten seconds. If it touches HeadPos while the player stands and is alive, it
 * plays a hit sound, posts DIED and kills the man.
 */
using UnityEngine;

public class CylinderScript : MonoBehaviour
{
	float speed;
	
	void Start ()
	{
		// Colour bands: below 0.3 green, 0.3 to 0.6 blue, 0.6 to 0.9 yellow, 0.9 to 1.2 red.
		speed = UnityEngine.Random.Range(0.1f,1.2f);
		if(speed < 0.3f){			
			gameObject.renderer.material = Resources.Load("Material/Green") as Material;
		} else if(speed < 0.6f){
			gameObject.renderer.material = Resources.Load("Material/Blue") as Material;
		} else if(speed < 0.9f){
			gameObject.renderer.material = Resources.Load("Material/Yellow") as Material;
		} else {
			gameObject.renderer.material = Resources.Load("Material/Red") as Material;
		}
		Destroy(this.gameObject , 10.0f);
		// The aim is taken once at spawn, so the cylinder keeps a fixed line even if HeadPos
		// moves.
		gameObject.transform.LookAt(GameObject.Find("HeadPos").transform);
	}
	
	void Update ()
	{		
		// speed is a distance per frame and is not scaled by deltaTime.
		transform.position += transform.forward * speed;
	}
	
	void OnTriggerEnter (Collider col)
	{
		if(col.gameObject.name == "HeadPos"){
			// Sitting dodges the hit, and the Dead check stops a second death.
			if(!SingletonMonoBehaviour<MainSceneManager>.Ins.OnSit){
				if(!SingletonMonoBehaviour<MainSceneManager>.Ins.Dead){
					GameObject.Find("HitSound").audio.Play();
					SingletonMonoBehaviour<MessageManager>.Ins.SendMessage("DIED", string.Empty, false);
					SingletonMonoBehaviour<ManManager>.Ins.Die();
				}
			}
		}
	}
}
