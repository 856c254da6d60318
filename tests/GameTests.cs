/*
 * Drives the console host in-process under xUnit, capturing its console output, and checks the
 * level, stored prefs, objects found and printed lines. Each test begins with Play, which clears
 * prefs, redirects output and starts again from the main menu. Later Program.Run calls continue
 * the same session, while a second Play starts a fresh one. Host and engine state are static, so
 * tests run one at a time.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// the engine's state is static
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {

	// a first start of the host, then the commands; what it printed
	static string Play (bool android, params string[] commands) {
		// Start keeps prefs, so without this a value from an earlier test, such as sound 0, would
		// carry over.
		PlayerPrefs.DeleteAll();
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		Program.Start(android);
		foreach (string command in commands)
			Program.Run(command);
		// A snapshot: output from later Program.Run calls still goes to the writer but is not in
		// this string.
		return output.ToString();
	}

	/// <summary>
	/// Checks that the stored team index matches the flag texture, label and goalkeeper kit. If the
	/// flag is not active, Find returns null and the check throws.
	/// </summary>
	static void AssertTeam (int team) {
		GameObject flag = GameObject.Find("flag");
		Assert.Equal(team, PlayerPrefs.GetInt("playerteam"));
		Assert.Equal("flag" + team, flag.GetComponent<GUITexture>().texture.name);
		Assert.Equal("team" + team, flag.GetComponent<GUIText>().text);
		Assert.Equal("kit" + team, GameObject.Find("goalkeeper").renderer.material.mainTexture.name);
	}

	[Fact]
	public void FirstStartStoresTheDefaultsAndPlayLeavesForTeamSelection () {
		string output = Play(false, "click play");
		// Values are read in key order, so 1, 1, 0, 1 pairs with sound, Music, team_selected and
		// status_tounament.
		Assert.Equal(new[] { 1, 1, 0, 1 }, new[] { "sound", "Music", "team_selected", "status_tounament" }.Select(PlayerPrefs.GetInt));
		Assert.Contains("animation out_play", output);
		Assert.Contains("animation out_rateus", output);
		Assert.Equal("selectyourteam", Program.level);
	}

	[Fact]
	public void NextAndPreviousWrapAtBothEndsAndTheTeamIsKept () {
		// Team 0 becomes 9 going back and 0 again going forward. After one more next, leaving and
		// returning to the scene must rebuild it showing team 1.
		Play(false, "click play", "click previous");
		AssertTeam(9);
		Program.Run("click next");
		AssertTeam(0);
		Program.Run("click next");
		Program.Run("click back");
		Program.Run("click play");
		AssertTeam(1);
	}

	[Fact]
	public void QuickPlayAsksForAnAdAndLeadsToTheMatchOrBack () {
		string output = Play(false, "click play", "click quickplay");
		Assert.Contains("ad asked for", output);
		// HasKey tells a stored 0 apart from a missing key, since GetInt returns 0 for both.
		Assert.True(PlayerPrefs.HasKey("is_tounament_match"));
		Assert.Equal(0, PlayerPrefs.GetInt("is_tounament_match"));
		Assert.Equal("selectyouroponents", Program.level);
		Program.Run("click play");
		Assert.Equal("match", Program.level);
		Play(false, "click play", "click quickplay", "click back");
		Assert.Equal("selectyourteam", Program.level);
	}

	[Fact]
	public void NewTournamentDrawsFourOpponentsOnceAndTheBracketShowsEachStage () {
		Play(false, "click play");
		Assert.Null(GameObject.Find("tournament"));
		// Picks team 1, which the drawn opponents must not include.
		Program.Run("click next");
		Program.Run("click newtournament");
		string[] stages = { "oponent__group1", "oponent__group2", "oponent__semifinal", "oponent__final" };
		int[] opponents = stages.Select(PlayerPrefs.GetInt).ToArray();
		Assert.Equal(4, opponents.Distinct().Count());
		Assert.DoesNotContain(1, opponents);
		Assert.Equal("team" + opponents[1], GameObject.Find("opponent2").GetComponent<GUIText>().text);
		Assert.Null(GameObject.Find("opponent3"));
		// Tournament progress is set directly through prefs instead of playing matches: stage 4,
		// with wins recorded for rounds 0 and 1.
		foreach (string command in new[] { "click back", "pref status_tounament 4", "pref player_win0 1", "pref player_win1 2", "click tournament" })
			Program.Run(command);
		Assert.Equal(opponents, stages.Select(PlayerPrefs.GetInt));
		Assert.Equal(new[] { "team1 Win", "team" + opponents[1] + " Win", "WithDraw", "" }, Enumerable.Range(1, 4).Select(i => GameObject.Find("result" + i).GetComponent<GUIText>().text));
		Assert.NotNull(GameObject.Find("frame4"));
		Program.Run("click back");
		Program.Run("click newtournament");
		Assert.Equal(1, PlayerPrefs.GetInt("status_tounament"));
		Assert.Equal("", GameObject.Find("result1").GetComponent<GUIText>().text);
	}

	[Fact]
	public void WindowsOpenOverTheMenuHoldItAndClose () {
		// The open settings window keeps a click on play from leaving the menu.
		Play(false, "click setting", "click play");
		Assert.NotNull(GameObject.Find("setting_window"));
		Assert.Equal("mainmenu", Program.level);
		Program.Run("click setting_close");
		Assert.Null(GameObject.Find("setting_window"));
		Program.Run("click Help");
		Program.Run("click Credit");
		Assert.NotNull(GameObject.Find("help"));
		Assert.Null(GameObject.Find("credit"));
		Program.Run("click help_close");
		Assert.Null(GameObject.Find("help"));
		// With help hidden, its close button cannot be found, so the host prints the not-on-screen
		// line.
		string output = Play(false, "click help_close", "click Credit", "click credit_close", "click play");
		Assert.Contains("help_close is not on screen", output);
		Assert.Equal("selectyourteam", Program.level);
	}

	[Fact]
	public void LinksOpenTheirPagesAndExitLogs () {
		string output = Play(false, "click rateus", "click exit", "click Moregames", "click moreapps", "click adsfree");
		Assert.Contains("open https://play.google.com/store/apps/details?id=YOUR_APP_ID&hl=en", output);
		Assert.Contains("open https://play.google.com/store/search?q=cynelor&hl=en", output);
		Assert.Contains("open https://play.google.com/store/apps/details?id=YOUR_ADSFREE_APP_ID&hl=en", output);
		// Matching whole lines keeps "exit" inside a longer line from counting.
		Assert.Contains("exit", output.Split(Environment.NewLine));
	}

	[Fact]
	public void MoreGamesLoadsItsSceneAndBackReturnsToTheMenu () {
		Play(false, "click Moregames");
		Assert.Equal("moregames", Program.level);
		Program.Run("click back");
		Assert.Equal("mainmenu", Program.level);
	}

	[Fact]
	public void MusicFollowsItsSettingAndSoundOffSilencesClicks () {
		string output = Play(false, "click setting");
		Assert.True(GameObject.Find("music").audio.isPlaying);
		Assert.Contains("sound click", output);
		// send switches the music off without a frame; sound 0 must then silence the click.
		output = Play(false, "pref Music 0", "send music music_off", "pref sound 0", "click setting");
		Assert.False(GameObject.Find("music").audio.isPlaying);
		Assert.DoesNotContain("sound click", output);
	}

	[Fact]
	public void OnAndroidTouchesPressButtonsAndTheBackKeyClosesOrQuits () {
		// On Android a click does not open settings, but a touch does. The first two escapes close
		// the open window, and the third quits.
		Play(true, "click setting");
		Assert.Null(GameObject.Find("setting_window"));
		Program.Run("touch setting");
		Assert.NotNull(GameObject.Find("setting_window"));
		Program.Run("escape");
		Assert.Null(GameObject.Find("setting_window"));
		Program.Run("touch Help");
		Assert.NotNull(GameObject.Find("help"));
		Program.Run("escape");
		Assert.Null(GameObject.Find("help"));
		Assert.False(Application.quit);
		Program.Run("escape");
		Assert.True(Application.quit);
	}

	[Fact]
	public void TheMatchHidesItsPlayersAndItsPanelCloses () {
		// Uses touches throughout because the run is on Android.
		Play(true, "touch play", "touch quickplay", "touch play");
		Assert.Equal("match", Program.level);
		Assert.Null(GameObject.Find("Player"));
		Assert.Null(GameObject.Find("Oponenet"));
		Program.Run("escape");
		Assert.Null(GameObject.Find("panel"));
	}
}
