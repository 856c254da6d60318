/*
 * Handles the settings-window buttons and similar play and back buttons. A touch or mouse release
 * over the button runs action_up, which loads a scene, opens a store page or closes the settings
 * window. Closing the window also clears mainmenu's shared child-window flag, so the main menu
 * buttons respond again.
 */
using UnityEngine;

public enum Btns{

	Play ,
	Adsfree ,
	Setting_back ,
	Back
}




[System.Serializable]
public class menu_play_back : MonoBehaviour {


	//textures
	public  Btns BtnType = Btns.Play ;
	public  GUITexture level_guitexture ;
	public  Texture2D [] level_tex2d;
	
	//audio 
	public AudioClip click_BtnSound;

	//GameObjects
	public GameObject loading ;

	public GameObject Setting_window ;

	public virtual void Start () {



	}


	public virtual void btn_sound () {
		
		
		if (PlayerPrefs.GetInt("sound") == 1){

			audio.PlayOneShot(click_BtnSound);
		}

	}

	public virtual void Update () {


		foreach (Touch motion in Input.touches) {
			
			if (motion.phase == TouchPhase.Began && level_guitexture.HitTest( motion.position ))
				{
					// level_tex2d[1] is the pressed texture and level_tex2d[0] the normal one, so
					// the array needs two entries.
					level_guitexture.texture = level_tex2d[1] ;
					btn_sound ();
					
				}
			
			if (motion.phase == TouchPhase.Ended )
				{
					
					if( level_guitexture.HitTest( motion.position ) )
						action_up ();

					
					level_guitexture.texture = level_tex2d[0] ;
				}
		}

		// Runs on every instance whatever its BtnType, so any of these buttons in the scene closes
		// the settings window on the Android back key.
		if (Application.platform == RuntimePlatform.Android && Input.GetKeyUp(KeyCode.Escape)){
			
			mainmenu.is_child_window_show = false;
			Setting_window.active = false;
				
		}

	}

	public virtual void OnMouseEnter () {
		
		if (IsMobile() == false) {
								btn_sound ();
								level_guitexture.texture = level_tex2d [1];
						}

	}

	public virtual void OnMouseExit () {

		if (IsMobile() == false)
			level_guitexture.texture = level_tex2d [0];
	}

	public virtual void OnMouseUp () {

		// Skipped on iOS and Android, where Update handles touches instead.
		if (IsMobile() == false)
					action_up ();

	}

	public virtual void action_up () {

		switch (BtnType) {
					
		case Btns.Play :

			loading.active = true;
						Application.LoadLevel (1);
						break;

		case Btns.Adsfree :

			Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_ADSFREE_APP_ID&hl=en");

						break;

		case Btns .Setting_back:
			mainmenu.is_child_window_show = false;
			Setting_window.active = false;
			
			break ;
			
		case Btns.Back :

			loading.active = false;

			// Clears the flag at once, without the delay that mainmenu.reset applies.
			mainmenu.is_child_window_show = false;

			Application.LoadLevel("selectyourteam");

			break;
		}


	}

	public virtual bool IsMobile () {

		return Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android;
	}
}
