using System;
using System.IO;
using System.Reflection;
using NUnit.Framework;
using renvinix;
using static Tests.Reach;

namespace Tests
{
	public class PlayMenuTests
	{
		static object DX { get { return Get("DX"); } }

		// The program's start-up values, with a sound for every SE name and an empty texture table,
		// as the loading states leave them, and play at state 220 with the text shown.
		[SetUp]
		public void StartPlay()
		{
			Call("InitializeVariable");
			string wav = Path.GetTempFileName();
			int n = ((string[])Get("str_use_se")).Length;
			Array se = Array.CreateInstance(typeof(Microsoft.DirectX.AudioVideoPlayback.Audio), n);
			for (int i = 0; i < n; i++) se.SetValue(new Microsoft.DirectX.AudioVideoPlayback.Audio(wav), i);
			DX.GetType().GetField("se").SetValue(DX, se);
			DX.GetType().GetField("tex_sys").SetValue(DX, new Microsoft.DirectX.Direct3D.Texture[100]);
			DX.GetType().GetField("dbl_zoom").SetValue(DX, 1.0);
			Set("flg_click", new bool[3]);
			Set("flg_clickkeep", new bool[3]);
			Set("int_text_alpha", new int[] { 255, 255 });
			Set("flg_draw_text", true);
			Set("int_state", 220);
			Set("int_state_keep", 0);
			Set("int_sub_state", 2);
		}

		// Runs EffSubMenu as the main loop does, counting the calls spent in one sub state.
		static void RunSubMenuUntilStateChanges()
		{
			int prev = -1;
			for (int n = 0; n < 1000 && (int)Get("int_state") == 220; n++) {
				int sub = (int)Get("int_sub_state");
				Set("int_loop_sub_state", sub == prev ? (int)Get("int_loop_sub_state") + 1 : 0);
				prev = sub;
				Call("EffSubMenu");
			}
		}

		[Test]
		public void ClickingConfigInTheOpenMenuLeavesPlayForTheSettingsScreen()
		{
			// The cursor on the config entry (60, 212, 160 x 36), then a left click.
			Set("int_mouse_posx", 140);
			Set("int_mouse_posy", 230);
			Call("InputKeysSub");
			((bool[])Get("flg_click"))[0] = true;
			Call("InputKeysSub");
			Assert.AreEqual(13, Get("int_sub_state"));

			RunSubMenuUntilStateChanges();
			Assert.AreEqual(280, Get("int_state"));
			Assert.AreEqual(220, Get("int_state_keep"));
		}

		[Test]
		public void TheMenuDrawsAllNineEntries()
		{
			Set("flg_load", true);
			Set("flg_tips", true);
			Assert.DoesNotThrow(() => Call("DrawLeftClickMenu"));
		}

		[Test]
		public void TipsFadesBackToPlayWhenThePlayMenuOpenedIt()
		{
			Set("int_state", 479);
			Set("int_state_keep", 220);
			Set("int_alpha_back", 255);
			Set("flg_skip_delay", false);
			Call("SpecialTips");
			Assert.AreEqual(200, Get("int_state"));
			Assert.AreEqual(479, Get("int_state_keep"));

			// From the extras menu (the title kept 161) it still goes back to the extras menu.
			Set("int_state", 479);
			Set("int_state_keep", 161);
			Call("SpecialTips");
			Assert.AreEqual(400, Get("int_state"));
		}
	}
}
