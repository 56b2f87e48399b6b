using System;
using System.IO;
using System.Reflection;
using NUnit.Framework;
using renvinix;
using static Tests.Reach;

namespace Tests
{
	public class PlayTests
	{
		// The rows of a shipped script, split and read as LoadTS reads them.
		internal static TimeSheet[] ReadScript(string name)
		{
			string[] rows = Array.FindAll(File.ReadAllLines(Path.Combine(TestContext.CurrentContext.TestDirectory, "../../objects/ts/" + name + ".txt")), r => r != "");
			TimeSheet[] ts = new TimeSheet[rows.Length - 1];
			for (int line = 0; line < ts.Length; line++) {
				string[] dat = rows[line + 1].Split('\t');
				ts[line] = new TimeSheet();
				Call("GetTS_TextPart", ts, dat, line);
				Call("GetTS_BGIPart", ts[line], dat);
			}
			return ts;
		}

		[Test]
		public void ShippedEyeRowGivesTheEyeCatchTimeMove()
		{
			Set("PlayTS", ReadScript("EP01-3A"));

			// Arriving from EP01-2A's last page (state 220) at 201 reads the EYE row for the eye-catch.
			Set("str_keep_ep", "EP01-2A");
			Set("str_load_ep", "EP01-3A");
			Set("int_state_keep", 220);
			Set("int_state", 201);
			Call("NomalMode");
			Assert.AreEqual(202, Get("int_state"));
			Assert.AreEqual(new object[] { 2045, 20, 18, 0, 2045, 21, 9, 0 }, new[] { Get("int_cmd_keep_from_y"), Get("int_cmd_keep_from_d"),
				Get("int_cmd_keep_from_h"), Get("int_cmd_keep_from_m"), Get("int_cmd_keep_to_y"), Get("int_cmd_keep_to_d"), Get("int_cmd_keep_to_h"), Get("int_cmd_keep_to_m") });

			// A click on the eye-catch shows the whole move: 15 hours, to the 21st at 9:00.
			Set("flg_end_bgwork", true);
			Set("int_cmd_step", 0);
			Call("ProcEyechatch");
			Assert.AreEqual(new object[] { 0, 15, 0, 21, 9, 0 }, new[] { Get("int_cmd_draw_move_d"), Get("int_cmd_draw_move_h"), Get("int_cmd_draw_move_m"),
				Get("int_cmd_draw_to_d"), Get("int_cmd_draw_to_h"), Get("int_cmd_draw_to_m") });
		}

		[Test]
		public void EachShippedStopCodeEndsItsPause()
		{
			// A row's stop cell holds its text back for a count of cycles; a code EffText doesn't
			// know holds it back for good.
			Call("InitializeVariable");
			foreach (string ep in (string[])Get("str_ts_name_new"))
				foreach (TimeSheet row in ReadScript(ep)) {
					if (row.str_stop_sec == "") continue;
					Set("DrawPagePass", new[] { row });
					Set("int_draw_line", 0);
					Set("flg_end_eff_text_stop", false);
					Call("EffText");
					Set("int_cycle_text_eff_stop_cnt", 240);
					Call("EffText");
					Assert.IsTrue((bool)Get("flg_end_eff_text_stop"), ep + " " + row.str_txt);
				}
		}

		[Test]
		public void EachShippedScriptMarksEveryBackgroundItShows()
		{
			// A new episode (state 200) marks for loading only the backgrounds its EYE row lists.
			string[] names = (string[])Get("str_use_tex_bgi");
			foreach (string ep in (string[])Get("str_ts_name_new")) {
				TimeSheet[] ts = ReadScript(ep);
				Set("PlayTS", ts);
				Set("flg_use_tex_bgi", new bool[names.Length]);
				Set("flg_use_tex_bgi_load", new bool[names.Length]);
				Set("int_state", 200);
				Call("SetUseImage_TS", "bgi");
				foreach (TimeSheet row in ts)
					if (row.str_bgi_pic != "") Assert.IsTrue(((bool[])Get("flg_use_tex_bgi"))[Array.IndexOf(names, row.str_bgi_pic)], ep + " " + row.str_bgi_pic);
			}
		}
	}
}
