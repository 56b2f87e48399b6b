/*
 * Holds Program's shared static state: the window and its worker, the DirectX object, play and
 * save tables, time sheets, the in-story clock fields, and key, mouse and colour constants.
 * InitializeVariable fills that state, creating the objects, sizing each flag array to its name
 * table and setting the frame timing and effect speeds. Anything that reads these statics expects
 * it to have run; the tests call it first.
 */
using System;
using System.ComponentModel;

namespace renvinix
{
	/// <summary>The name Program's code gives its DirectX object's type.</summary>
	class DX : DirectX { }

	public partial class Program
	{
		public static MainForm MainForm;
		private static BackgroundWorker BGwork;
		internal static DX DX;
		public static PlayInfo DrawInfo;
		public static PlayInfo PrevInfo;
		public static SaveData[] SD;
		public static SaveDataKeep[] SDkeep;
		public static ConfigData CDwk;
		public static GlobalData Global;
		/// <summary>
		/// Created where it is declared, unlike the other objects, which InitializeVariable
		/// creates.
		/// </summary>
		public static TSSpritElement TSsprit = new TSSpritElement();
		public static TimeSheet[] DrawPageAll;
		public static TimeSheet[] DrawPagePass;
		public static TimeSheet[] NextPage;
		public static TimeSheet[] PrevPage;
		public static TimeSheet[] PlayTS;
		public static TimeSheet[][] TS;
		public static TransitPage[][] TransitPage;
		public static DateTime DHM_draw, DHM_from, DHM_to;
		public static TimeSpan DHM_move;
		public static string DHM_move_mark;
		public static int DHM_move_power;

		public static class fxType { public const int BGM = 0, SE = 1; }
		/// <summary>
		/// These are the Windows virtual-key codes for the same keys, for example Enter 13 and Page
		/// Up 33.
		/// </summary>
		public enum en_KEY_STATE { ENTER = 13, ESC = 27, PGUP = 33, PGDN = 34, LEFT = 37, UP = 38, RIGHT = 39, DOWN = 40 }
		/// <summary>
		/// LEFT and WHEEL_P are both 0, and RIGHT and WHEEL_M are both 1, so their values can't
		/// tell a button from a wheel direction.
		/// </summary>
		public enum en_MOUSE_STATE { LEFT = 0, RIGHT = 1, WHEEL_P = 0, WHEEL_M = 1 }
		public enum D3DColorType { MIN_R = 0, MIN_G = 0, MIN_B = 0, MIN_WH = 0, MA2_R = 200, MA2_G = 200, MA2_B = 200, MAX_R = 255, MAX_G = 255, MAX_B = 255, DEF_WH = 255 }

		/// <summary>Creates the window, the DirectX object and the tables the loop starts from, at state 0.</summary>
		private static void InitializeVariable()
		{
			MainForm = new MainForm();
			// This takes the worker InitializeComponent created, so it must come after the form is
			// built.
			BGwork = MainForm.BGwork;
			DX = new DX();
			DrawInfo = new PlayInfo();
			PrevInfo = new PlayInfo();
			// Each table gets 100 slots; only the arrays are made here, not their entries.
			SD = new SaveData[100];
			SDkeep = new SaveDataKeep[100];
			// These start as empty arrays rather than null, so their Length reads 0 before any
			// episode is loaded.
			TS = new TimeSheet[0][];
			TransitPage = new TransitPage[0][];
			// Each flag array has the length of its name table, so flag i belongs to name i; for
			// the system table that is 20.
			flg_use_tex_sys = new bool[str_use_tex_sys.Length];
			flg_use_tex_sys_load = new bool[str_use_tex_sys.Length];
			flg_use_tex_cha = new bool[str_use_tex_cha.Length];
			flg_use_tex_cha_load = new bool[str_use_tex_cha.Length];
			flg_use_tex_bgi = new bool[str_use_tex_bgi.Length];
			flg_use_tex_bgi_load = new bool[str_use_tex_bgi.Length];
			flg_use_bgm = new bool[str_use_bgm.Length];
			flg_use_bgm_load = new bool[str_use_bgm.Length];
			flg_use_se = new bool[str_use_se.Length];
			flg_use_se_load = new bool[str_use_se.Length];
			// The system size arrays are fixed at 100 slots, more than the 20 system names, while
			// the character and background ones follow their tables.
			int_sizex_pic_sys = new int[100];
			int_sizey_pic_sys = new int[100];
			int_sizex_tex_sys = new int[100];
			int_sizey_tex_sys = new int[100];
			int_sizex_pic_cha = new int[str_use_tex_cha.Length];
			int_sizey_pic_cha = new int[str_use_tex_cha.Length];
			int_sizex_pic_bgi = new int[str_use_tex_bgi.Length];
			int_sizey_pic_bgi = new int[str_use_tex_bgi.Length];
			InitializeTipsText();
			// 処理速度（60 コマ／秒）とフェード・演出の速さ
			dec_milsec_init = Environment.TickCount;
			dec_milsec_next = dec_milsec_init;
			// One frame lasts 1000/60 ms, about 16.667, kept in decimal so the fraction survives;
			// the first frame is due at the start tick plus that wait.
			dec_milsec_wait = 1000m / 60;
			int_fade_sp = 15;
			int_cmd_alpha_fi = 10;
			int_cmd_alpha_fo = -10;
			int_cmd_fi_sp_back = 10;
			int_cmd_loading_alpha_fi = 10;
			int_cmd_loading_alpha_fo = -10;
			int_config_menu_alpha_change_sp = 25;
			int_config_menu_alpha_change_sp2 = 15;
			int_sp_top_menu_alpha_change_sp = 25;
			int_save_data_info_alpha_sp = 25;
			int_save_data_num1_alpha_sp = 25;
			int_save_data_text_alpha_sp = 25;
			int_mouse_auto_move_frame = 10;
			int_auto_wait = 20;
			int_cycle_bgi_cng = 1;
			int_cycle_bgi_sam = 1;
			int_cycle_bgm = 1;
			int_cycle_end_line = 1;
			int_cycle_next_mark = 1;
			int_cycle_text_eff_fi = 1;
			int_cycle_text_eff_fo = 1;
			// 立ち絵の奥行き（前・中・後）ごとの倍率と上端
			dbl_chara_rate_f = 1.0;
			// Each step further back shrinks the figure by 0.1 and moves its top 36 lower: 1.0 at
			// 0, 0.9 at 36, 0.8 at 72.
			dbl_chara_rate_m = 0.9;
			dbl_chara_rate_b = 0.8;
			int_chara_posy_f = 0;
			int_chara_posy_m = 36;
			int_chara_posy_b = 72;
			int_state = 0;
		}
	}
}
