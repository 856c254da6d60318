/*
 * Drives the main menu buttons. Each instance is set to one btns value and, on touch release or
 * mouse click, runs action_up to load a scene, open a child window or open a store page. The
 * static is_child_window_show flag blocks every button while a settings, help or credit window is
 * open. The window scripts clear that flag, either directly or through reset. Only the Play
 * instance seeds first-run preferences and quits the app on the back key.
 */
using UnityEngine;
using System.Collections;

public enum btns {

	Play ,
	QuickPlay ,
	Tournament ,
	NewTournament ,
	Setting ,
	MoreGames , 
	HelpGame ,
	MoreApps  ,
	Rateus ,
	Credit ,
	Exit ,
	Back,
}

[System.Serializable]
public class mainmenu : MonoBehaviour {
	
	// Textures
	public btns btnsType = btns.Play ;
	public GUITexture btn_gui ;
	public Texture2D btn_nrml_txture ;
	public Texture2D btn_slctr_txture ;
	
	// audio
	public AudioClip click_btnsSound ;
	public AudioClip swipeSound ;
	
	// gameobjects
	public static  bool is_child_window_show = false;
	public GameObject loading ;
	public GameObject setting_window ;
	public GameObject creditgobj ;
	public GameObject Help_obj;




	public virtual void Start () {

		is_child_window_show = false;

		// Only the Play button runs first-run setup, so the defaults are written once rather than
		// once per button. A missing "team_selected" key is treated as first run.
		if (btnsType==btns.Play){

			if (! PlayerPrefs.HasKey ("team_selected")) {
				PlayerPrefs.SetInt("sound",1);
				PlayerPrefs.SetInt ("Music",1);
				PlayerPrefs.SetInt("team_selected",0);
				PlayerPrefs.SetInt("status_tounament",1);
				
			}
			
			swipe_sound();
		}

		
	}
	
	public virtual void Update () {
		foreach (Touch motion in Input.touches) {
			
			if (motion.phase == TouchPhase.Began && btn_gui.HitTest( motion.position ))
				{
					btn_gui.texture = btn_slctr_txture;
				}
			
			// The texture is restored on any ended touch, but the action runs only if the touch
			// lifts over this button and no child window is open.
			if (motion.phase == TouchPhase.Ended )
				{
					if( btn_gui.HitTest( motion.position ) && !is_child_window_show )
						StartCoroutine(action_up());
					btn_gui.texture = btn_nrml_txture;
					
				}
		}

		
		
		if (btnsType==btns.Play){
			
			if (Application.platform == RuntimePlatform.Android && Input.GetKeyUp(KeyCode.Escape)){

				// Back quits only from the top-level menu; while a child window is open,
				// deactivatte or menu_play_back handles the key instead.
				if (is_child_window_show == false)
   					Application.Quit();
				
			}
		}



		
	}
	
	
	public virtual void OnMouseEnter () {
		
		btn_sound();
		
		// Mouse events are ignored on iOS and Android, where Update handles touches instead.
		if (!IsMobile() && !is_child_window_show)
			btn_gui.texture = btn_slctr_txture ;

		
		
	}
	
	public virtual void OnMouseExit () {

		
		
		if (!IsMobile() && !is_child_window_show)
			btn_gui.texture = btn_nrml_txture ;
		
		
	}
	
	public virtual void OnMouseUp () {
		
		if (!IsMobile() && !is_child_window_show){

			StartCoroutine(action_up());
			
		}
		

		
	}
	
	
	
	
	
	public virtual IEnumerator  action_up () {

		// The out animations start before the switch, so in the Play case they run during the 1.66
		// second wait before the scene loads.
		btns_in();

		switch(btnsType){
		case btns.Play:

			swipe_sound();
			yield return new WaitForSeconds(1.66f);
			loading.active = true;
			Application.LoadLevel("selectyourteam");
			break ;

		
		case btns .QuickPlay:
			GameObject.Find("ads_startaps").SendMessage("showads");
			// A value of 0 marks a quick match; the tournament cases store 2.
			PlayerPrefs.SetInt("is_tounament_match",0);
			loading.active = true;
			Application.LoadLevel("selectyouroponents");

			break ;

			
		case btns .Tournament:

			PlayerPrefs.SetInt("is_tounament_match",2);
			loading.active = true;
			Application.LoadLevel("tournament");
			
			break ;


		case btns .NewTournament:

			GameObject.Find("ads_startaps").SendMessage("Start_sTartaps");
			// Setting status back to 1 and team_selected to 0 makes matchwith1 draw fresh
			// opponents and restart at the first match.
			PlayerPrefs.SetInt("status_tounament",1);
			PlayerPrefs.SetInt("team_selected",0);
			PlayerPrefs.SetInt("is_tounament_match",2);
			loading.active = true;
			Application.LoadLevel("tournament");
			
			break ;


		case btns .Setting:
			GameObject.Find("ads_startaps").SendMessage("showads");
			is_child_window_show = true;
			setting_window.active = true;

			break ;
			
		case btns .MoreGames:
			is_child_window_show = true;
			
			loading.active = true;
			Application.LoadLevel("moregames");
			break ;
			
		case btns .HelpGame:
			is_child_window_show = true;

			Help_obj.active = true;


			break ;
			
		case btns .MoreApps:

			Application.OpenURL("https://play.google.com/store/search?q=cynelor&hl=en");

			break ;
			
		case btns .Rateus:

			Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_APP_ID&hl=en");

			break ;
			
		case btns .Credit:
			is_child_window_show = true;
			creditgobj.active = true;

			break ;
			
		case btns .Exit:
			
			Debug.Log("exit");
					
			break ;

		case btns .Back:
			
			loading.active = true;
			Application.LoadLevel(0);
			
			break ;
		}
	
		
	}
	
	public virtual void btns_in () {

		switch(btnsType){
		case btns.Play:
			GameObject.Find ("mainmenu/play").animation.Play("out_play");
			GameObject.Find ("mainmenu/setting").animation.Play("out_setting");
			GameObject.Find ("mainmenu/Moregames").animation.Play("out_moregames");
			GameObject.Find ("mainmenu/Help").animation.Play("out_help");
			GameObject.Find ("mainmenu/Credit").animation.Play("out_credit");
			GameObject.Find ("mainmenu/rateus").animation.Play("out_rateus");
			break;
		}

	}
	
	public virtual void btn_sound () {

		if (PlayerPrefs.GetInt("sound") == 1)
				audio.PlayOneShot(click_btnsSound);

	}
	
	public virtual void swipe_sound () {

		if (PlayerPrefs.GetInt("sound") == 1)
				audio.PlayOneShot(swipeSound);
	
	}

	public virtual bool IsMobile () {

		return Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android;
	}



	/// <summary>
	/// Clears the flag after 0.2 seconds rather than at once; deactivatte sends "reset" to the
	/// object named "play" when a window closes.
	/// </summary>
	public virtual IEnumerator reset() {
		yield return new WaitForSeconds(0.2f);
		is_child_window_show = false;
	}
	}
