/*
 * Builds the tournament bracket screen. On first entry it draws four distinct random opponents and
 * stores them in preferences. On every entry it fills in the player and opponent flags and names
 * for the four matches. The "status_tounament" preference, from 1 to 4, picks the highlighted
 * frame and how many matches show a check box and a result read from the "player_win" keys.
 */
using UnityEngine;
using System;

[System.Serializable]
public class matchwith1 : MonoBehaviour {

	public GUITexture[] playerflages_guitexture;
	public GUITexture[] oppontflages_guitexture;
	public Texture2D[] flages_texture2d;
	public GUIText[] player_team_text;
	public GUIText[] oppont_team_text;
	public String[] teams_name;
	public String[] winner_team_name;
	public GUIText[] Status_winer;
	public GameObject[] checkBox;
	public GameObject[] frame;
	public GUITexture match_status_gui;
	public Texture2D[] match_status;
	public static int p_flage_no;
	public static int op_flage_no;
	private int oponent_group1;
	private int oponent_group2;
	private int oponent_semifinal;
	private int oponent_final;

	public virtual void Start () {

		// matchwith sets "team_selected" to 1, so the draw happens once per tournament, until the
		// NewTournament button resets it.
		if (PlayerPrefs.GetInt("team_selected") == 0){
			
			matchwith();
			
		}
		
		// Copies the tournament team back into "playerteam", overriding any change made later in
		// FlagSelector.
		PlayerPrefs.SetInt("playerteam",PlayerPrefs.GetInt("player_tournament"));
		p_flage_no = PlayerPrefs.GetInt("player_tournament");
		
		oponent_group1 = PlayerPrefs.GetInt("oponent__group1");
		oponent_group2 = PlayerPrefs.GetInt("oponent__group2");
		oponent_semifinal = PlayerPrefs.GetInt("oponent__semifinal");
		oponent_final = PlayerPrefs.GetInt("oponent__final");

		Debug.Log("oponeent  = " + oponent_group1 + oponent_group2 + oponent_semifinal + oponent_final);

		for (int k = 0; k < 4; k++){
			playerflages_guitexture[k].texture = flages_texture2d[p_flage_no];
			player_team_text[k].text = teams_name[p_flage_no];
		}

		int[] opponents = { oponent_group1, oponent_group2, oponent_semifinal, oponent_final };

		for (int k = 0; k < 4; k++){
			oppontflages_guitexture[k].texture = flages_texture2d[opponents[k]];
			oppont_team_text[k].text = teams_name[opponents[k]];
			winner_team_name[k] = teams_name[opponents[k]];
		}

		int Status = PlayerPrefs.GetInt("status_tounament");
		Debug.Log("status_tounament = " + Status);
		
		int i = 0;

		// Status must be 1 to 4, since frame, checkBox and Status_winer are indexed up to Status -
		// 1.
		frame[Status - 1].active = true;
		
		for (i = 0; i < Status; i++){
			
			checkBox[i].active = true;
			// A missing key reads as 0 and shows as WithDraw.
			if (PlayerPrefs.GetInt("player_win" + i) == (int)Teams.Player) {
				
				Status_winer[i].text = teams_name[p_flage_no] + " Win";
				
			} else if (PlayerPrefs.GetInt("player_win" + i) == (int)Teams.Oponent){
				
				Status_winer[i].text = winner_team_name[i] + " Win";
			} else {
				
				Status_winer[i].text = "WithDraw";
			}
			oppontflages_guitexture[i].gameObject.active = true;
		}
		
		// For example, with Status 3, matches 0 to 2 get results above, while match 3 has its
		// opponent flag hidden and its texts cleared. Indices 0 and 1 are never hidden here.
		for (i = Status; i < 4; i++){
			
			if (i >= 2){
				oppontflages_guitexture[i].gameObject.active = false;
				oppont_team_text[i].text = "";
			}
			Status_winer[i].text = "";
		}
		// The current match's result line is blanked even though the loop above filled it.
		Status_winer[Status - 1].text = "";

	}
	
	public virtual void matchwith () {

		p_flage_no = PlayerPrefs.GetInt("playerteam");

		PlayerPrefs.SetInt ("team_selected",1);

		// Random.Range with int arguments excludes the upper bound, so opponents come from 0 to 8.
		// Each loop redraws until the value differs from the player and from every opponent
		// already picked.
		op_flage_no = UnityEngine.Random.Range(0,9);
		
		while (p_flage_no == op_flage_no)
			op_flage_no = UnityEngine.Random.Range(0,9);
		PlayerPrefs.SetInt("oponent__group1",op_flage_no);
		oponent_group1 = op_flage_no;
		
		op_flage_no = UnityEngine.Random.Range(0,9);
		
		while (p_flage_no == op_flage_no || op_flage_no == oponent_group1)
			op_flage_no = UnityEngine.Random.Range(0,9);
		PlayerPrefs.SetInt("oponent__group2",op_flage_no);
		oponent_group2 = op_flage_no;
	//-----------------------------------------------------------------//
		op_flage_no = UnityEngine.Random.Range(0,9);

		while (p_flage_no == op_flage_no || op_flage_no == oponent_group1 || op_flage_no == oponent_group2 )
			op_flage_no = UnityEngine.Random.Range(0,9);
		PlayerPrefs.SetInt("oponent__semifinal",op_flage_no);
		oponent_semifinal = op_flage_no;
	//-----------------------------------------------------------------//

		op_flage_no = UnityEngine.Random.Range(0,9);

		while (p_flage_no == op_flage_no || op_flage_no == oponent_group1 
		       || op_flage_no == oponent_group2|| op_flage_no == oponent_semifinal )
			op_flage_no = UnityEngine.Random.Range(0,9);
		PlayerPrefs.SetInt("oponent__final",op_flage_no);
		oponent_final = op_flage_no;
		
		
		PlayerPrefs.SetInt("player_tournament",p_flage_no);

	
	}

}
