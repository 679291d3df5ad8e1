/*
 * Holds per-run state: the score in seconds survived, the gas meter, sitting, and the started and
 * dead flags. Initialize resets them and shows the main canvas. Update advances score and gas each
 * frame until death. Die waits three seconds, lowers the volume and switches to the result canvas.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MainSceneManager : SingletonMonoBehaviour<MainSceneManager>
{	
	public bool Initialized = false;
	
	public bool OnSit = false;
	
	public float Score { get; set; }

	public bool ScoreSended { get; set; }
		
	public bool Started { get; set; }
		
	public float Gas { get; set; }
	
	public bool Dead { get; set; }
	
	public void Initialize(){
		Gas = 0;
		Score = 0;
		Started = false;
		Dead = false;			
		SingletonMonoBehaviour<CanvasManager>.Ins.SetNextCanvas(Canvases.MainCanvas);
		Initialized = true;
	}
	
	public void Die(){
		Dead = true;

		StartCoroutine(Wait());
	}

	private IEnumerator Wait ()
	{
		yield return new WaitForSeconds(3.0f);
		
		audio.volume = 0.1f;
		SingletonMonoBehaviour<CanvasManager>.Ins.SetNextCanvas(Canvases.ResultCanvas);
	}
	
	public void Update(){		
		// Pausing or death freezes both the score and the gas.
		if(SingletonMonoBehaviour<Root>.Ins.Pouse){
			return;
		}
		
		if(Dead){
			return;
		}
		
		Score += Time.deltaTime;
		
		// Holding the primary mouse button or a touch counts as sitting.
		OnSit = Input.GetMouseButton(0);
					
		if(OnSit){
			// Gas rises 4 per second while sitting and falls 1 per second otherwise, and it is
			// kept between 0 and 10. From zero, 2.5 seconds of sitting reaches 10 and calls Poo.
			Gas += Time.deltaTime*4;
			if(Gas > 10){
				SingletonMonoBehaviour<ManManager>.Ins.Poo();					
				Gas = 10;
			}
		} else {				
			Gas -= Time.deltaTime;
			if(Gas<0){
				Gas = 0;
			}
		}	
	}	
}
