/*
 * Holds scrollbar, panel image and panel references for the settings canvas; Awake and Initialize
 * do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingCanvasManager : MonoBehaviour
{
	public Scrollbar scrollBar;
	
	public Image PanelBack;
	
	public GameObject panel;
	
	void Awake(){
	}
	
	public void Initialize(){
	}	
}
