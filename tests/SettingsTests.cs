using System;
using System.IO;
using System.Reflection;
using NUnit.Framework;
using renvinix;
using static Tests.Reach;

namespace Tests
{
	public class SettingsTests
	{
		// Settings left by the settings screen are written to env.dat by CreateConfigData and, at
		// the next start, LoadConfigFile reads them back and hands them on (volume, text cycle).
		[Test]
		public void SettingsWrittenAreReadBackAtTheNextStart()
		{
			Set("DX", Activator.CreateInstance(typeof(Program).Assembly.GetType("renvinix.DX")));
			Set("MainForm", new MainForm());
			string dat = DatFolder();
			Directory.CreateDirectory(dat);
			File.Delete(dat + "/env.dat");
			Set("flg_full_screen", false); Set("int_win_size", 2); Set("flg_skip_all", true);
			Set("int_set_vol_bgm", 2); Set("int_set_vol_se", 5); Set("int_text_sp", 5); Set("int_auto_sp", 1);
			Call("CreateConfigData");

			Set("flg_skip_all", false); Set("int_set_vol_bgm", 6); Set("int_set_vol_se", 6); Set("int_text_sp", 1); Set("int_auto_sp", 3);
			Call("LoadConfigFile");

			Assert.AreEqual(new object[] { 2, true, 2, 5, 5, 1, -2000, 0 }, new[] { Get("int_win_size"), Get("flg_skip_all"),
				Get("int_set_vol_bgm"), Get("int_set_vol_se"), Get("int_text_sp"), Get("int_auto_sp"), Get("int_vol_bgm"), Get("int_cycle_text") });
		}

		// glb.dat keeps the flag-control unlock and the tips switch apart: neither overwrites the
		// other on the way out or back in.
		[Test]
		public void GlobalFlagAndTipsAreKeptApart()
		{
			Set("DX", Activator.CreateInstance(typeof(Program).Assembly.GetType("renvinix.DX")));
			Directory.CreateDirectory(DatFolder());
			Set("flg_flag", true); Set("flg_tips", false); Set("flg_special", true);
			Call("CreateGlobalData");

			Set("flg_flag", false); Set("flg_tips", true); Set("flg_special", false);
			Call("GetGlobalData");

			Assert.AreEqual(new object[] { true, false, true }, new[] { Get("flg_flag"), Get("flg_tips"), Get("flg_special") });
		}

		// The pointer leaves a skip option for the speed row's label: a click there changes no skip
		// mode.
		[Test]
		public void AClickOnTheSpeedRowAfterASkipOptionKeepsTheSkipMode()
		{
			StartProgram();
			Set("flg_skip_all", false);
			Program.int_mouse_posx = 700;
			Program.int_mouse_posy = 200;
			Call("InputSettingConfig");
			Program.int_mouse_posx = 200;
			Program.int_mouse_posy = 450;
			Program.flg_click[0] = true;
			Program.flg_clickkeep[0] = false;
			Call("InputSettingConfig");
			Assert.AreEqual(false, Get("flg_skip_all"));
		}
	}
}
