/*
 * Reads saved progress from PlayerPrefs every frame and shows or hides the stage buttons and
 * feather markers to match. If the "Level" key is missing, it writes Level 0 and logs a reset, so
 * from the next frame on the unlock checks run. Clicking a stage turns off the colliders of all
 * five buttons and starts a coroutine that loads the chosen scene one second later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MainMenu : MonoBehaviour {
	
	public int numberOfSaveFiles;
	
	private string _levelToLoad;
	private bool _displayLoadFiles;
	private float _percentLoaded;
	
	public GameObject Button1;
	public GameObject Button2;
	public GameObject Button3;
	public GameObject Button4;
	public GameObject Button5;
	
	public UILabel title;
	
	public MeshRenderer FeatherOutline1;
	public MeshRenderer FeatherOutline2;
	public MeshRenderer FeatherOutline3;
	public MeshRenderer FeatherOutline4;
	
	public MeshRenderer GldFeather1;
	public MeshRenderer GldFeather2;
	public MeshRenderer GldFeather3;
	public MeshRenderer GldFeather4;
	
	// Use this for initialization
	private void Start() {
        // Forces landscape orientation before the first visibility pass.
        Screen.orientation = ScreenOrientation.LandscapeRight;
        
		ButtonVisibility();
	}

	/// <summary>
	/// Runs from both Start and Update, so a PlayerPrefs change made anywhere shows up on the next
	/// frame. With Level 2, for example, Button1 and Button2 and their outlines are shown, while
	/// Button3 and Button5 are hidden.
	/// </summary>
	void ButtonVisibility() {
		if(PlayerPrefs.HasKey("Level")) {
			if(PlayerPrefs.GetInt("Level") >= 1) {
				NGUITools.SetActive(Button1,true);
				FeatherOutline1.enabled = true;
			}
			else {
				NGUITools.SetActive(Button1,false);
				FeatherOutline1.enabled = false;
			}
			
			if(PlayerPrefs.GetInt("Level") >= 2) {
				NGUITools.SetActive(Button2, true);
				FeatherOutline2.enabled = true;
			}
			else {
				NGUITools.SetActive(Button2, false);
				FeatherOutline2.enabled = false;
			}
			
			if(PlayerPrefs.GetInt("Level") >= 3) {
				NGUITools.SetActive(Button3, true);
				FeatherOutline3.enabled = true;
			}
			else {
				NGUITools.SetActive(Button3, false);
				FeatherOutline3.enabled = false;
			}
			
			// Button5 unlocks only at level 5 and has no outline. Button4 is not handled in this
			// method.
			if(PlayerPrefs.GetInt("Level") >= 5) {
				NGUITools.SetActive(Button5, true);
			}
			else {
				NGUITools.SetActive(Button5, false);
			}
			
			// A missing feather key is written as 0, so later frames take the HasKey branch. Only
			// a stored value of exactly 1 shows the gold feather.
			if(PlayerPrefs.HasKey("Level1Feather")) {
				if(PlayerPrefs.GetInt("Level1Feather") == 1) {
					GldFeather1.enabled = true;
				}
				else {
					GldFeather1.enabled = false;
				}
			}
			else {
				PlayerPrefs.SetInt("Level1Feather",0);
				GldFeather1.enabled = false;
			}
			
			if(PlayerPrefs.HasKey("Level2Feather")) {
				if(PlayerPrefs.GetInt("Level2Feather") == 1) {
					GldFeather2.enabled = true;
				}
				else {
					GldFeather2.enabled = false;
				}
			}
			else {
				PlayerPrefs.SetInt("Level2Feather",0);
				GldFeather2.enabled = false;
			}
			
			if(PlayerPrefs.HasKey("Level3Feather")) {
				if(PlayerPrefs.GetInt("Level3Feather") == 1) {
					GldFeather3.enabled = true;
				}
				else {
					GldFeather3.enabled = false;
				}
			}
			else {
				PlayerPrefs.SetInt("Level3Feather",0);
				GldFeather3.enabled = false;
			}
			
			// The Level0Feather key drives the fourth gold feather.
			if(PlayerPrefs.HasKey("Level0Feather")) {
				if(PlayerPrefs.GetInt("Level0Feather") == 1) {
					GldFeather4.enabled = true;
				}
				else {
					GldFeather4.enabled = false;
				}
			}
			else {
				PlayerPrefs.SetInt("Level0Feather",0);
				GldFeather4.enabled = false;
			}
			
		}
		else {
			// On first run this stores Level 0. The next call then hides Buttons 1, 2, 3 and 5.
			SetupSaveData();
			Debug.Log("Reset save");
		}
	}
	
	private void SetupSaveData() {
		PlayerPrefs.SetInt("Level",0);
	}
	
	// Update is called once per frame
	private void Update () {
		ButtonVisibility();
	}
	
	public void Stage1Clicked() {
		HideColliders();
		Button1.GetComponent<UIButton>().UpdateColor(true,true);
		GoToLevel("Scene1");
	}
	
	public void Stage2Clicked() {
		HideColliders();
		GoToLevel("Scene2");
	}
	
	public void Stage3Clicked() {
		HideColliders();
		GoToLevel("Scene3");	
	}
	
	public void Stage4Clicked() {
		HideColliders();
		GoToLevel("Tutorial");	
	}
	
	/// <summary>
	/// Turning the colliders off keeps the buttons from taking clicks while the delayed load is
	/// pending. A button without a BoxCollider is skipped.
	/// </summary>
	private void HideColliders() {
		BoxCollider b1 = Button1.GetComponent<BoxCollider>();
		BoxCollider b2 = Button2.GetComponent<BoxCollider>();
		BoxCollider b3 = Button3.GetComponent<BoxCollider>();
		BoxCollider b4 = Button4.GetComponent<BoxCollider>();
		BoxCollider b5 = Button5.GetComponent<BoxCollider>();
		
		if(b1) {
			b1.enabled = false;
		}
		if(b2) {
			b2.enabled = false;
		}
		if(b3) {
			b3.enabled = false;
		}
		if(b4) {
			b4.enabled = false;
		}
		if(b5) {
			b5.enabled = false;
		}
	}
	
	/// <summary>
	/// The name is stored before the check, so an empty name still overwrites _levelToLoad but
	/// starts no coroutine.
	/// </summary>
	private void GoToLevel(string level) {
		_levelToLoad = level;
		if(_levelToLoad == string.Empty) {
			return;
		}
		StartCoroutine(MyDelay(_levelToLoad));
	}
	
	/// <summary>
	/// Waits one second of scaled game time, then loads the scene by name.
	/// </summary>
	IEnumerator MyDelay(string level) {
		yield return new WaitForSeconds(1);
		Application.LoadLevel(level);
	}
}
