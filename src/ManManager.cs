/*
 * Drives the player figure by copying MainSceneManager.OnSit into the animator's "sit" bool. On
 * death it disables the HeadPos collider, shows the Rag object and hides the baseMale mesh. Poo
 * plays a particle and a sound, stops the emission after three seconds, and then dies.
 */
using UnityEngine;
using System.Collections;

public class ManManager : SingletonMonoBehaviour<ManManager>
{	
	public Animator animator;
	
	public GameObject Rag;

	public bool dead = false;
	
	public ParticleSystem PooParticle;	
		
	void Start ()
	{
		PooParticle = transform.FindDeep("PooPosition").GetComponent<ParticleSystem>();
		animator = GetComponent<Animator>();
	}

	void Update ()
	{
		// Uses Unity's object-to-bool test, so frames with no MainSceneManager are skipped.
		if(!SingletonMonoBehaviour<MainSceneManager>.Ins){
			return;
		}
		
		if(animator.GetBool("sit") != SingletonMonoBehaviour<MainSceneManager>.Ins.OnSit){
			animator.SetBool("sit",SingletonMonoBehaviour<MainSceneManager>.Ins.OnSit);
		}
	}
	
	public void Die(){

		// The dead flag makes Die run once, so MainSceneManager.Die and its result-screen wait
		// also start only once.
		if(dead){
			return;
		}
		
		dead = true;
		SingletonMonoBehaviour<MainSceneManager>.Ins.Die();
		var t = GameObject.Find("HeadPos");
		// With the collider off, no further cylinder can hit the head.
		t.collider.enabled = false;
		Rag.SetActive(true);
		var Male = GameObject.Find("baseMale");
		Male.GetComponent<SkinnedMeshRenderer>().enabled = false;
	}
	
	public void Poo(){		
		if(dead){
			return;
		}		
		PooParticle.enableEmission = true;
		StartCoroutine(PooStop());
		
		GetComponent<AudioSource>().Play();
		
		Die();		
	}

	private IEnumerator PooStop ()
	{
		yield return new WaitForSeconds(3.0f);
		
		PooParticle.enableEmission = false;		
	}
	
}
