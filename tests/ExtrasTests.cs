/*
 * Tests for the extras screens: the tips list, the music room unlock and its volume marks. Each
 * sets Program's statics through the Reach helpers, runs one pass of a screen method and checks
 * the fields it changes. The DX object is built by hand with zoom 1.0 and a clip for every SE
 * name.
 */
using System;
using System.IO;
using System.Reflection;
using NUnit.Framework;
using renvinix;
using static Tests.Reach;

namespace Tests
{
	public class ExtrasTests
	{

		// Moves the mouse to a design point and runs one pass of the tips list with the left button down.
		static void ClickTips(int x, int y)
		{
			Set("int_mouse_posx", x);
			Set("int_mouse_posy", y);
			((bool[])Get("flg_click"))[0] = true;
			((bool[])Get("flg_clickkeep"))[0] = false;
			// One call runs one pass with the left button down and flg_clickkeep cleared.
			Call("SpecialTips");
		}

		[Test]
		public void TipsListShowsAnAddedTipOnClickAndKeepsALockedOneClosed()
		{
			object dx = Activator.CreateInstance(typeof(Program).Assembly.GetType("renvinix.DX"));
			dx.GetType().GetField("dbl_zoom").SetValue(dx, 1.0);
			string se = Path.Combine(TestContext.CurrentContext.TestDirectory, "..", "..", "objects", "se", "e000.dat");
			var clips = Array.CreateInstance(typeof(Microsoft.DirectX.AudioVideoPlayback.Audio), ((string[])Get("str_use_se")).Length);
			// Every SE slot holds a clip of the same file, so any sound index the screen plays
			// exists.
			for (int i = 0; i < clips.Length; i++) clips.SetValue(new Microsoft.DirectX.AudioVideoPlayback.Audio(se), i);
			dx.GetType().GetField("se").SetValue(dx, clips);
			Set("DX", dx);
			Call("InitializeTipsText");
			((bool[])Get("flg_transit_tips"))[0] = true;
			// No tip is selected or shown and the list is scrolled to its top before the first
			// click.
			Set("int_sel_sp_tips", -1);
			Set("int_show_sp_tips", -1);
			Set("int_list_scr_draw_st_y", 0);
			Set("int_state", 464);

			int[] rows = (int[])Get("INT_SP_TIPS_NAME_INPUT_CUR_Y");
			int x = (int)Get("INT_SP_TIPS_NAME_INPUT_CUR_X");
			// Only tip 0 is flagged as added, so a click on row 1 must leave nothing shown.
			ClickTips(x, rows[1]);   // tip 1 was never added in play
			Assert.AreEqual(-1, Get("int_show_sp_tips"));
			ClickTips(x, rows[0]);
			Assert.AreEqual(0, Get("int_show_sp_tips"));
			// The shown tip's draw text is the first line of its text, the part before the first
			// newline.
			Assert.AreEqual(((string[])Get("str_tips_text"))[0].Split('\n')[0], ((string[])Get("str_tips_text_draw"))[0]);
			// A point 10 pixels inside the back window's corner hits the back control, which moves
			// the screen on to state 479.
			ClickTips((int)Get("INT_SP_TIPS_BACK1_WIN_X") + 10, (int)Get("INT_SP_TIPS_BACK1_WIN_Y") + 10);
			Assert.AreEqual(479, Get("int_state"));
		}

		[Test]
		public void TrackHeardInPlayUnlocksTheMusicRoomRowThatPlaysIt()
		{
			Call("InitializeTipsText");
			bool[][] eve = (bool[][])Get("flg_transit_eve");
			// Each added-flag array matches the length of the flag array it updates, so
			// CheckUpdGlobalData can index them in step.
			bool[][] eveAdd = new bool[eve.Length][];
			for (int i = 0; i < eve.Length; i++) eveAdd[i] = new bool[eve[i].Length];
			Set("flg_transit_eve_add", eveAdd);
			Set("flg_transit_tips_add", new bool[((bool[])Get("flg_transit_tips")).Length]);
			bool[] heard = new bool[((bool[])Get("flg_transit_bgm")).Length];
			Set("flg_transit_bgm_add", heard);
			// Play records a track under its index in the BGM table, as far as the record reaches.
			int no = Array.IndexOf((string[])Get("str_use_bgm"), "BGM02");
			// The guard keeps the test from writing past the record when the table has more tracks
			// than the record holds.
			if (no < heard.Length) heard[no] = true;
			Call("CheckUpdGlobalData");
			// The music room plays the track at the index of the clicked row.
			Assert.IsTrue(((bool[])Get("flg_sp_use_bgm"))[no]);
			Assert.AreEqual("BGM02", ((string[][])Get("str_sp_use_bgm"))[no][0]);
		}

		[Test]
		public void VolumeMarkClickedInTheMusicRoomBringsThePlayingTrackToItsLevel()
		{
			object dx = Activator.CreateInstance(typeof(Program).Assembly.GetType("renvinix.DX"));
			dx.GetType().GetField("dbl_zoom").SetValue(dx, 1.0);
			string se = Path.Combine(TestContext.CurrentContext.TestDirectory, "..", "..", "objects", "se", "e000.dat");
			var clips = new Microsoft.DirectX.AudioVideoPlayback.Audio[((string[])Get("str_use_se")).Length];
			for (int i = 0; i < clips.Length; i++) clips[i] = new Microsoft.DirectX.AudioVideoPlayback.Audio(se);
			dx.GetType().GetField("se").SetValue(dx, clips);
			var track = new Microsoft.DirectX.AudioVideoPlayback.Audio(se);
			dx.GetType().GetField("bgm").SetValue(dx, new[] { track });
			Set("DX", dx);
			Set("int_set_vol_bgm", 3);
			Set("int_sp_bgm_vol", 3);
			// The volume ceiling and both level fields are set to 3 first, so the click on mark 5
			// must move the level up.
			Call("SetMaxVolumeBGM", 3);
			Set("int_sel_sp_bgm_vol", -1);
			Set("int_play_sp_bgm", 0);
			Set("str_sp_bgm_play_menu", "play");
			// The track starts at -1500, so the passes below must raise it.
			track.Volume = -1500;
			track.Play();

			// The cursor goes to mark 5's x position on the marks' row.
			Set("int_mouse_posx", ((int[])Get("INT_SP_BGM_VMARK_INPUT_CUR_X"))[5]);
			Set("int_mouse_posy", Get("INT_SP_BGM_VMARK_INPUT_CUR_Y"));
			((bool[])Get("flg_click"))[0] = true;
			((bool[])Get("flg_clickkeep"))[0] = false;
			Call("InputSpecialBGM");
			Assert.AreEqual(5, Get("int_sp_bgm_vol"));
			// A hundred passes give the fade time to reach the new level; level 5 comes to -3000 +
			// 500 × 5 = -500 hundredths of a decibel.
			for (int i = 0; i < 100; i++) Call("EffBGM_SP");
			Assert.AreEqual(-3000 + 500 * 5, track.Volume);
		}
	}
}
