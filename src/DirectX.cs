/*
 * Holds the Direct3D device, textures, fonts and sound objects, plus the column map and row
 * records of script pages. SetDeviceD3D must run first: it picks a display mode, fills pp and
 * resizes the form. CreateDeviceD3D then builds the device from that same pp. EndBGM and EndSE
 * have event-handler signatures and find the finished Audio by reference in bgm or se.
 * TSSpritElement fixes the column numbers of a page row, and TimeSheet and TransitPage each hold
 * one parsed row.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;			// ArrayListーー
using System.Collections.ObjectModel;
using Microsoft.DirectX;			// Structure
using Microsoft.DirectX.Direct3D;	// 
using Microsoft.DirectX.DirectSound;// Device()
using Microsoft.DirectX.AudioVideoPlayback;// Audio()
using System.Windows.Forms;         // type

namespace renvinix
{
	class DirectX
	{
		//----------------------------------------------
		// Direct　X　用変数
		//----------------------------------------------
		public Microsoft.DirectX.Direct3D.Device device_3d = null;
		public PresentParameters pp = new PresentParameters();
		public Sprite sprite = null;

		// テクスチャーデータ 
		public Texture[] tex_cha = null;
		public Texture[] tex_bgi = null;
		public Texture[] tex_sys = null;

		// フォント
		public Font[] font = null;
		public Font[] font_goth = null;
		public FontDescription[] font_dsc = null;

		/// <summary>
		/// SetDeviceD3D sets this to 1.0 for 1280 x 720 and 0.8 for the 1024 modes; it stays 0.0 if
		/// no mode matched.
		/// </summary>
		public double dbl_zoom;
		public int int_font_size = 28;
		public System.Text.Encoding enc_byte = System.Text.Encoding.GetEncoding("GBK");

		// 効果音・BGM
		public string[] se_eff = null;
		public string[] bgm_eff = null;
		public string[] bgm_eff_keep = null;

		// 音楽再生デバイス
		public Microsoft.DirectX.DirectSound.Device device_snd = null;

		// BGM
		public Audio[] bgm = null;
		// SE
		public Audio[] se = null;
		// 再生制御
		public bool[] bgm_play = null;
		/// <summary>
		/// These run parallel to bgm and se by index; EndSE clears an se_play entry when its slot
		/// ends.
		/// </summary>
		public bool[] se_play = null;
		
		//----------------------------------------------
		// Direct3D　セットアップ
		//----------------------------------------------
		public int SetDeviceD3D(MainForm in_form, int size, bool full, out MainForm out_form)
		{
			// Returns 0 on success. It returns -1 when the size fit neither branch, and -2 in full
			// screen when no 60 Hz mode of that size exists. out_form is the same object as
			// in_form, so the form is resized in place.
			int ret = 0;
			out_form = in_form;

			// Discard swapping with an automatic 16-bit depth buffer and no multisampling, the
			// same for windowed and full screen.
			pp.SwapEffect = SwapEffect.Discard;
			pp.MultiSample = MultiSampleType.None;
			pp.EnableAutoDepthStencil = true;
			pp.AutoDepthStencilFormat = DepthFormat.D16;

			bool fgok = false;

			//----------------------------------------------
			// 解像度を決める（今のところ逆に未対応）
			//----------------------------------------------
			int dsc_w;	// ディスプレイの横幅
			int dsc_h;	// ディスプレイの高さ
			int adp_num;// アダプタの数
			
			dsc_w = Screen.PrimaryScreen.Bounds.Width;
			dsc_h = Screen.PrimaryScreen.Bounds.Height;
			adp_num = Manager.Adapters.Count;

			// Each pass of the outer loop walks the modes of adapter 0. The first mode with the
			// wanted size and exactly 60 Hz wins; break and the fgok check then leave both loops.
			for (int i = 0; i < adp_num; i++)
			{
				foreach (DisplayMode dmode in Manager.Adapters[0].SupportedDisplayModes)
				{
					//----------------------------------------------
					// サイズ１（幅 1280　高さ 720）
					//----------------------------------------------
					if (size == 1
						|
						dsc_w >= 1280 & dsc_h >= 720 & full)
					{
						// Because & binds tighter than |, the test reads size == 1 or (display at
						// least 1280 x 720 and full). For example, size 2 in full screen on a 1920
						// x 1080 display lands here.
						if (dmode.Width == 1280 &&
							dmode.Height == 720 &&
							dmode.RefreshRate == 60)
						{
							// A count of 0 is treated by Direct3D as one back buffer; the client
							// area is set to the buffer size.
							pp.BackBufferCount = 0;
							pp.BackBufferWidth = 1280;		// レンダリングする横幅
							pp.BackBufferHeight = 720;		// レンダリングする高さ
							out_form.ClientSize = new System.Drawing.Size(pp.BackBufferWidth, pp.BackBufferHeight);
							pp.BackBufferFormat = dmode.Format;

							dbl_zoom = 1.0;

							fgok = true;
							break;
						}
					}
					//----------------------------------------------
					// サイズ２（横 1024/1024 縦 768/576）
					//----------------------------------------------
					else if (size == 2)
					{
						// Size 2 looks for a 1024 x 768 mode even when windowed, then shrinks the
						// windowed buffer to 1024 x 576. A windowed start at this size still needs
						// that 60 Hz mode in the list.
						if (dmode.Width == 1024 &&
							dmode.Height == 768 &&
							dmode.RefreshRate == 60)
						{
							pp.BackBufferCount = 0;

							if (full)
							{
								pp.BackBufferWidth = 1024;		// レンダリングする横幅
								pp.BackBufferHeight = 768;		// レンダリングする高さ
							}
							else
							{
								pp.BackBufferWidth = 1024;		// レンダリングする横幅
								pp.BackBufferHeight = 576;		// レンダリングする高さ
							}

							out_form.ClientSize = new System.Drawing.Size(pp.BackBufferWidth, pp.BackBufferHeight);
							pp.BackBufferFormat = dmode.Format;

							dbl_zoom = 0.8;

							fgok = true;
							break;
						}
					}
					//----------------------------------------------
					else
					{
						// Set for every mode once both tests fail; ret stays -1, which suppresses
						// the full-screen error box below.
						ret = -1;
					}
				}
				if (fgok) break;
			}

			// Windowed devices need a refresh rate of 0. Full screen drops the border and asks for
			// 60 Hz, matching the mode filter.
			if (!full)
			{
				out_form.TopMost = false;
				pp.Windowed = true;						// ウィンドウ化　0
				pp.FullScreenRefreshRateInHz = 0;
			}
			else
			{
				pp.Windowed = false;					// ウィンドウ化　1
				out_form.FormBorderStyle = FormBorderStyle.None;
				pp.FullScreenRefreshRateInHz = 60;

				// Only full screen reports a missing mode; a windowed run with no match returns 0
				// and leaves pp's buffer size untouched.
				if (!fgok && ret == 0)
				{
					MessageBox.Show("未找到指定的显示模式。             ", "错误 ", MessageBoxButtons.OK, MessageBoxIcon.Error);
					ret = -2;
				}
			}

			return ret;
		}

		//----------------------------------------------
		// ハードウェアテスト＆グラボセットアップ
		//----------------------------------------------
		public int CreateDeviceD3D(MainForm in_form, bool full, out MainForm out_form)
		{
			/*
			 * D3DDEVTYPE  DeviceType, 
			 * HWND  hFocusWindow,
			 * DWORD  BehaviorFlags,
			 * D3DPRESENT_PARAMETERS*  pPresentationParameters, 
			 * IDirect3DDevice9**  ppReturnedDeviceInterface      
			 */

			int ret = 0;
			// Tries three setups on adapter 0 and falls back only on DirectXException: hardware
			// vertex processing, then software vertex processing, then the reference rasterizer.
			// The first two failures go only to debug output. Only when all three fail does ret
			// become -3, and device_3d is then not reassigned.
			out_form = in_form;

			// HAL（ハードウェア再生）　＆ ハードウェア頂点処理
			// D3DCREATE_HARDWARE_VERTEXPROCESSING
			try
			{
				device_3d = new Microsoft.DirectX.Direct3D.Device(0, DeviceType.Hardware, out_form.Handle,
									CreateFlags.HardwareVertexProcessing, pp);
			}
			catch (DirectXException e)
			{
				System.Diagnostics.Debug.WriteLine(e.ToString());

				// HAL（ハードウェア再生）　＆ ソフトウェア頂点処理
				// D3DCREATE_SOFTWARE_VERTEXPROCESSING
				try
				{
					device_3d = new Microsoft.DirectX.Direct3D.Device(0, DeviceType.Hardware, out_form.Handle,
										CreateFlags.SoftwareVertexProcessing, pp);
				}
				catch (DirectXException e2)
				{
					System.Diagnostics.Debug.WriteLine(e2.ToString());

					// REF（ソフトウェア再生）　＆ ソフトウェア頂点処理
					// D3DCREATE_SOFTWARE_VERTEXPROCESSING
					try
					{
						device_3d = new Microsoft.DirectX.Direct3D.Device(0, DeviceType.Reference, out_form.Handle,
											CreateFlags.SoftwareVertexProcessing, pp);
					}
					catch (DirectXException e3)
					{
						// 失敗！
						MessageBox.Show(e3.ToString(), "错误 ", MessageBoxButtons.OK, MessageBoxIcon.Error);
						ret = -3;
					}
				}
			}
			
			return ret;
		}

		/// <summary>
		/// Width and height come from mip level 0, the full-size level.
		/// </summary>
		public void GetTextureSize(Texture tex, out int x, out int y)
		{
			Surface sfc = tex.GetSurfaceLevel(0); 
			SurfaceDescription dsc = sfc.Description; 
			sfc.Dispose();
			x = dsc.Width; 
			y = dsc.Height;	 
		}
		
		/// <summary>
		/// Doubles from 2 until the value reaches in_size, giving the smallest power of two not
		/// below it (at least 2); rate is out/in. For example, 1280 gives 2048 and rate 1.6, 720
		/// gives 1024 and about 1.422, and 1 gives 2 and 2.0. An input of 0 gives rate positive
		/// infinity, since the division is in double.
		/// </summary>
		public void Get2ndPower(int in_size, out int out_size, out double rate)
		{
			out_size = 2;
			while (out_size < in_size) out_size = out_size * 2;
			rate = Convert.ToDouble(out_size) / Convert.ToDouble(in_size);
		}

		// キーコード（flg_keys の添字）
		public enum MyKey { ENT = 13, SHIFT = 16, ESC = 27, SPACE = 32, PgUp = 33, PgDn = 34, LEFT_ARROW = 37, UP_ARROW = 38, RIGHT_ARROW = 39, DOWN_ARROW = 40 }

		//----------------------------------------------
		// フォント作成（添字がピクセルの高さ、0 は既定の大きさ）
		//----------------------------------------------
		public void CreateFont()
		{
			font = new Font[100];
			font_goth = new Font[100];
			font_dsc = new FontDescription[100];
			for (int i = 0; i < font.Length; i++)
			{
				font_dsc[i].Height = i == 0 ? int_font_size : i;
				font_dsc[i].CharSet = CharacterSet.ShiftJIS;
				font_dsc[i].FaceName = "MS Mincho";
				font[i] = new Font(device_3d, font_dsc[i]);
				FontDescription goth = font_dsc[i];
				goth.FaceName = "MS Gothic";
				font_goth[i] = new Font(device_3d, goth);
			}
		}

		//----------------------------------------------
		// 画像読込（sys / cha / bgi）：0 = 成功、-1 = 失敗
		//----------------------------------------------
		public int LoadImageFile(bool debug, int num, string type, string file, out int w, out int h)
		{
			w = 0;
			h = 0;
			string dir = type == "sys" ? "sys03" : type == "cha" ? "sys02" : "sys01";
			string path = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetEntryAssembly().Location) + "/objects/sys00/" + dir + "/" + file;
			Texture tex;
			try
			{
				using (System.IO.FileStream fs = System.IO.File.OpenRead(path))
				{
					using (System.Drawing.Image img = System.Drawing.Image.FromStream(fs))
					{
						w = img.Width;
						h = img.Height;
					}
					fs.Position = 0;
					tex = TextureLoader.FromStream(device_3d, fs);
				}
			}
			catch (Exception e)
			{
				if (debug) System.Diagnostics.Debug.WriteLine(e.ToString());
				return -1;
			}
			if (type == "sys") tex_sys[num] = tex;
			else if (type == "cha") tex_cha[num] = tex;
			else tex_bgi[num] = tex;
			return 0;
		}

		//----------------------------------------------
		// 音声読込（bgm / se）：0 = 成功、-1 = 失敗
		//----------------------------------------------
		public int LoadSoundFile(bool debug, int num, string type, string file)
		{
			string path = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetEntryAssembly().Location) + "/objects/" + type + "/" + file;
			Audio snd;
			try
			{
				snd = new Audio(path);
			}
			catch (Exception e)
			{
				if (debug) System.Diagnostics.Debug.WriteLine(e.ToString());
				return -1;
			}
			if (type == "bgm")
			{
				snd.Ending += new EventHandler(EndBGM);
				bgm[num] = snd;
			}
			else
			{
				snd.Ending += new EventHandler(EndSE);
				se[num] = snd;
			}
			return 0;
		}

		//----------------------------------------------
		// パスワードから暗号キーと初期化ベクタを作る
		//----------------------------------------------
		public void GenerateKeyFromPassword(string password, int keySize, int blockSize, out byte[] key, out byte[] iv)
		{
			byte[] salt = Encoding.UTF8.GetBytes("renvinix-save-data");
			System.Security.Cryptography.Rfc2898DeriveBytes deriveBytes = new System.Security.Cryptography.Rfc2898DeriveBytes(password, salt, 1000);
			key = deriveBytes.GetBytes(keySize / 8);
			iv = deriveBytes.GetBytes(blockSize / 8);
		}

		//----------------------------------------------
		// 音楽終了処理を関数化
		//----------------------------------------------

		// BGM
		public void EndBGM(object sender, EventArgs e)
		{
			// The cast requires an Audio sender. Every bgm slot holding that object is rewound to
			// 0, and bgm_play is not touched.
			Audio adoSound = (Audio)sender;

			int a;
			for (a = 0; a < bgm.Length; a++)
			{
				if (bgm[a] == adoSound) bgm[a].CurrentPosition = 0;
			}
		}

		// SE
		public void EndSE(object sender, EventArgs e)
		{
			// Each se slot holding the sender is rewound. A slot whose se_eff entry is not "LP" is
			// also stopped and marked false in se_play. se_eff and se_play must be at least as
			// long as se, since one index drives all three.
			Audio adoSound = (Audio)sender;

			int a;
			for (a = 0; a < se.Length; a++)
			{
				if (se[a] == adoSound)
				{
					if (se_eff[a] != "LP")
					{
						se[a].Stop();
						se_play[a] = false;
					}
					se[a].CurrentPosition = 0;
				}
			}
		}
	}

	//----------------------------------------------
	//----------------------------------------------
	//----------------------------------------------
	//----------------------------------------------
	//----------------------------------------------
	//----------------------------------------------
	//----------------------------------------------
	public class TSSpritElement
	{
		/// <summary>
		/// Column numbers of one script row, fixed in the constructor and spanning 0 to 254; each
		/// group is a set of parallel arrays interleaved column by column.
		/// </summary>
		public readonly int TEXT_PAGE;

		public readonly int TEXT_TEXT_POS_COUNT;
		public readonly ReadOnlyCollection<int> TEXT_TEXT;
		public readonly ReadOnlyCollection<int> TEXT_FONT;
		public readonly ReadOnlyCollection<int> TEXT_SIZE;
		public readonly ReadOnlyCollection<int> TEXT_COLOR;
		public readonly ReadOnlyCollection<int> TEXT_ALIGN;
		private int text_pic_pos_count = 6;
		public readonly ReadOnlyCollection<int> TEXT_PIC_UP;
		public readonly ReadOnlyCollection<int> TEXT_PIC_UP_COLOR_CELL;
		public readonly ReadOnlyCollection<int> TEXT_PIC_MIDDLE;
		public readonly ReadOnlyCollection<int> TEXT_PIC_MIDDLE_COLOR_CELL;
		public readonly ReadOnlyCollection<int> TEXT_PIC_BOTTOM;
		public readonly ReadOnlyCollection<int> TEXT_PIC_BOTTOM_COLOR_CELL;
		public readonly int TEXT_COMMAND;
		public readonly int TEXT_FLG_NEXT_LINE;
		public readonly int TEXT_RUBY;
		public readonly int TEXT_FLG_NEXT_MARK;
		public readonly int TEXT_FLG_CLICK;
		public readonly int TEXT_FLG_WINDOW;
		public readonly int TEXT_FLG_SHOW_LINE;
		public readonly int TEXT_STOP_TIME;
		public readonly int TEXT_EFFECT;

		public readonly int CHARA_CENTER;
		public readonly int CHARA_CENTER_MOVE_EFFECT;
		public readonly int CHARA_POS_INFO_CNT;
		public readonly int CHARA_POSX_COUNT;
		public readonly ReadOnlyCollection<int> CHARA_CODE;
		public readonly ReadOnlyCollection<int> CHARA_COLOR_CELL;
		public readonly int BGI_INFO_CNT;
		private int bgi_depth_count = 3;
		public readonly ReadOnlyCollection<int> BGI_CODE;
		public readonly ReadOnlyCollection<int> BGI_CODE_COLOR_CELL;
		public readonly ReadOnlyCollection<int> BGI_EFFECT_SAME;
		public readonly ReadOnlyCollection<int> BGI_EFFECT_SAME_COLOR_CELL;
		public readonly ReadOnlyCollection<int> BGI_EFFECT_CHANGE;
		public readonly ReadOnlyCollection<int> BGI_EFFECT_CHANGE_COLOR_CELL;
		public readonly int BGM_CODE;
		public readonly int BGM_CODE_COLOR_CELL;
		public readonly int BGM_EFFECT;
		public readonly int BGM_EFFECT_COLOR_CELL;
		public readonly int BGM_INFO_CNT;
		public readonly int SE_INFO_CNT;
		private int se_play_count = 5;
		public readonly ReadOnlyCollection<int> SE_CODE;
		public readonly ReadOnlyCollection<int> SE_CODE_COLOR_CELL;
		public readonly ReadOnlyCollection<int> SE_EFFECT;
		public readonly int BRANCH_CONDITION;
		public readonly int BRANCH_SELECT_NUM;
		public readonly int BRANCH_CHANGE_VARIABLE;
		public readonly int BRANCH_NEXT_TS;

		public TSSpritElement()
		{
			int temp;
			const  int st_num = 0;
			TEXT_PAGE = st_num + 0;
			TEXT_TEXT_POS_COUNT = 20;
			int[] arr0 = new int[TEXT_TEXT_POS_COUNT];
			int[] arr1 = new int[TEXT_TEXT_POS_COUNT];
			int[] arr2 = new int[TEXT_TEXT_POS_COUNT];
			int[] arr3 = new int[TEXT_TEXT_POS_COUNT];
			int[] arr4 = new int[TEXT_TEXT_POS_COUNT];
			int[][] cel;
			cel = new int[][] { arr0, arr1, arr2, arr3, arr4 };
			temp = st_num + 1;
			// Five arrays from 1 give TEXT_TEXT 1, 6 ... 96, TEXT_FONT 2, 7 ... 97, and so on up
			// to TEXT_ALIGN ending at 100. Each of the 20 text positions owns five adjacent
			// columns.
			SetConstValueInt(cel, temp);
			TEXT_TEXT  = Array.AsReadOnly(arr0);
			TEXT_FONT  = Array.AsReadOnly(arr1);
			TEXT_SIZE  = Array.AsReadOnly(arr2);
			TEXT_COLOR = Array.AsReadOnly(arr3);
			TEXT_ALIGN = Array.AsReadOnly(arr4);
			int[] arr101 = new int[text_pic_pos_count];
			int[] arr102 = new int[text_pic_pos_count];
			int[] arr103 = new int[text_pic_pos_count];
			cel = new int[][] { arr101, arr102, arr103 };
			temp = st_num + 101;
			// Picture rows interleave in threes: UP 101, 104 ... 116, MIDDLE 102 ... 117, BOTTOM
			// 103 ... 118.
			SetConstValueInt(cel , temp);
			TEXT_PIC_UP     = Array.AsReadOnly(arr101);
			TEXT_PIC_MIDDLE = Array.AsReadOnly(arr102);
			TEXT_PIC_BOTTOM = Array.AsReadOnly(arr103);
			int[] arr111 = new int[text_pic_pos_count];
			int[] arr112 = new int[text_pic_pos_count];
			int[] arr113 = new int[text_pic_pos_count];
			cel = new int[][] { arr111, arr112, arr113 };
			// Colour cells follow the 18 picture columns: UP 119 ... 134, MIDDLE 120 ... 135,
			// BOTTOM 121 ... 136.
			temp = st_num + 101 + (text_pic_pos_count * 3);
			SetConstValueInt(cel, temp);
			TEXT_PIC_UP_COLOR_CELL     = Array.AsReadOnly(arr111);
			TEXT_PIC_MIDDLE_COLOR_CELL = Array.AsReadOnly(arr112);
			TEXT_PIC_BOTTOM_COLOR_CELL = Array.AsReadOnly(arr113);
			// The base 101 is written out, not derived from TEXT_TEXT_POS_COUNT, so changing that
			// count shifts nothing from here on. This places TEXT_COMMAND at 137 and the flags
			// through TEXT_EFFECT at 145; the centre columns are 146 and 147.
			TEXT_COMMAND			= st_num + 101 + (text_pic_pos_count * 6);
			TEXT_FLG_NEXT_LINE		= st_num + 102 + (text_pic_pos_count * 6);
			TEXT_RUBY				= st_num + 103 + (text_pic_pos_count * 6);
			TEXT_FLG_NEXT_MARK		= st_num + 104 + (text_pic_pos_count * 6);
			TEXT_FLG_CLICK			= st_num + 105 + (text_pic_pos_count * 6);
			TEXT_FLG_WINDOW			= st_num + 106 + (text_pic_pos_count * 6);
			TEXT_FLG_SHOW_LINE		= st_num + 107 + (text_pic_pos_count * 6);
			TEXT_STOP_TIME			= st_num + 108 + (text_pic_pos_count * 6);
			TEXT_EFFECT				= st_num + 109 + (text_pic_pos_count * 6);
			CHARA_POSX_COUNT = 33;
			CHARA_CENTER			= st_num + 110 + (text_pic_pos_count * 6);
			CHARA_CENTER_MOVE_EFFECT= st_num + 111 + (text_pic_pos_count * 6);
			CHARA_POS_INFO_CNT = 2;
			int[] arr201 = new int[CHARA_POSX_COUNT];
			int[] arr202 = new int[CHARA_POSX_COUNT];
			cel = new int[][] { arr201, arr202 };
			// Stride 2 from 148: CHARA_CODE 148, 150 ... 212 and CHARA_COLOR_CELL 149 ... 213.
			temp = st_num + 112 + (text_pic_pos_count * 6);
			SetConstValueInt(cel, temp);
			CHARA_CODE			 = Array.AsReadOnly(arr201);
			CHARA_COLOR_CELL	 = Array.AsReadOnly(arr202);
			BGI_INFO_CNT = 6;
			int[] arr301 = new int[bgi_depth_count];
			int[] arr302 = new int[bgi_depth_count];
			int[] arr303 = new int[bgi_depth_count];
			int[] arr304 = new int[bgi_depth_count];
			int[] arr305 = new int[bgi_depth_count];
			int[] arr306 = new int[bgi_depth_count];
			cel = new int[][] { arr301, arr302, arr303, arr304, arr305, arr306 };
			// 214 is 148 + 33 * 2 written out. The (CHARA_POSX_COUNT - 33) * 2 term is now zero
			// and moves this and every later column if the count changes. This gives BGI_CODE 214,
			// 220, 226 through BGI_EFFECT_CHANGE_COLOR_CELL 219, 225, 231.
			temp = st_num + 214 + ((CHARA_POSX_COUNT - 33) * 2);
			SetConstValueInt(cel, temp);
			BGI_CODE					 = Array.AsReadOnly(arr301);
			BGI_CODE_COLOR_CELL			 = Array.AsReadOnly(arr302);
			BGI_EFFECT_SAME				 = Array.AsReadOnly(arr303);
			BGI_EFFECT_SAME_COLOR_CELL	 = Array.AsReadOnly(arr304);
			BGI_EFFECT_CHANGE			 = Array.AsReadOnly(arr305);
			BGI_EFFECT_CHANGE_COLOR_CELL = Array.AsReadOnly(arr306);
			BGM_INFO_CNT = 4;
			// After the 18 background columns: BGM_CODE 232, then 233, 234 and 235 for the
			// following BGM fields.
			BGM_CODE = st_num + 214
						+ ((CHARA_POSX_COUNT - 33) * 2)
						+ (bgi_depth_count * BGI_INFO_CNT);
			BGM_CODE_COLOR_CELL = st_num + 215
						+ ((CHARA_POSX_COUNT - 33) * 2)
						+ (bgi_depth_count * BGI_INFO_CNT);
			BGM_EFFECT = st_num + 216
						+ ((CHARA_POSX_COUNT - 33) * 2)
						+ (bgi_depth_count * BGI_INFO_CNT);
			BGM_EFFECT_COLOR_CELL = st_num + 217
						+ ((CHARA_POSX_COUNT - 33) * 2)
						+ (bgi_depth_count * BGI_INFO_CNT);
			SE_INFO_CNT = 3;
			int[] arr401 = new int[se_play_count];
			int[] arr402 = new int[se_play_count];
			int[] arr403 = new int[se_play_count];
			cel = new int[][] { arr401, arr402, arr403 };
			// SE_CODE 236, 239 ... 248, its colour cells 237 ... 249, SE_EFFECT 238 ... 250; the
			// branch columns then take 251 to 254.
			temp = st_num + 214
						+ ((CHARA_POSX_COUNT - 33) * 2)
						+ (bgi_depth_count * BGI_INFO_CNT)
						+ BGM_INFO_CNT;
			SetConstValueInt(cel, temp);
			SE_CODE			 = Array.AsReadOnly(arr401);
			SE_CODE_COLOR_CELL = Array.AsReadOnly(arr402);
			SE_EFFECT			 = Array.AsReadOnly(arr403);
			BRANCH_CONDITION		= st_num + 214
											+ ((CHARA_POSX_COUNT - 33) * 2)
											+ (bgi_depth_count * BGI_INFO_CNT)
											+ BGM_INFO_CNT
											+ (se_play_count * SE_INFO_CNT);
			BRANCH_SELECT_NUM		= st_num + 215
											+ ((CHARA_POSX_COUNT - 33) * 2)
											+ (bgi_depth_count * BGI_INFO_CNT)
											+ BGM_INFO_CNT
											+ (se_play_count * SE_INFO_CNT);
			BRANCH_CHANGE_VARIABLE	= st_num + 216
											+ ((CHARA_POSX_COUNT - 33) * 2)
											+ (bgi_depth_count * BGI_INFO_CNT)
											+ BGM_INFO_CNT
											+ (se_play_count * SE_INFO_CNT);
			BRANCH_NEXT_TS			= st_num + 217
											+ ((CHARA_POSX_COUNT - 33) * 2)
											+ (bgi_depth_count * BGI_INFO_CNT)
											+ BGM_INFO_CNT
											+ (se_play_count * SE_INFO_CNT);
		}

		/// <summary>
		/// Array i starts at element_st + i and steps by the number of arrays. With two arrays from
		/// 148 the values run 148, 149, 150, 151 alternately. The arrays are filled in place, and
		/// the returned reference is the input.
		/// </summary>
		private int[][] SetConstValueInt(int[][] value, int element_st)
		{
			int cel = value.Length;
			for (int i = 0, ss = element_st; i < value.Length; i++, ss++)
			{
				for (int ii = 0, sss = ss; ii < value[i].Length; ii++, sss += cel) value[i][ii] = sss;
			}
			return value;
		}

	}
	//----------------------------------------------
	//----------------------------------------------
	//----------------------------------------------
	//----------------------------------------------
	//----------------------------------------------
	//----------------------------------------------
	//----------------------------------------------
	public class TimeSheet
	{
		/// <summary>
		/// 33 matches TSSpritElement.CHARA_POSX_COUNT, and 297 sizes the drawn-character arrays
		/// here and in PlayInfo.Reset. Both are static and writable; each instance takes the values
		/// current at its construction.
		/// </summary>
		public static int cell_chara_count_max = 33;
		public static int draw_chara_count_max = 297;
		public string str_ts_name;
		public string str_page;

		public string str_txt;
		public string str_txt_col;
		public double dbl_txt_size;
		public int int_txt_posx;
		public int int_txt_posy;
		public string str_txt_font;
		public string str_txt_eff;
		public bool flg_draw_line;
		public bool flg_txtwin;
		public bool flg_next_mark;
		public int int_text_st_cel;
		public string str_command;
		public string[] str_command_text = new string[20];
		public bool flg_next_line;
		public string str_ruby;
		public bool flg_next_page;
		public bool flg_click;
		public string str_stop_sec;
		public int int_center_disp = 17;
		public string[] str_cha_cel_pic = new string[cell_chara_count_max];
		public string[] str_cha_cel_col = new string[cell_chara_count_max];
		public string[] str_cha_pic = new string[draw_chara_count_max];
		public int[] int_cha_posx = new int[draw_chara_count_max];
		public int[] int_cha_posz = new int[draw_chara_count_max];
		public string[] str_cha_eff = new string[draw_chara_count_max];
		public string[] str_cha_spd = new string[draw_chara_count_max];
		public string[] str_cha_alpha = new string[draw_chara_count_max];
		public string[] str_cha_depth = new string[draw_chara_count_max];
		public string str_bgi_pic = "";
		public string str_bgi_col = "";
		public string str_bgi_same_eff = "";
		public string str_bgi_chng_eff = "";
		public string[] str_bgi_use;

		public string str_bgm = "";
		public string str_bgm_col = "";
		public string str_bgm_eff = "";
		public string[] str_se = new string[5];
		public string[] str_se_col = new string[5];
		public string[] str_se_eff = new string[5];
		public string str_select_num = "";
		public string str_pass_cond = "";
		public string str_pass_cond_chng = "";
		public string str_next_ts_name = "";
		/// <summary>
		/// Shallow copy: the clone shares every array with its source, so editing str_cha_pic
		/// through one changes the other.
		/// </summary>
		public TimeSheet Clone()
		{
			return (TimeSheet)this.MemberwiseClone();
		}
	}
	//----------------------------------------------
	//----------------------------------------------
	//----------------------------------------------
	//----------------------------------------------
	//----------------------------------------------
	//----------------------------------------------
	//----------------------------------------------
	public class TransitPage
	{
		public string str_txt;
		public double dbl_txt_size;
		public int int_txt_posx;
		public int int_txt_posy;
		public string str_txt_font;
		public string[] str_command_text = new string[20];
		public string str_ruby;
		public int int_text_st_cel;
		public bool flg_next_line;
		public bool flg_draw_line;
		public string str_command;
		public TransitPage Clone()
		{
			return (TransitPage)this.MemberwiseClone();
		}
	}

}
