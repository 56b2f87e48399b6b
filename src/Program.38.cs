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
		public enum en_KEY_STATE { ENTER = 13, ESC = 27, PGUP = 33, PGDN = 34, LEFT = 37, UP = 38, RIGHT = 39, DOWN = 40 }
		public enum en_MOUSE_STATE { LEFT = 0, RIGHT = 1, WHEEL_P = 0, WHEEL_M = 1 }
		public enum D3DColorType { MIN_R = 0, MIN_G = 0, MIN_B = 0, MIN_WH = 0, MA2_R = 200, MA2_G = 200, MA2_B = 200, MAX_R = 255, MAX_G = 255, MAX_B = 255, DEF_WH = 255 }
		public enum STATE { STATE_VIEW_GALLERY_CONFIRM = 481, STATE_VIEW_GALLERY_FADEIN = 482, STATE_VIEW_GALLERY_FADEOUT = 483, STATE_MOVIE_GALLERY_CONFIRM = 484, STATE_SP_BGM_GALLERY_CONFIRM = 485 }

		private static T[][] NewJag<T>(int n)
		{
			T[][] a = new T[n][];
			for (int i = 0; i < n; i++) a[i] = new T[64];
			return a;
		}

		/// <summary>Creates the window, the DirectX object and the tables the loop starts from, at state 0.</summary>
		private static void InitializeVariable()
		{
			MainForm = new MainForm();
			BGwork = MainForm.BGwork;
			DX = new DX();
			DrawInfo = new PlayInfo();
			PrevInfo = new PlayInfo();
			SD = new SaveData[100];
			SDkeep = new SaveDataKeep[100];
			TS = new TimeSheet[0][];
			TransitPage = new TransitPage[0][];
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
			int_sizex_pic_sys = new int[100];
			int_sizey_pic_sys = new int[100];
			int_sizex_tex_sys = new int[100];
			int_sizey_tex_sys = new int[100];
			int_sizex_pic_cha = new int[str_use_tex_cha.Length];
			int_sizey_pic_cha = new int[str_use_tex_cha.Length];
			int_sizex_pic_bgi = new int[str_use_tex_bgi.Length];
			int_sizey_pic_bgi = new int[str_use_tex_bgi.Length];
			int_state = 0;
		}
	}
}
