using System;
using System.IO;
using System.Reflection;
using NUnit.Framework;
using renvinix;
using static Tests.Reach;

namespace Tests
{
	public class SaveLoadTests
	{
		static object NewPlayInfo()
		{
			object pi = Activator.CreateInstance(typeof(Program.PlayInfo));
			typeof(Program.PlayInfo).GetMethod("Reset").Invoke(pi, null);
			return pi;
		}

		// A slot saved from the play state (save list, state 250) is read back by the load at state
		// 270 into the same page and line, with no story started before the load (as from the title),
		// and the chapter card runs from the title's fixed date to the date saved from the story.
		[Test]
		public void SavedSlotLoadsBackToTheSamePage()
		{
			Set("DX", Activator.CreateInstance(typeof(Program).Assembly.GetType("renvinix.DX")));
			string dat = DatFolder();
			bool made = !Directory.Exists(Path.GetDirectoryName(dat));
			Directory.CreateDirectory(dat);
			try {
				TimeSheet line0 = new TimeSheet(), line1 = new TimeSheet();
				line0.str_txt = "first"; line1.str_txt = "second line";
				// EP01-3A's first page: state 201 took its chapter card date from the shipped EYE row.
				Set("PlayTS", PlayTests.ReadScript("EP01-3A"));
				Set("str_keep_ep", "EP01-2A");
				Set("str_load_ep", "EP01-3A");
				Set("int_state_keep", 220);
				Set("int_state", 201);
				Call("NomalMode");
				Set("int_read_line", 7);
				Set("int_draw_line", 1);
				Set("DrawPagePass", new[] { line0, line1 });
				Set("flg_text_fo", new bool[2]);
				Set("int_text_alpha", new[] { 255, 255 });
				Set("int_text_size", new int[2]);
				Call("LoadKeepSound");
				Set("DrawInfo", NewPlayInfo());
				Set("PrevInfo", NewPlayInfo());
				Set("flg_transit_bgm_add", new bool[2]);
				Set("flg_transit_tips_add", new bool[2]);
				Set("flg_use_tex_bgi", new bool[4]);
				Set("flg_use_tex_bgi_load", new bool[4]);
				Set("SD", new Program.SaveData[100]);
				Set("int_open_save_tab", 9);
				Set("int_sel_save_data", 8);
				Call("CreateSaveData");
				Assert.IsTrue(File.Exists(dat + "/0908.dat"));

				Set("str_load_ep", "");
				Set("int_read_line", 0);
				Set("int_draw_line", 0);
				Set("DrawPagePass", null);
				// The title's load (141) at 270; play restarts at 200, whose loader runs on the
				// window's worker, then 201 starts the chapter card.
				Set("int_state_keep", 141);
				Set("int_state", 270);
				Set("int_alpha_back", 255);
				Call("NomalMode");
				Assert.AreEqual(200, Get("int_state"));
				Set("int_state", 201);
				Call("NomalMode");
				Assert.AreEqual(202, Get("int_state"));
				string[] steps = (string[])Get("STR_CMD_STEP");
				for (int step = 0, n = 0; steps[step] != "INPUT" && n < 10000; n++) step = (int)Call("EffCommandEyeCatch", step);
				Assert.AreEqual(new object[] { 21, 9, 0 }, new[] { Get("int_cmd_draw_to_d"), Get("int_cmd_draw_to_h"), Get("int_cmd_draw_to_m") });
				Assert.AreEqual("EP01-3A", Get("str_load_ep"));
				Assert.AreEqual(7, Get("int_read_line"));
				Assert.AreEqual(1, Get("int_draw_line"));
				Assert.AreEqual("second line", ((TimeSheet[])Get("DrawPagePass"))[1].str_txt);
			} finally {
				File.Delete(dat + "/0908.dat");
				if (made) Directory.Delete(Path.GetDirectoryName(dat), true);
			}
		}
	}
}
