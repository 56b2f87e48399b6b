/*
 * Loads and frees the images and sounds a scene script needs, and steps through its pages as a
 * state machine that NovelProc advances by one step per call. InitializeNomal resets page state,
 * loads the script with LoadTS, rebuilds the image and sound use marks, and frees unmarked
 * resources. State 210 lets SetNextPage cut the next page out of PlayTS. State 211 lets
 * SetDrawPage pick the line to show, after which SetBGI, SetChara, SetBGM, SetSE and SetText set
 * it up. All of this shares static fields such as PlayTS, NextPage, DrawPageAll, DrawPagePass,
 * PrevPage, TransitPage, DrawInfo, PrevInfo and the DX resource arrays. LoadUseSound loads at most
 * one sound per call, so it has to be called repeatedly.
 */
using System;
using System.Windows.Forms;
using System.IO;


using SLPath = System.IO.Path;

namespace renvinix
{
	public partial class Program
	{
		// *************** TS読込関数 ***************
		#region int GetUseImage(string type, int num) 使用する画像データの読込
		/// <summary>
		/// 使用する画像データの読込
		/// </summary>
		/// <param name="type">テクスチャファイルタイプ</param>
		/// <param name="num">テクスチャ登録番号</param>
		/// <returns>関数終了ステータス</returns>
		static int GetUseImage( string type, int num )
		{
			// Returns 0 when the slot already holds a live texture, when the load works, or when
			// type is not sys, cha or bgi. A failed load gives -1 for sys, -1 or -2 for cha (empty
			// or disposed slot) and -3 or -4 for bgi.
			int int_state = 0;
			string str_filename = "";
			// Release builds load the name converted by ConvName_OtoN with .bin. Debug builds load
			// the raw list name with .png, or with .jpg for backgrounds.
			string str_extension = ".bin";

			if ( type == "sys" )
			{
				str_filename = ConvName_OtoN( str_use_tex_sys[num] );
				if ( flg_debug )
				{
					str_extension = ".png";
					str_filename = str_use_tex_sys[num];
				}

				// A slot is loaded only when it is null or disposed, so a live texture is kept and
				// reused.
				if ( DX.tex_sys[num] == null )
				{
					// LoadImageFile writes the picture size into the int_size*_pic arrays, which
					// are separate from the texture size GetTextureSize records below.
					int int_return = DX.LoadImageFile( flg_debug, num, "sys", str_filename + str_extension, out int_sizex_pic_sys[num], out int_sizey_pic_sys[num] );
					if ( int_return < 0 )
					{
						int_state = -1;
						string str_state = ConvName_OtoN( str_use_tex_sys[num] );
					}
					else if ( int_return == 1 )
					{
						// A return of 1 is neither failure nor success: the sys texture is
						// disposed at once and its texture size is not read.
						DX.tex_sys[num].Dispose();
					}
					else
					{
						DX.GetTextureSize( DX.tex_sys[num], out int_sizex_tex_sys[num], out int_sizey_tex_sys[num] );
					}
				}
				else if ( DX.tex_sys[num].Disposed == true )
				{
					int int_return = DX.LoadImageFile( flg_debug, num, "sys", str_filename + str_extension, out int_sizex_pic_sys[num], out int_sizey_pic_sys[num] );
					if ( int_return < 0 )
					{
						int_state = -1;
					}
					else if ( int_return == 1 )
					{
						DX.tex_sys[num].Dispose();
					}
					else
					{
						DX.GetTextureSize( DX.tex_sys[num], out int_sizex_tex_sys[num], out int_sizey_tex_sys[num] );
					}
				}
			}
			else if ( type == "cha" )
			{
				str_filename = ConvName_OtoN( str_use_tex_cha[num] );
				if ( flg_debug )
				{
					str_extension = ".png";
					str_filename = str_use_tex_cha[num];
				}

				if ( DX.tex_cha[num] == null )
				{
					int int_return = DX.LoadImageFile( flg_debug, num, "cha", str_filename + str_extension, out int_sizex_pic_cha[num], out int_sizey_pic_cha[num] );
					if ( int_return < 0 )
					{
						int_state = -1;
					}
					else
					{
						DX.GetTextureSize( DX.tex_cha[num], out int_sizex_tex_cha[num], out int_sizey_tex_cha[num] );
					}
				}
				else if ( DX.tex_cha[num].Disposed == true )
				{
					int int_return = DX.LoadImageFile( flg_debug, num, "cha", str_filename + str_extension, out int_sizex_pic_cha[num], out int_sizey_pic_cha[num] );
					if ( int_return < 0 )
					{
						// A failed reload of a disposed cha slot reports -2, not -1.
						int_state = -2;
					}
					else
					{
						DX.GetTextureSize( DX.tex_cha[num], out int_sizex_tex_cha[num], out int_sizey_tex_cha[num] );
					}
				}
			}
			else if ( type == "bgi" )
			{
				str_filename = ConvName_OtoN( str_use_tex_bgi[num] );
				if ( flg_debug )
				{
					str_extension = ".jpg";
					str_filename = str_use_tex_bgi[num];
				}

				if ( DX.tex_bgi[num] == null )
				{
					int int_return = DX.LoadImageFile( flg_debug, num, "bgi", str_filename + str_extension, out int_sizex_pic_bgi[num], out int_sizey_pic_bgi[num] );
					if ( int_return < 0 )
					{
						int_state = -3;
					}
					else
					{
						DX.GetTextureSize( DX.tex_bgi[num], out int_sizex_tex_bgi[num], out int_sizey_tex_bgi[num] );
					}
				}
				else if ( DX.tex_bgi[num].Disposed == true )
				{
					int int_return = DX.LoadImageFile( flg_debug, num, "bgi", str_filename + str_extension, out int_sizex_pic_bgi[num], out int_sizey_pic_bgi[num] );
					if ( int_return < 0 )
					{
						int_state = -4;
					}
					else
					{
						DX.GetTextureSize( DX.tex_bgi[num], out int_sizex_tex_bgi[num], out int_sizey_tex_bgi[num] );
					}
				}
			}
			return int_state;
		}
		#endregion
		
		#region void SetUseSound_TS() 使用するサウンドのフラグ設定
		/// <summary>
		/// 使用するサウンドのフラグ設定
		/// </summary>
		static void SetUseSound_TS()
		{
			// All use and loaded marks are cleared first, so only sounds named by the current
			// script, plus the system SEs below, end up marked.
			InitializeArrayFlg( flg_use_bgm, false, 1 );
			InitializeArrayFlg( flg_use_bgm_load, false, 1 );
			InitializeArrayFlg( flg_use_se, false, 1 );
			InitializeArrayFlg( flg_use_se_load, false, 1 );

			// For int_state_keep 259, 270, 279, 299 and 479 the effect strings in DX.bgm_eff and
			// DX.se_eff are kept. For any other value they are all reset to empty.
			if ( int_state_keep != 259
				& int_state_keep != 270
				& int_state_keep != 279
				& int_state_keep != 299
				& int_state_keep != 479 )
			{
				InitializeArrayStr( DX.bgm_eff, "", -1 );
				InitializeArrayStr( DX.se_eff, "", -1 );
			}

			// システム効果音フラグ設定
			flg_use_se[GetFileElementNum( str_use_se, "SE89" )] = true;
			// These system SEs are marked whatever the script holds, so DisposeUnuseSound keeps
			// them.
			flg_use_se[GetFileElementNum( str_use_se, "SE90" )] = true;
			flg_use_se[GetFileElementNum( str_use_se, "SE91" )] = true;
			flg_use_se[GetFileElementNum( str_use_se, "SE92" )] = true;
			flg_use_se[GetFileElementNum( str_use_se, "SE94" )] = true;
			flg_use_se[GetFileElementNum( str_use_se, "SE95" )] = true;

			// フラグ設定
			for ( int int_count1 = 0; int_count1 < PlayTS.Length; int_count1++ )
			{
				int int_count2;

				// BGM
				if ( PlayTS[int_count1].str_bgm != "" & PlayTS[int_count1].str_bgm != null )
				{
					// Exact-name linear search: only the first slot with that name is marked, and
					// a name missing from str_use_bgm marks nothing.
					for ( int_count2 = 0; int_count2 < str_use_bgm.Length; int_count2++ )
					{
						if ( str_use_bgm[int_count2] == PlayTS[int_count1].str_bgm )
						{
							flg_use_bgm[int_count2] = true;
							break;
						}
					}
				}

				// SE
				for ( int int_count3 = 0; int_count3 < PlayTS[int_count1].str_se.Length; int_count3++ )
				{
					// A line can name several SEs. Empty and null entries are skipped before the
					// same first-match search.
					if ( PlayTS[int_count1].str_se[int_count3] != "" & PlayTS[int_count1].str_se[int_count3] != null )
					{
						for ( int_count2 = 0; int_count2 < str_use_se.Length; int_count2++ )
						{
							if ( str_use_se[int_count2] == PlayTS[int_count1].str_se[int_count3] )
							{
								flg_use_se[int_count2] = true;
								break;
							}
						}
					}
				}

			}
		}
		#endregion

		// *************** 音ファイル読込関数 ***************
		#region int LoadUseSound() サウンドデータの読込
		/// <summary>
		/// サウンドデータの読込
		/// </summary>
		/// <returns>関数終了ステータス</returns>
		static int LoadUseSound()
		{
			// 読込状態
			int int_state = 1; // 初期値：BGMファイル読込中

			// 読込番号
			int int_load_num = 0;

			// 読込利用フラグ
			bool flg_load = false;

			// 番号タイプ
			string str_num_type = "bgm";

			
			// * BGM *
			for ( int int_count = 0; int_count < flg_use_bgm.Length; int_count++ )
			{
				// Picks the first marked BGM that is not flagged loaded and whose slot is null or
				// disposed. Only when there is none does it pick such an SE. Example with two BGMs
				// and three SEs to load: calls 1 to 5 each load one sound and return 1, and call 6
				// returns 0. A failed SE load returns 2.
				if ( flg_use_bgm[int_count] == true & flg_use_bgm_load[int_count] == false )
				{
					// 再生中または読込中の場合はスルー
					if ( DX.bgm[int_count] != null )
					{
						if ( DX.bgm[int_count].Disposed == false )
						{
							// A marked BGM that is already live but not playing is set to -10000,
							// the lowest AudioVideoPlayback volume. That silences it. Such a slot
							// is not reloaded and its loaded flag stays false, so it is met again
							// on each call.
							if ( DX.bgm[int_count].Playing == false )
							{
								DX.bgm[int_count].Volume = -10000;
							}
						}
					}

					// BGM
					if ( DX.bgm[int_count] == null )
					{
						int_load_num = int_count;
						flg_load = true;
						break;
					}
					else if ( DX.bgm[int_count].Disposed == true )
					{
						int_load_num = int_count;
						flg_load = true;
						break;
					}
				}

				// サウンドタイプ設定
				if ( int_count == flg_use_bgm.Length - 1 )
				{
					// This is reached only when the loop runs to its last index without a break. A
					// load found at the last index therefore still defers the SE pass to a later
					// call.
					str_num_type = "se";
				}
			}

			// ユーザーBGM用
			if ( flg_load )
			{
				if ( GetUseSound( "bgm", int_load_num ) == 0 )
				{
					// A freshly loaded BGM is silenced unless it is already playing.
					if ( DX.bgm[int_load_num].Playing == false )
					{
						DX.bgm[int_load_num].Volume = -10000;
					}
					flg_use_bgm_load[int_load_num] = true;
				}
				else
				{
					// A failed BGM load returns 1 and leaves the loaded flag false, so the same
					// BGM is tried again on the next call.
					int_state = 1;
				}
			}


			// * SE *
			if ( str_num_type == "se" )
			{
				int_load_num = 0;
				flg_load = false;

				for ( int int_count = 0; int_count < flg_use_se.Length; int_count++ )
				{
					if ( flg_use_se[int_count] == true & flg_use_se_load[int_count] == false )
					{
						// SE
						if ( DX.se[int_count] == null )
						{
							int_load_num = int_count;
							flg_load = true;
							break;
						}
						else if ( DX.se[int_count].Disposed == true )
						{
							int_load_num = int_count;
							flg_load = true;
							break;
						}

					}

					// As with BGM, 0 is set only when the loop ends without a break. A load found
					// at the last index leaves int_state at 1.
					if ( int_count == flg_use_se.Length - 1 )
					{
						// 全読込完了
						int_state = 0;
					}

				}

				// ユーザーSE用
				if ( flg_load )
				{
					if ( GetUseSound( "se", int_load_num ) == 0 )
					{
						flg_use_se_load[int_load_num] = true;
					}
					else
					{
						// The loaded flag stays false, so this SE is retried on the next call.
						int_state = 2;
					}
				}
			}

			return int_state;
		}
		#endregion

		// *************** メモリ解放関数 ***************
		#region void DisposeUnuseSound() 未使用サウンドメモリ解放
		/// <summary>
		/// 未使用サウンドメモリ解放
		/// </summary>
		static void DisposeUnuseSound()
		{
			// * BGM *
			for ( int int_count = 0; int_count < flg_use_bgm.Length; int_count++ )
			{
				// The slot at int_dummy_bgm_no is not freed even when unmarked. The dummy entries
				// are stopped and rewound below instead.
				if ( int_count == int_dummy_bgm_no )
				{
					continue; // ダミー
				}

				// This reads the marks set by SetUseSound_TS, so it must run after that method.
				// Unmarked slots are disposed and nulled, so GetUseSound sees them as empty and
				// can reload them.
				if ( flg_use_bgm[int_count] == false )
				{
					if ( DX.bgm[int_count] != null )
					{
						DX.bgm[int_count].Dispose();
						DX.bgm[int_count] = null;
					}
				}
			}

			// * SE *
			for ( int int_count = 0; int_count < flg_use_se.Length; int_count++ )
			{
				if ( int_count == int_dummy_se_no )
				{
					continue; // ダミー
				}

				if ( flg_use_se[int_count] == false )
				{
					if ( DX.se[int_count] != null )
					{
						DX.se[int_count].Dispose();
						DX.se[int_count] = null;
					}
				}
			}

			// * ダミーBGM、SE *
			int int_dummy_no = GetFileElementNum( str_use_bgm, "BGMdummy" );
			// The dummies are looked up by name, so BGMdummy and SEdummy must be in the lists and
			// loaded. Setting CurrentPosition to 0 rewinds them.
			DX.bgm[int_dummy_no].Stop();
			DX.bgm[int_dummy_no].CurrentPosition = 0;

			int_dummy_no = GetFileElementNum( str_use_se, "SEdummy" );
			DX.se[int_dummy_no].Stop();
			DX.se[int_dummy_no].CurrentPosition = 0;

			// Forces the audio objects that are no longer referenced to be reclaimed now, not at
			// the next automatic collection.
			GC.Collect();
		}
		#endregion



		// *************** 以下、音ファイル読込関数 ***************
		#region int GetUseSound( string type, int num ) 使用データ読込
		/// <summary>
		/// 使用データ読込
		/// </summary>
		/// <param name="type">サウンドファイルタイプ</param>
		/// <param name="num">サウンド登録番号</param>
		/// <returns>関数終了ステータス</returns>
		static int GetUseSound( string type, int num )
		{
			// 関数リターン
			int int_state = 0;

			// Names follow the image scheme: the converted name with .dat in release, the raw name
			// with .mp3 in debug. Returns 0 for a live slot or an unknown type, -3 for a failed
			// BGM load and -4 for a failed SE load.
			string str_extension = ".dat";

			// ファイル名
			string str_filename = "";

			// 番号
			int int_num = num;

			if ( type == "bgm" )
			{
				// bgm
				str_filename = ConvName_OtoN( str_use_bgm[int_num] );
				if ( flg_debug )
				{
					str_extension = ".mp3";
					str_filename = str_use_bgm[int_num];
				}
				// Only an empty or disposed slot is loaded, so calling this for a live sound does
				// nothing.
				if ( DX.bgm[int_num] == null )
				{
					// 読込
					int int_return = DX.LoadSoundFile( flg_debug, int_num, type, str_filename + str_extension );
					if ( int_return < 0 )
					{
						int_state = -3;
					}
				}
				else if ( DX.bgm[int_num].Disposed == true )
				{
					// 読込
					int int_return = DX.LoadSoundFile( flg_debug, int_num, type, str_filename + str_extension );
					if ( int_return < 0 )
					{
						int_state = -3;
					}
				}
			}
			else if ( type == "se" )
			{
				// se
				str_filename = ConvName_OtoN( str_use_se[int_num] );
				if ( flg_debug )
				{
					str_extension = ".mp3";
					str_filename = str_use_se[int_num];
				}
				if ( DX.se[int_num] == null )
				{
					// 読込
					int int_return = DX.LoadSoundFile( flg_debug, int_num, type, str_filename + str_extension );
					if ( int_return < 0 )
					{
						int_state = -4;
					}
				}
				else if ( DX.se[int_num].Disposed == true )
				{
					// 読込
					int int_return = DX.LoadSoundFile( flg_debug, int_num, type, str_filename + str_extension );
					if ( int_return < 0 )
					{
						int_state = -4;
					}
				}
			}

			// リターン
			return int_state;
		}
		#endregion

		static int InitializeNomal()
		{
			// Returns 1 when LoadTS fails and 0 otherwise. The image and sound steps run in both
			// cases.
			int int_end = 0;

			flg_draw_text = true;
			// Auto and skip modes survive only when int_state_keep is 220. Every other entry turns
			// both off.
			if ( int_state_keep != 220 ) flg_auto = false;
			if ( int_state_keep != 220 ) flg_skip = false;
			flg_first_line = false;

			DrawInfo.flg_white = false;

			flg_end_eff_se = false;
			int_cmd_step = 0;
			flg_end_mesbox = false;

			flg_pass_end_line = false;

			// Only entries with int_state_keep 131 or 220 restart from the first line and reset
			// PrevInfo and DrawInfo. Other values keep the read, set and draw positions.
			if ( int_state_keep == 131 | int_state_keep == 220 )
			{
				if ( int_state_keep == 131 ) str_keep_ep = "dummy";

				// TS行数設定
				int_read_line = 0;
				int_set_line  = 0;
				int_draw_line = 0;
				int_draw_char = 0;
				int_draw_char_ruby = 0;
				int_cnt_loop_end_txt = 0;

				flg_first_line = true;

				// 初期化
				PrevInfo.Reset();
				DrawInfo.Reset();

				InitializeArrayFlg( PrevInfo.flg_cha_turn, false, 0 );
				InitializeArrayFlg( DrawInfo.flg_cha_turn, false, 0 );

				// Unless flg_split_ts is set, new all-false _add arrays are made. They match
				// flg_transit_eve row by row, and flg_transit_bgm and flg_transit_tips in length.
				if ( !flg_split_ts )
				{
					flg_transit_eve_add = new bool[flg_transit_eve.Length][];
					for ( int i = 0; i < flg_transit_eve.Length; i++ )
					{
						flg_transit_eve_add[i] = new bool[flg_transit_eve[i].Length];
					}
					flg_transit_bgm_add = new bool[flg_transit_bgm.Length];
					flg_transit_tips_add = new bool[flg_transit_tips.Length];
				}

				// 開始位置
				if ( str_load_ep == "" )
				{
					// With no start episode given, debug builds start at the first name in
					// str_ts_name_new and release builds at EP01-1A.
					if (flg_debug)
					{
						str_load_ep = str_ts_name_new[0];
					}
					else
					{
						str_load_ep = "EP01-1A";
					}
				}
			}

			// TS読込
			if ( LoadTS( str_load_ep ) == 0 )
			{
				// EP設定
				UpdGlobalData_EP( str_load_ep );
			}
			else
			{
				// A failed load clears the episode name so it is not reused, and 1 is returned.
				str_load_ep = "";
				int_end = 1;
			}
			
			// *** 画像読込 ***
			// システム画像
			SetUseImage_TS( "sys" );
			DisposeUnuseImage( "sys" );

			// 立ち絵画像
			SetUseImage_TS( "cha" );
			DisposeUnuseImage( "cha" );

			// 背景
			if ( !flg_cmd_set_bgi )
			{
				// Background marks are rebuilt except for int_state_keep 259, 270, 279, 299 and
				// 479, but DisposeUnuseImage still runs for those. When flg_cmd_set_bgi is set,
				// backgrounds are not touched here at all.
				if ( int_state_keep != 270
					& int_state_keep != 299
					& int_state_keep != 479
					& int_state_keep != 259
					& int_state_keep != 279 )
				{
					SetUseImage_TS( "bgi" );
				}
				DisposeUnuseImage( "bgi" );
			}

			GetUseMemory( "画像ファイルメモリ解放" );

			// *** サウンド読込 ***
			// 使用フラグ設定
			SetUseSound_TS();

			// 未使用サウンドの解放
			DisposeUnuseSound();

			// SetUseSound_TS had to run before DisposeUnuseSound, because the dispose pass reads
			// the marks it rebuilds. No sound is loaded here; LoadUseSound does the loading.
			GetUseMemory( "サウンドファイルメモリ解放" );

			return int_end;
		}

		static int NovelProc()
		{
			// Always returns 0. States 238 and 239 only count int_loop_wk up.
			int int_end = 0;

			if ( int_state == 210 )
			{
				// ***** 次ページ設定 *****
				SetNextPage();
				int_state = 211;
			}
			else if ( int_state == 211 )
			{
				// ***** 描画ページ情報取得 *****
				bool flg_end = false;
				// A drawable line is searched for only when no data load is pending and
				// int_state_keep is 131, 205, 220 or 226. Otherwise the current line is used as it
				// is and flg_cmd_data_load is cleared.
				if ( !flg_cmd_data_load )
				{
					if ( int_state_keep == 131
						| int_state_keep == 205
						| int_state_keep == 220
						| int_state_keep == 226 )
					{
						// 次のページへ
						flg_end = SetDrawPage();
					}
					else
					{
						flg_end = true;
						flg_cmd_data_load = false;
					}
				}
				else
				{
					flg_end = true;
					flg_cmd_data_load = false;
				}

				// If no line of the page passes its condition, state goes back to 210, so the
				// following page is built and searched.
				if ( !flg_end )
				{
					// 描画ページの解決行へ順次進めていき、描画対象行があれば次へ
					int_state = 210;
				}
				else
				{
					SetBGI();
					SetChara();
					// BGM and SE are set only for the same four int_state_keep values. Background,
					// characters and text are set in every case.
					if ( int_state_keep == 131
						| int_state_keep == 205
						| int_state_keep == 220
						| int_state_keep == 226 )
					{
						SetBGM();
						SetSE();
					}
					SetText();
					int_state = 219;
				}
			}
			else if ( int_state == 219 )
			{
				// Order of checks: a choice on the page's first line wins over an EYE command, and
				// that wins over int_state_keep 226.
				if ( DrawPageAll[0].str_select_num != "" )
				{
					// ***** キャッチ演出設定 *****
					// 選択肢時もアタリ判定用にFIします
					int_state = 230;
				}
				else if ( DrawPagePass[0].str_command == "EYE" )
				{
					int_state = 225;
					// Fields 1 to 4 and 6 to 8 of the EYE command are read as numbers, and fields
					// 9 and 10 as text. Convert.ToInt16 throws FormatException on non-numeric text
					// and OverflowException outside -32768 to 32767.
					string str_to_ts = DrawPagePass[0].str_command_text[9];
					string str_to_cha = DrawPagePass[0].str_command_text[10];
					int int_bgi1_num = 2045;
					int int_from_year = Convert.ToInt16( DrawPagePass[0].str_command_text[1] );
					int int_from_day = Convert.ToInt16( DrawPagePass[0].str_command_text[2] );
					int int_from_hour = Convert.ToInt16( DrawPagePass[0].str_command_text[3] );
					int int_from_minute = Convert.ToInt16( DrawPagePass[0].str_command_text[4] );
					int int_to_year = Convert.ToInt16( DrawPagePass[0].str_command_text[6] );
					int int_to_day = Convert.ToInt16( DrawPagePass[0].str_command_text[7] );
					int int_to_hour = Convert.ToInt16( DrawPagePass[0].str_command_text[8] );
					// Both flags are false, so SetEyeChatchInfo stores both the from and to sets
					// and raises both flg_cmd_set_info flags.
					SetEyeChatchInfo(
						false,
						false,
						"",
						int_bgi1_num,
						int_from_year,
						int_from_day,
						int_from_hour,
						int_from_minute,
						int_to_year,
						int_to_day,
						int_to_hour,
						str_to_ts,
						str_to_cha
					);
				}
				else if ( int_state_keep == 226 )
				{
					// ***** 遷移 *****
					int_state = 229;
				}
				else
				{
					// ***** プレー *****
					int_state = 220;
				}
			}
			else if ( int_state >= 220 & int_state <= 237 )
			{
				// ***** オート処理 *****
				if ( flg_auto )
				{
					// Auto-mode blink: int_alpha_auto rises 4 per call, so it passes 255 on call
					// 64 and is clamped. It holds there until int_auto_cnt reaches 60, then falls
					// 4 per call until below 0. One cycle takes about 187 calls.
					if ( flg_auto_fi == true )
					{
						int_alpha_auto += 4;
						if ( int_alpha_auto > 255 )
						{
							int_alpha_auto = 255;

							int_auto_cnt++;
							if ( int_auto_cnt == 60 )
							{
								int_auto_cnt = 0;
								flg_auto_fi = false;
							}
						}
					}
					else
					{
						int_alpha_auto -= 4;
						if ( int_alpha_auto < 0 )
						{
							int_alpha_auto = 0;
							flg_auto_fi = true;
						}
					}
				}

				if ( int_state == 230 )
				{
					// 情報切り替え

					// 描画行を全行にする
					int_draw_line = DrawPagePass.Length - 1;
					int_set_line = int_draw_line;
					DrawPagePass = DrawPageAll; // 描画行を全行にする

					// 文字サイズを次の行に変更する
					for ( int int_count = 0; int_count < DrawPagePass.Length; int_count++ )
					{
						// Convert.ToInt16 rounds the double to the nearest integer, with halves to
						// even, so 24.5 becomes 24.
						int_text_size[int_count] = Convert.ToInt16( DrawPagePass[int_count].dbl_txt_size );
					}

					// アルファ値
					for ( int int_count = 0; int_count < int_text_alpha.Length; int_count++ )
					{
						int_text_alpha[int_count] = 255;
					}

					flg_end_eff_text = true;
					str_sel_no = "";

					int_state = 231;
				}

				// Sound effects run every call. Background, character and text effects pause while
				// int_sub_state is 10 to 18.
				EffBGM();
				EffSE();
				if ( int_sub_state < 10 | int_sub_state > 18 )
				{
					EffBGI();
					EffChara();

					// States 225 to 229 walk the step list in STR_CMD_STEP. Each step below waits
					// for int_alpha_back to reach 255 or 0.
					if ( int_state >= 225 & int_state <= 229 )
					{
						// アイキャッチからのロード時用の演出
						int_cmd_step = EffCommandEyeCatch( int_cmd_step );
						if ( STR_CMD_STEP[int_cmd_step] == "FI-all" & int_alpha_back >= 255 )
						{
							// At FI-all with int_alpha_back at 255, state moves to 226, background
							// marks are rebuilt and unmarked backgrounds are freed.
							int_state = 226;
							SetUseImage_TS( "bgi" );
							DisposeUnuseImage( "bgi" );

							if ( DrawPagePass[int_draw_line].str_next_ts_name == "" )
							{
								// With no next script name on the current line, work continues on
								// the BGwork BackgroundWorker. RunWorkerAsync throws
								// InvalidOperationException if it is still busy.
								BGwork.RunWorkerAsync();
							}
							else
							{
								// Otherwise text, background and character effects are marked
								// done, input moves on from the current line, and the step list
								// restarts at 0.
								flg_end_eff_text = true;
								flg_end_eff_bgi = true;
								flg_end_eff_cha = true;
								GetNextLineInput( int_draw_line );
								int_cmd_step = 0;
							}
						}
						else if ( STR_CMD_STEP[int_cmd_step] == "FINALIZE" & int_alpha_back >= 255 )
						{
							// FINALIZE copies the stored to-time and to-character into the
							// from-values.
							flg_cmd_set_info_from = true;
							int_cmd_keep_from_y = int_cmd_keep_to_y;
							int_cmd_keep_from_d = int_cmd_keep_to_d;
							int_cmd_keep_from_h = int_cmd_keep_to_h;
							int_cmd_keep_from_m = int_cmd_keep_to_m;
							str_cmd_keep_from_cha = str_cmd_keep_to_cha;
						}
						else if ( STR_CMD_STEP[int_cmd_step] == "END" & int_alpha_back <= 0 )
						{
							// END waits for int_alpha_back to reach 0, then moves input on,
							// restarts the steps and flags a first line.
							GetNextLineInput( int_draw_line );
							int_cmd_step = 0;
							flg_first_line = true;
						}
					}
					else
					{
						// テキスト演出
						EffText();

						// Outside the eye-catch, ChangeAlpha moves int_alpha_back by the negated
						// int_fade_sp each call, so it fades down.
						int_alpha_back = ChangeAlpha( int_alpha_back, int_fade_sp * -1 );
					}
				}

				if ( int_state == 221 ) EffPageEnd();

				if ( int_sub_state > 0 ) EffSubMenu();
			}
			else if ( int_state == 238 | int_state == 239 )
			{
				// ***** セル画解放 *****
				int_loop_wk++;
			}

			return int_end;
		}

		static void SetNextPage()
		{
			// ***** 遷移用ページ情報設定 *****
			if ( int_state_keep == 131 | int_state_keep == 220 ) // strat画面時 or Eyecatch読込時
			{
				// When DrawPagePass is null the copy below does not run, so this keeps an older
				// PrevPage from surviving a restart.
				PrevPage = null;
				GC.Collect();
			}
			if ( DrawPagePass != null )
			{
				// 元要素数取得
				int int_org_count = 0;
				// Counts entries up to the first null slot. Entries after a null are not copied,
				// even when set.
				for ( int int_count = 0; int_count < DrawPagePass.Length; int_count++ )
				{
					if ( DrawPagePass[int_count] == null )
					{
						break;
					}
					int_org_count++;
				}

				// コピー
				PrevPage = new TimeSheet[int_org_count];
				for ( int int_count = 0; int_count < int_org_count; int_count++ )
				{
					PrevPage[int_count] = DrawPagePass[int_count];
				}

				// 残す行が１行もない場合は記録対象外となる
				if ( PrevPage.Length > 0 )
				{
					// 残す行が１行もない場合は記録対象外なのでチェックして飛ばす
					int int_cnt_draw_line = 0;
					// Counts hidden lines. The page is recorded only if at least one line is
					// drawn. Example: flags true, false, true give 1 hidden of 3, so a three-entry
					// row is added with an empty middle entry.
					for ( int int_count = 0; int_count < PrevPage.Length; int_count++ )
					{
						if ( !PrevPage[int_count].flg_draw_line ) int_cnt_draw_line++;
					}

					// 残す行が１行もない場合は記録対象外となる
					if ( int_cnt_draw_line < PrevPage.Length )
					{
						// 要素を追加
						int int_tp_count = TransitPage.Length;
						// Array.Resize copies the existing rows into an array one longer on every
						// recorded page.
						Array.Resize( ref TransitPage, int_tp_count + 1 );
						TransitPage[int_tp_count] = new TransitPage[PrevPage.Length];
						for ( int int_count = 0; int_count < TransitPage[int_tp_count].Length; int_count++ )
						{
							TransitPage[int_tp_count][int_count] = new TransitPage();

							// Hidden lines keep a default TransitPage, so entry indexes still
							// match PrevPage.
							if ( !PrevPage[int_count].flg_draw_line ) continue;

							// PrevPageをコピー
							TransitPage[int_tp_count][int_count].str_txt                = PrevPage[int_count].str_txt;
							TransitPage[int_tp_count][int_count].dbl_txt_size           = PrevPage[int_count].dbl_txt_size;
							TransitPage[int_tp_count][int_count].int_txt_posx           = PrevPage[int_count].int_txt_posx;
							TransitPage[int_tp_count][int_count].int_txt_posy           = PrevPage[int_count].int_txt_posy;
							TransitPage[int_tp_count][int_count].str_txt_font           = PrevPage[int_count].str_txt_font;
							TransitPage[int_tp_count][int_count].str_ruby               = PrevPage[int_count].str_ruby;
							TransitPage[int_tp_count][int_count].int_text_st_cel        = PrevPage[int_count].int_text_st_cel;
							TransitPage[int_tp_count][int_count].flg_next_line          = PrevPage[int_count].flg_next_line;
							TransitPage[int_tp_count][int_count].flg_draw_line          = PrevPage[int_count].flg_draw_line;
							TransitPage[int_tp_count][int_count].str_command            = PrevPage[int_count].str_command;
							TransitPage[int_tp_count][int_count].str_command_text       = PrevPage[int_count].str_command_text;
						}
					}
				}
			}

			flg_pass_end_line = false;
			

			// ***** 新規ページ情報設定 *****
			DrawPageAll  = null;
			DrawPagePass = null;
			GC.Collect();

			// * 新規ページ情報設定 *
			if ( NextPage != null )
			{
				// 新規ページ設定
				DrawPageAll = NextPage;
				// The per-line text arrays are sized to the new page and zeroed, so any draw-line
				// index must stay below its length.
				flg_text_fo = new bool[DrawPageAll.Length];
				int_text_alpha = new int[DrawPageAll.Length];
				int_text_size = new int[DrawPageAll.Length];
				InitializeArrayFlg( flg_text_fo, false, -1 );
				InitializeArrayInt( int_text_alpha, 0, -1 );
				InitializeArrayInt( int_text_size, 0, -1 );
				flg_end_eff_text_fo = true;
				NextPage = null;
				GC.Collect();
			}

			// * 描画用ページ設定 *
			if ( DrawPageAll != null )
			{
				// Every DrawPagePass slot starts null; SetDrawPage fills them.
				DrawPagePass = new TimeSheet[DrawPageAll.Length];
			}

			// *****次ページ描画可能行を判定 *****
			int int_wk_counter = 0;
			if ( int_read_line < PlayTS.Length - 1 )
			{
				for ( int int_count = 1; int_count < PlayTS.Length; int_count++ )
				{
					if ( PlayTS[int_read_line + int_count].flg_next_page
						| int_read_line + int_count + 1 >= PlayTS.Length )
					{
						int_wk_counter = int_count;
						break;
					}

					// 選択肢
					if ( PlayTS[int_read_line + int_count].str_select_num == ""
						& PlayTS[int_read_line + int_count + 1].str_select_num != "" )
					{
						// Choice lines get pages of their own. A page ends on the last line before
						// the first choice line, and again on the last choice line before normal
						// lines resume.
						int_wk_counter = int_count;
						break;
					}
					else if ( PlayTS[int_read_line + int_count].str_select_num != ""
						& PlayTS[int_read_line + int_count + 1].str_select_num == "" )
					{
						int_wk_counter = int_count;
						break;
					}

				}
			}

			// 次ページ用配列用の領域生成
			NextPage = new TimeSheet[int_wk_counter];


			// ***** 現在有効なリードラインから次ページを求める *****
			int int_next_line = 0;
			// When int_read_line is already at or past the second-to-last script line,
			// int_wk_counter is 0, NextPage is empty and this loop does nothing.
			for ( int int_wk_read_line = int_read_line;
				int_wk_read_line < int_read_line + int_wk_counter;
				int_next_line++, int_wk_read_line++ )
			{
				// Page entry k takes script line int_read_line + k + 1.
				NextPage[int_next_line] = PlayTS[int_wk_read_line + 1];

				// Lines not marked for drawing have their text blanked.
				if ( !NextPage[int_next_line].flg_draw_line ) NextPage[int_next_line].str_txt = "";

				// 選択肢の場合の遷移条件優先順位
				if ( int_next_line > 0 & NextPage[int_next_line].str_select_num != "" )
				{
					// Consecutive lines with the same select number take the previous line's
					// str_pass_cond_chng. The first line's value therefore carries through the
					// whole choice group.
					if ( NextPage[int_next_line].str_select_num == NextPage[int_next_line - 1].str_select_num )
					{
						NextPage[int_next_line].str_pass_cond_chng = NextPage[int_next_line - 1].str_pass_cond_chng;
					}
				}
			}
			// int_read_line ends on the page's last line, and the next scan starts after it.
			int_read_line += int_wk_counter;
		}

		static void SetEyeChatchInfo( bool flg_set_from, bool flg_set_to, string ts, int from_y, int from_d, int from_h, int from_m, int to_y, int to_d, int to_h, int to_m, string from_cha, string to_cha )
		{
			// A true flag skips its set. flg_set_from keeps the stored from-values; flg_set_to
			// keeps the stored target script and to-values. Each set that is stored raises its
			// flg_cmd_set_info flag.
			if ( !flg_set_from )
			{
				flg_cmd_set_info_from = true;
				int_cmd_keep_from_y = from_y;
				int_cmd_keep_from_d = from_d;
				int_cmd_keep_from_h = from_h;
				int_cmd_keep_from_m = from_m;
				str_cmd_keep_from_cha = from_cha;
			}

			if ( !flg_set_to )
			{
				flg_cmd_set_info_to = true;
				str_cmd_keep_next_ts = ts;
				int_cmd_keep_to_y = to_y;
				int_cmd_keep_to_d = to_d;
				int_cmd_keep_to_h = to_h;
				int_cmd_keep_to_m = to_m;
				str_cmd_keep_to_cha = to_cha;
			}
		}



		static bool SetDrawPage()
		{
			// ***** 描画可能行設定_スクリプト「WAIT」用 *****
			flg_draw_end_line = false;

			// 次の描画行
			//  ※FIなどの演出を優先する
			bool flg_end = false;
			// Takes the first line from int_set_line onward whose pass condition holds, puts it at
			// DrawPagePass[int_draw_line] and returns true. With no such line it returns false and
			// int_set_line is unchanged.
			for ( int int_count = int_set_line; int_count < DrawPageAll.Length; int_count++ )
			{
				if ( CheckPassCond( DrawPageAll[int_count].str_pass_cond ) )
				{
					DrawPagePass[int_draw_line] = DrawPageAll[int_count];
					int_set_line = int_count;
					flg_end = true;

					// flg_draw_end_line tells whether any later passing line still has text. It is
					// true at the last index or when every later passing line is empty, and false
					// as soon as one has text. Example: later passing texts '' and 'B' give false,
					// only '' gives true, and no later passing line leaves it false.
					if ( int_count == DrawPagePass.Length - 1 )
					{
						flg_draw_end_line = true;
					}
					else
					{
						flg_draw_end_line = false;
						for ( int int_count2 = int_count + 1; int_count2 < DrawPagePass.Length; int_count2++ )
						{
							if ( CheckPassCond( DrawPageAll[int_count2].str_pass_cond ) )
							{
								if ( DrawPageAll[int_count2].str_txt != "" )
								{
									flg_draw_end_line = false;
									break;
								}
								else
								{
									flg_draw_end_line = true;
								}
							}
						}
					}

					break;
				}
			}

			return flg_end;
		}

		static void SetText()
		{
			// Resets the text state of the line at int_draw_line before its text effect runs.
			int_draw_next_mark = 0;
			flg_next_mark = DrawPagePass[int_draw_line].flg_next_mark;

			// テキストスピード設定
			if ( int_state_keep == 270
				| int_state_keep == 299
				| int_state_keep == 479
				| int_state_keep == 259
				| int_state_keep == 279 )
			{
				flg_end_eff_text = true;
			}
			else
			{
				flg_end_eff_text = false;
			}
			flg_end_eff_text_stop = false;

			flg_can_input = true;

			// 前のフォントサイズをコピー
			int_text_size[int_draw_line] = Convert.ToInt16( DrawPagePass[int_draw_line].dbl_txt_size );

			// カウンタ初期化
			int_cycle_text_cnt = 0;
			int_cycle_auto_cnt = 0;
			int_cycle_text_keep = -1;
			int_cycle_text_eff_fi_cnt = 0;
			int_cycle_text_eff_fo_cnt = 0;
			int_cycle_text_eff_stop_cnt = 0;

			// テキストウインドウ表示フラグ
			flg_draw_text_win = DrawPagePass[int_draw_line].flg_txtwin;

			// テキスト初期化
			DrawInfo.alpha_text = 1;


			// テキスト描画エフェクトフラグ
			if ( DrawPagePass[int_draw_line].str_txt_eff == "FO"
				| DrawPagePass[int_draw_line].str_txt_eff == "FA"
				| DrawPagePass[int_draw_line].str_txt_eff == "CO"
				| DrawPagePass[int_draw_line].str_txt_eff == "CA" )
			{
				// FO, FA, CO and CA mark the line in flg_text_fo. The mark is not cleared here,
				// only when SetNextPage reallocates the array.
				flg_text_fo[int_draw_line] = true;
			}


			// *** 遷移用のタイムシート情報 ***
			// 遷移対象の場合は遷移条件を取得
			string str_pcond = DrawPagePass[int_draw_line].str_pass_cond;
			string[] str_pcond_wk = new string[0];
			// A condition is split on '=' if present, else on '<', else on '>'. For example flag=3
			// gives str_pass_var flag and int_pass_val 3. With no condition both are reset.
			if ( str_pcond != "" & str_pcond != null )
			{
				if ( str_pcond.IndexOf( "=" ) >= 0 )
					str_pcond_wk = str_pcond.Split( '=' );
				else if ( str_pcond.IndexOf( "<" ) >= 0 )
					str_pcond_wk = str_pcond.Split( '<' );
				else if ( str_pcond.IndexOf( ">" ) >= 0 )
					str_pcond_wk = str_pcond.Split( '>' );

				DrawInfo.str_pass_var = str_pcond_wk[0];
				DrawInfo.int_pass_val = Convert.ToInt16( str_pcond_wk[1] );
			}
			else
			{
				DrawInfo.str_pass_var = "";
				DrawInfo.int_pass_val = 0;
			}
		}

		static void SetBGI()
		{
			// Chooses the background for the current line in one of three ways: a named picture,
			// the same picture with a same-background effect, or a full copy of the previous
			// state.
			string bgi_pic = "";        // 背景画像者列名
			string str_bgi_col = "";    // 背景の色
			string bgi_chng_eff = "";   // 背景切り替え時の演出
			string str_same_eff = "";   // 同一背景時の演出
			bool flg_find = false;      // 該当対象を発見

			// *** 演出
			if ( int_state_keep == 270
				| int_state_keep == 299
				| int_state_keep == 479
				| int_state_keep == 259
				| int_state_keep == 279 )
			{
				// For those five int_state_keep values the effect is marked done and DrawInfo is
				// left unchanged.
				flg_end_eff_bgi = true;
			}
			else
			{
				flg_end_eff_bgi = false;

				// 描画情報を退避
				if ( int_state_keep == 131 | int_state_keep == 220 | int_state_keep == 226 )
				{
					// Only these entries copy the current background into PrevInfo first. For any
					// other value PrevInfo keeps what an earlier call stored, and the branches
					// below inherit from that.
					PrevInfo.tex_bgi_num = DrawInfo.tex_bgi_num;
					PrevInfo.alpha_bgi = DrawInfo.alpha_bgi;
					PrevInfo.flg_white = DrawInfo.flg_white;
					PrevInfo.white_a = DrawInfo.white_a;
					PrevInfo.col_r = DrawInfo.col_r;
					PrevInfo.col_g = DrawInfo.col_g;
					PrevInfo.col_b = DrawInfo.col_b;
				}

				// 背景画像
				bgi_pic = DrawPagePass[int_draw_line].str_bgi_pic;

				// ホワイトフィルタ
				str_bgi_col = DrawPagePass[int_draw_line].str_bgi_col;

				// 演出設定
				bgi_chng_eff = DrawPagePass[int_draw_line].str_bgi_chng_eff;
				str_same_eff = DrawPagePass[int_draw_line].str_bgi_same_eff;

				// アイキャッチは背景なしでも問題なし
				//  演出も利用しない
				if ( DrawPagePass[int_draw_line].str_command == "EYE" ) bgi_pic = "";


				// *** BGIの演出設定 ***
				if ( bgi_pic != null & bgi_pic != "" )
				{
					// 背景画像設定
					if ( bgi_pic == "white" )
					{
						// The names white and black map to the fixed numbers 901 and 902, not to
						// list entries.
						DrawInfo.tex_bgi_num = 901;
					}
					else if ( bgi_pic == "black" )
					{
						DrawInfo.tex_bgi_num = 902;
					}
					else
					{
						// The search does not stop at a match, so with duplicate names the last
						// matching index wins. A match whose texture is null, or no match at all,
						// shows int_dummy_bgi_no.
						for ( int int_count2 = 0; int_count2 < str_use_tex_bgi.Length; int_count2++ )
						{
							if ( bgi_pic == str_use_tex_bgi[int_count2] )
							{
								flg_find = true;
								if ( DX.tex_bgi[int_count2] != null )
									DrawInfo.tex_bgi_num = int_count2;
								else
									DrawInfo.tex_bgi_num = int_dummy_bgi_no;
							}
						}

						// 読み込めなかった場合はダミー画像を表示
						if ( !flg_find )
						{
							DrawInfo.tex_bgi_num = int_dummy_bgi_no;
						}
					}
					// A new picture starts fully opaque and takes the filter colour, but not
					// white_a, from PrevInfo. The shake offset and counter reset.
					DrawInfo.alpha_bgi = 1;

					// ホワイトフィルタ
					DrawInfo.flg_white = PrevInfo.flg_white;
					DrawInfo.col_r = PrevInfo.col_r;
					DrawInfo.col_g = PrevInfo.col_g;
					DrawInfo.col_b = PrevInfo.col_b;

					// 表示位置
					DrawInfo.posx_shk = 0;
					DrawInfo.shk_cnt = 0;
				}


				// BGIに変更なしで前の情報を継承する場合
				else if ( str_same_eff != null & str_same_eff != "" )
				{
					// The texture number is left unchanged, filter and opacity come from PrevInfo,
					// and the effect still runs.
					flg_end_eff_bgi = false;

					// ホワイトフィルタ
					DrawInfo.flg_white = PrevInfo.flg_white;
					DrawInfo.col_r = PrevInfo.col_r;
					DrawInfo.col_g = PrevInfo.col_g;
					DrawInfo.col_b = PrevInfo.col_b;

					// 表示位置
					DrawInfo.posx_shk = 0;
					DrawInfo.shk_cnt = 0;

					// 不透明度
					DrawInfo.alpha_bgi = PrevInfo.alpha_bgi;
				}


				// * 背景継承
				else
				{
					// With no new picture and no same-background effect, every field, white_a
					// included, is copied from PrevInfo and the effect is marked done.
					flg_end_eff_bgi = true;

					// 背景切り替え
					// テクスチャ番号
					DrawInfo.tex_bgi_num = PrevInfo.tex_bgi_num;

					// 背景不透過度
					DrawInfo.alpha_bgi = PrevInfo.alpha_bgi;

					// ホワイトフィルタ
					DrawInfo.flg_white = PrevInfo.flg_white;
					DrawInfo.white_a = PrevInfo.white_a;
					DrawInfo.col_r = PrevInfo.col_r;
					DrawInfo.col_g = PrevInfo.col_g;
					DrawInfo.col_b = PrevInfo.col_b;
				}
			}
		}
	}
}
