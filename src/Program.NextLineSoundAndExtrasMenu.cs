/*
 * Advances the game's state machine, whose current step is int_state, with all shared state held
 * in static fields of Program. GetNextLineEff and GetNextLineInput answer an advance request.
 * While effects still run, a request only snaps them to their end through EndEffect. A later
 * request records progress and seen items, then picks the next episode, the script's end, the next
 * page or the next line and sets int_state for it. EndDrawPage decides whether a page can be
 * cleared at once or must first fade lines out in state 221. The sound helpers, SetChangeVariable,
 * the cursor handler and the extras menu states 400 to 479 work on the same fields.
 */
using System;
using System.Drawing;          // Rectangle など
using System.Windows.Forms;    // Form など
using System.IO;               // File など
using System.Xml;              // XML ファイルアクセス
using System.Runtime.InteropServices; // API呼び出し
using System.Text.RegularExpressions; // 正規表現
using System.Reflection;       // 起動パス取得

using Microsoft.DirectX;       // DirectXメイン
using Microsoft.DirectX.Direct3D; // Direct3d9
using Microsoft.DirectX.AudioVideoPlayback;      // 動画
using Microsoft.DirectX.DirectSound;            // サウンド

namespace renvinix
{
	//↓メインクラス
	public partial class Program
	{
		/*********************************/
		//↓ 次に進むために状態毎にベースを分ける
		//    ⇒ 問答無用の状態遷移はスレッド的にややこしくなることが判明！ ☆ 状態遷移処理を一元化しなければならない
		/*********************************/
		private static void GetNextLineEff(int var_line)
		{
			// Handles an advance request while a line's effects play. If EndEffect had to finish
			// an effect, that is all this call does; the progress, seen-item and transition work
			// below runs on a later request, once every effect is already at its end. var_line
			// picks the line whose variable change is applied.
			flg_draw_text = true;
			flg_first_line = false;

			if( DrawPagePass[int_draw_line].flg_txtwin )
			{
				flg_draw_text_win = true;
			}

			// 強制エフェクト 新規追加用
			if( int_state == 221 && !flg_end_eff_text_fo )
			{
				// A request arriving in state 221 marks the text fade-out as done and returns the
				// state to 220 before the checks below.
				flg_end_eff_text_fo = true;
				int_state = 220;
			}

			// EndEffect returns true when it had to finish an effect and false when all were
			// already done; only the false case goes on.
			if( !( EndEffect() ) )
			{
				// Position of the current line in the whole script: the page and next-page lengths
				// come off int_read_line and the set line is added back. Example: int_read_line
				// 50, DrawPageAll 10 lines, int_set_line 2, NextPage 5 lines gives 50 - 10 + 2 + 1
				// - 5 = 38.
				int sys_wk = int_read_line - DrawPageAll.Length + int_set_line + 1;
				if( NextPage != null ) sys_wk -= NextPage.Length;
				UpdGlobalData_Line( str_load_ep, sys_wk );

				// Marks the current background image as a seen event picture. Each group h of
				// str_sp_use_bgi is scanned, and the first entry whose first column contains the
				// image name is flagged. The flag stops both loops, so at most one entry is
				// marked. A negative or too large image number skips the search.
				int cha_no = DrawInfo.tex_bgi_num;
				if( cha_no >= 0 & cha_no < str_use_tex_bgi.Length )
				{
					bool flg_break_loop;
					for( int h=0; h<str_sp_use_bgi.Length; h++ )
					{
						flg_break_loop = false;
						for( int i=0; i<str_sp_use_bgi[h].Length; i++ )
						{
							if( str_sp_use_bgi[h][i][0].IndexOf( str_use_tex_bgi[cha_no] ) >=0 )
							{
								flg_transit_eve_add[h][i] = true;
								flg_break_loop = true;
								break;
							}
						}
						if( flg_break_loop )
						{
							break;
						}
					}
				}

				// Out-of-range numbers, such as a negative one, mark no track.
				int bgm_no = DrawInfo.snd_bgm_num;
				if( bgm_no >= 0 & bgm_no < flg_transit_bgm_add.Length )
				{
					flg_transit_bgm_add[bgm_no] = true;
				}

				// A line with a command marks the first tips entry whose first column contains
				// that command; an empty command marks nothing.
				string str_send = DrawPagePass[int_draw_line].str_command;
				if( str_send != "" )
				{
					for( int i=0; i<str_sp_transit_tips.Length; i++ )
					{
						if( str_sp_transit_tips[i][0].IndexOf( str_send ) >=0 )
						{
							flg_transit_tips_add[i] = true;
							break;
						}
					}
				}

				// エラーの元 最後の入力回避前に改ページに入る入力を行った際にはベースのページが区切れていない
				// 入力回避中に章替えはしないものとしてケアしない
				if( DrawPagePass[int_draw_line].str_next_ts_name != "" & DrawPagePass[int_draw_line].str_next_ts_name != null )
				{
					// Episode change. When EndDrawPage returns false, the page still has lines to
					// fade out and state 221 is set, so nothing below runs until a later request
					// finds the page clear.
					if( EndDrawPage( var_line ) )
					{
						// サウンド ストップ
						for( int sys_for=0; sys_for<DX.bgm.Length; sys_for++ )
						{
							// Every BGM and SE channel is stopped and rewound before the next
							// episode is fetched.
							StopSound( 0, sys_for );
						}
						// サウンド ストップ
						for( int sys_for=0; sys_for<DX.se.Length; sys_for++ )
						{
							StopSound( 1, sys_for );
						}

						flg_skip_delay = false;
						if( DrawPagePass[int_draw_line].str_command != "EYE" ) flg_cmd_set_info_from = false; // 通常移動時 参照情報上書きはなし

						// 新しく入力すべきエピソード番号を最後に入力したepとして入れておく
						str_keep_ep = DrawPagePass[int_draw_line].str_ts_name;
						// デバッグモード時ではない場合には、ロード時の表と同じように切り替える
						if( !(flg_debug) )
						{
							// Outside debug mode, the current episode name is looked up in
							// str_ts_name_new and the name at the same index in str_ts_name_old is
							// kept instead.
							int sys_keep_wk = GetFileElementNum( str_ts_name_new, DrawPagePass[int_draw_line].str_ts_name );
							str_keep_ep = str_ts_name_old[sys_keep_wk];
						}

						str_load_ep = DrawPagePass[int_draw_line].str_next_ts_name;// 次に遷移するepを格納しておく

						// eyeで読み飛ばしている場合は上書き参照情報を移行する
						str_cmd_keep_next_ts = str_load_ep;
						// Both names need at least four characters, or Substring throws; only
						// these four-character prefixes decide whether the transit page is
						// dropped.
						if( str_keep_ep.Substring( 0,4 ) != str_load_ep.Substring( 0,4 ) )
						{
							// 直前と次のext部分を比較する
							// ext部分が異なる場合は、トランジットを未設定とする
							TransitPage = null;
							str_keep_ep = "dummy";

							flg_eye_next_part = false; //このケースは章が変わったので、見切りをつける
							flg_split_ts = false;// このケースは章が変わったので、リセット
						}
						else flg_eye_next_part = true; // 次のパートに行くので、見切りをつける初期設定に戻す

						// 使用済みで必要ないページ＆ブロック情報は解放しておく
						PrevPage = null;       // 遷移対象の直前
						DrawPageAll = null;    // 描画対象のページ全てが格納されている @ページ全体
						DrawPagePass = null;   // 描画対象を切り分けたページ @ページ部分
						NextPage = null;       // 遷移対象の直後
						// The page buffers are dropped and a full collection is forced before the
						// next episode's resources are fetched in state 200.
						System.GC.Collect();       // CLR解放
						GetUseMemory( "ページ情報一括解放" );
						bool flg_load = false;
						// Global data is only checked and backed up when flg_split_ts is false;
						// otherwise flg_load stays false and the state goes straight to 200.
						if( !flg_split_ts )
						{
							flg_load = CheckUpdGlobalData();// グローバル情報に係る状態更新
							CreateGlobalData();// 状態に関係なくグローバルデータのバックアップを作る
						}
						int_state_keep = 220;

						if( flg_load )
						{
							int_state = 238; // テレテレ画像表示
							int_loop_wk = 0;
						}
						else
						{
							flg_skip_delay = false;
							int_state = 200; // 必要なリソースを入手しに行く
						}
					}
				}
				// 最終行描画 ⇒ 次のepが指定されておらず、全描画中ページが再生時間外のものに区切られた
				else if( int_read_line + 1 - NextPage.Length - DrawPageAll.Length + int_set_line + 1 >= PlayTS.Length )
				{
					// End of script: no next episode is named and the line after the current one
					// is at or past PlayTS.Length. Example: with the position 38 from above and
					// PlayTS holding 39 lines, 38 + 1 >= 39 takes this branch.
					if( EndDrawPage( var_line ) )
					{
						// サウンド ストップ
						for( int sys_for=0; sys_for<DX.bgm.Length; sys_for++ )
						{
							StopSound( 0, sys_for );
						}
						// サウンド ストップ
						for( int sys_for=0; sys_for<DX.se.Length; sys_for++ )
						{
							StopSound( 1, sys_for );
						}

						// Here global data is checked before the buffers are dropped. A true
						// result leads to state 239 and a false one to 100, and the backup is made
						// last, after the new state is set.
						bool flg_load = CheckUpdGlobalData();// グローバル情報に係る状態更新

						// 使用済みで必要ないページ＆ブロック情報は解放しておく
						PrevPage = null;       // 遷移対象の直前
						DrawPageAll = null;    // 描画対象のページ全てが格納されている @ページ全体
						DrawPagePass = null;   // 描画対象を切り分けたページ @ページ部分
						NextPage = null;       // 遷移対象の直後
						TransitPage = null;       // 遷移対象の直後
						System.GC.Collect();       // CLR解放

						GetUseMemory( "ページ情報一括解放" );

						flg_skip_delay = false;
						int_state_keep = 220;

						if( flg_load )
						{
							int_state = 239; // テレテレ画像表示
							int_loop_wk = 0;
						}
						else int_state = 100;

						CreateGlobalData();// 状態に関係なくグローバルデータのバックアップを作る
					}
				}
				// 最終行に達していない ⇒ 次のページに描画予定!
				else if( int_set_line + 1 >= DrawPagePass.Length )	// set と draw の差は次の描画エフェクトのためのマーク
				{
					// Next page: int_set_line is the last index of DrawPagePass, for example 3 of
					// 4 lines. Once the page is cleared, the line counters restart at 0 and state
					// 210 brings in the following page.
					if( EndDrawPage( var_line ) )
					{
						int_draw_line = 0;
						int_set_line = 0;
						int_draw_next_mark = 0;
						int_state_keep = 220;
						int_state = 210;// ちょっと復活
					}
				}
				// 通常の遷移
				else
				{
					// 変数情報の設定
					SetChangeVariable( DrawPagePass[var_line].str_pass_cond_chng );

					// 描画フラグ リセット
					flg_end_eff_bgi = false;
					// With the done flags cleared, EndEffect treats the new line's effects as
					// running again, so the next request finishes them before advancing.
					flg_end_eff_cha = false;
					flg_end_eff_text = false;
					flg_end_eff_se = false;

					// 表示文字数消去
					int_draw_char = 0;

					// 次の行に送る
					int_draw_line ++;
					// Both line indexes move together, and state 211 starts the next line.
					int_set_line ++;

					int_draw_next_mark = 0;

					int_state_keep = 220;
					int_state = 211;
				}
			}
		}

		//入力を一度停めるかそうでないか それ以外はエフェクトを終了して行を終了する

		private static void GetNextLineInput( int var_line )
		{
			// Same flow as GetNextLineEff, with four differences. A finished text effect on an end
			// line sets flg_pass_end_line. The end-of-script branch also clears
			// flg_cmd_set_info_from unless the command is EYE. The next-page branch keeps an
			// int_state_keep of 226. The next-line branch also zeroes the ruby count and the
			// end-of-text counter.
			flg_draw_text = true;
			flg_first_line = false;

			// 最終行に達していない ⇒ 次のページに描画予定!
			if( flg_end_eff_text )
			{
				// flg_pass_end_line is set only when the text effect had already finished before
				// this request and the line is flagged as an end line.
				if( flg_draw_end_line ) flg_pass_end_line = true;
			}

			if( DrawPagePass[int_draw_line].flg_txtwin )
			{
				flg_draw_text_win = true;
			}

			// 強制エフェクト 新規追加用
			if( int_state == 221 && !flg_end_eff_text_fo )
			{
				flg_end_eff_text_fo = true;
				int_state = 220;
			}

			if( !( EndEffect() ) )
			{
				int sys_wk = int_read_line - DrawPageAll.Length + int_set_line + 1;
				if( NextPage != null ) sys_wk -= NextPage.Length;
				UpdGlobalData_Line( str_load_ep, sys_wk );

				int cha_no = DrawInfo.tex_bgi_num;
				if( cha_no >= 0 & cha_no < str_use_tex_bgi.Length )
				{
					bool flg_break_loop;
					for( int h=0; h<str_sp_use_bgi.Length; h++ )
					{
						flg_break_loop = false;
						for( int i=0; i<str_sp_use_bgi[h].Length; i++ )
						{
							if( str_sp_use_bgi[h][i][0].IndexOf( str_use_tex_bgi[cha_no] ) >=0 )
							{
								flg_transit_eve_add[h][i] = true;
								flg_break_loop = true;
								break;
							}
						}
						if( flg_break_loop )
						{
							break;
						}
					}
				}

				int bgm_no = DrawInfo.snd_bgm_num;
				if( bgm_no >= 0 & bgm_no < flg_transit_bgm_add.Length )
				{
					flg_transit_bgm_add[bgm_no] = true;
				}

				string str_send = DrawPagePass[int_draw_line].str_command;
				if( str_send != "" )
				{
					for( int i=0; i<str_sp_transit_tips.Length; i++ )
					{
						if( str_sp_transit_tips[i][0].IndexOf( str_send ) >=0 )
						{
							flg_transit_tips_add[i] = true;
							break;
						}
					}
				}

				// エラーの元 最後の入力回避前に改ページに入る入力を行った際にはベースのページが区切れていない
				// 入力回避中に章替えはしないものとしてケアしない
				if( DrawPagePass[int_draw_line].str_next_ts_name != "" & DrawPagePass[int_draw_line].str_next_ts_name != null )
				{
					if( EndDrawPage( var_line ) )
					{
						// サウンド ストップ
						for( int sys_for=0; sys_for<DX.bgm.Length; sys_for++ )
						{
							StopSound( 0, sys_for );
						}
						// サウンド ストップ
						for( int sys_for=0; sys_for<DX.se.Length; sys_for++ )
						{
							StopSound( 1, sys_for );
						}
						flg_skip_delay = false;
						if( DrawPagePass[int_draw_line].str_command != "EYE" ) flg_cmd_set_info_from = false; // 通常移動時 参照情報上書きはなし

						// 新しく入力すべきエピソード番号を最後に入力したepとして入れておく
						str_keep_ep = DrawPagePass[int_draw_line].str_ts_name;
						// デバッグモード時ではない場合には、ロード時の表と同じように切り替える
						if( !(flg_debug) )
						{
							int sys_keep_wk = GetFileElementNum( str_ts_name_new, DrawPagePass[int_draw_line].str_ts_name );
							str_keep_ep = str_ts_name_old[sys_keep_wk];
						}

						str_load_ep = DrawPagePass[int_draw_line].str_next_ts_name;// 次に遷移するepを格納しておく

						// eyeで読み飛ばしている場合は上書き参照情報を移行する
						str_cmd_keep_next_ts = str_load_ep;

						// Both episode names need at least four characters for this prefix test.
						if( str_keep_ep.Substring( 0,4 ) != str_load_ep.Substring( 0,4 ) )
						{
							// 直前と次のext部分を比較する
							// ext部分が異なる場合は、トランジットを未設定とする
							TransitPage = null;
							str_keep_ep = "dummy";

							flg_eye_next_part = false; //このケースは章が変わったので、見切りをつける
							flg_split_ts = false; // このケースは章が変わったので、リセット
						}
						else flg_eye_next_part = true; // 次のパートに行くので、見切りをつける初期設定に戻す

						// 使用済みで必要ないページ＆ブロック情報は解放しておく
						PrevPage = null;       // 遷移対象の直前
						DrawPageAll = null;    // 描画対象のページ全てが格納されている @ページ全体
						DrawPagePass = null;   // 描画対象を切り分けたページ @ページ部分
						NextPage = null;       // 遷移対象の直後
						System.GC.Collect();       // CLR解放
						GetUseMemory( "ページ情報一括解放" );

						bool flg_load = false;
						if( !flg_split_ts )
						{
							flg_load = CheckUpdGlobalData();// グローバル情報に係る状態更新
							CreateGlobalData();// 状態に関係なくグローバルデータのバックアップを作る
						}

						int_state_keep = 220;

						if( flg_load )
						{
							int_state = 238; // テレテレ画像表示
							int_loop_wk = 0;
						}
						else 
						{
							flg_skip_delay = false;
							int_state = 200; // 必要なリソースを入手しに行く
						}
					}
				}
				// 最終行描画 ⇒ 次のepが指定されておらず、全描画中ページが再生時間外のものに区切られた
				else if( int_read_line + 1 - NextPage.Length - DrawPageAll.Length + int_set_line + 1 >= PlayTS.Length )
				{
					// End of script, tested as in GetNextLineEff; here the EYE check reads
					// DrawPagePass before it is dropped.
					if( EndDrawPage( var_line ) )
					{
						// サウンド ストップ
						for( int sys_for=0; sys_for<DX.bgm.Length; sys_for++ )
						{
							StopSound( 0, sys_for );
						}
						// サウンド ストップ
						for( int sys_for=0; sys_for<DX.se.Length; sys_for++ )
						{
							StopSound( 1, sys_for );
						}

						bool flg_load = CheckUpdGlobalData();// グローバル情報に係る状態更新
						if( DrawPagePass[int_draw_line].str_command != "EYE" ) flg_cmd_set_info_from = false; // 通常移動時 参照情報上書きはなし

						// 使用済みで必要ないページ＆ブロック情報は解放しておく
						PrevPage = null;       // 遷移対象の直前
						DrawPageAll = null;    // 描画対象のページ全てが格納されている @ページ全体
						DrawPagePass = null;   // 描画対象を切り分けたページ @ページ部分
						NextPage = null;       // 遷移対象の直後
						TransitPage = null;       // 遷移対象の直後
						System.GC.Collect();       // CLR解放

						GetUseMemory( "ページ情報一括解放" );

						flg_skip_delay = false;
						int_state_keep = 220;

						if( flg_load )
						{
							int_state = 239; // テレテレ画像表示
							int_loop_wk = 0;
						}
						else int_state = 100;

						CreateGlobalData();// 状態に関係なくグローバルデータのバックアップを作る
					}
				}
				// 最終行に達していない ⇒ 次のページに描画予定!
				else if( int_set_line + 1 >= DrawPagePass.Length )	// set と draw の差は次の描画エフェクトのためのマーク
				{
					if( EndDrawPage( var_line ) )
					{
						int_draw_line = 0;
						int_set_line = 0;
						int_draw_next_mark = 0;
						// A keep state of 226 survives the page change; any other value becomes
						// 220.
						if( int_state_keep != 226 ) int_state_keep = 220;
						int_state = 210;// ちょっと復活
					}
				}
				// 通常の遷移
				else
				{
					// 変数情報の設定
					SetChangeVariable( DrawPagePass[var_line].str_pass_cond_chng );

					// 描画フラグ リセット
					flg_end_eff_bgi = false;
					flg_end_eff_cha = false;
					flg_end_eff_text = false;
					flg_end_eff_se = false;

					// 表示文字数消去
					int_draw_char = 0;
					// The ruby count and the end-of-text counter are also reset, so the new line
					// starts with no characters shown.
					int_draw_char_ruby = 0;
					int_cnt_loop_end_txt = 0;	// 表示完了時のカウンタ用変数初期化

					// 次の行に送る
					int_draw_line ++;
					int_set_line ++;

					int_draw_next_mark = 0;

					int_state_keep = 220;
					int_state = 211;
				}
			}
		}

		private static void ShowAddMessage()
		{
			// 必要なし
		}

		// 文字エフェクト停止＆画像エフェクト最終系へ
		private static bool EndEffect()
		{
			// Returns true when at least one of the background, character or text effects had not
			// finished, after forcing all of them to their end: the whole text and ruby are shown
			// at full alpha and the text effect is stopped. Returns false when all three were
			// already done, and then changes nothing.
			bool flg_ret = false;

			if( !flg_end_eff_bgi || !flg_end_eff_cha || !flg_end_eff_text )
			{
				if( flg_end_eff_text ) flg_ret = false; // 一回しか通らないように;

				int_draw_char = DrawPagePass[int_draw_line].str_txt.Length;
				int_draw_char_ruby = DrawPagePass[int_draw_line].str_ruby.Length;

				DrawInfo.alpha_text = 255;
				// Stores full alpha for the current line in the per-line table that EndDrawPage
				// sizes to DrawPageAll.
				int_text_alpha[int_draw_line] = DrawInfo.alpha_text;
				int_cycle_text_eff_stop = 0;
				flg_end_eff_text_stop = true;
				flg_end_eff_text = true;

				string bgi_type = DrawPagePass[int_draw_line].str_bgi_same_eff;
				// A fade-in code (QI or FI anywhere in the string) jumps the background to its
				// faded-in form, built from QI plus the code's third character, so FI2 gives QI2;
				// the code needs at least three characters. A fade-out code jumps to QOA.
				if( bgi_type.IndexOf( "QI" ) >= 0 || bgi_type.IndexOf( "FI" ) >= 0 )
				{
					EffBGI_MultiplicationOn("QI"+bgi_type.Substring(2,1));
				}
				else if( bgi_type.IndexOf( "QO" ) >= 0 || bgi_type.IndexOf( "FO" ) >= 0 )
				{
					EffBGI_MultiplicationOff("QOA");
				}

				flg_end_eff_bgi = true;
				flg_end_eff_cha = true;
				flg_ret = true;
			}

			return flg_ret;
		}

		// 文字消去状態
		private static bool EndDrawPage( int var_line )
		{
			// Decides whether the page can be cleared now. It returns false and sets state 221
			// when any line of DrawPagePass has a per-line fade-out code (FO, FA, CO or CA), so
			// the caller waits; null lines are skipped. With int_state_keep at 221, the scan is
			// skipped and the page is cleared.
			bool flg_ret = false;	// false 文字消去未設定

			flg_end_eff_text_fo = true;
			if( int_state_keep != 221 )	// 221は特殊
			{
				// 消すと決めていない行が見つかるまで行がなくなるまで
				for( int i=0; i<DrawPagePass.Length; i++ )
				{
					if( DrawPagePass[i] == null )
					{
					}
					else if( DrawPagePass[i].str_txt_eff == "FO" || DrawPagePass[i].str_txt_eff == "FA" || DrawPagePass[i].str_txt_eff == "CO" || DrawPagePass[i].str_txt_eff == "CA" )
					{
						flg_end_eff_text_fo = false;
					}
				}
			}

			if( flg_end_eff_text_fo )
			{
				// 変数情報の設定
				SetChangeVariable( DrawPagePass[var_line].str_pass_cond_chng );
	
				// 描画フラグ リセット
				flg_end_eff_bgi = false;
				flg_end_eff_cha = false;
				flg_end_eff_text = false;
				flg_end_eff_se = false;
	
				// The per-line flag, alpha and size tables are made new with one slot per line of
				// DrawPageAll, so no value from the old page is kept.
				flg_text_fo = new bool[DrawPageAll.Length];
				int_text_alpha = new int[DrawPageAll.Length];
				int_text_size = new int[DrawPageAll.Length];
				InitializeArrayFlg( flg_text_fo, false, -1 );
InitializeArrayInt( int_text_alpha, 0, -1 );
InitializeArrayInt( int_text_size, 0, -1 );
				// 表示文字数消去
				int_draw_char = 0;
				int_draw_char_ruby = 0;

				int_cnt_loop_end_txt = 0;	// 表示完了時のカウンタ用変数初期化
				
				flg_ret = true;
			}
			else int_state = 221;	// 個別文字エフェクト有り

			return flg_ret;
		}

		// サウンド 再生
		private static void PlaySound( int type, int no )
		{
			// A negative number returns at once. Type 0 plays a BGM channel as it stands. Type 1
			// rewinds an SE channel and sets its volume from ChangeVolumeSE(0). Type 2 rewinds an
			// SE channel but takes its volume from ChangeVolumeBGM(0).
			if( no < 0 ) return;
			if( type == 0 )
			{
				DX.bgm[no].Play();
			}
			else if( type == 1 )
			{
				// 現在の音量を再設定する
				DX.se[no].Volume = ChangeVolumeSE( 0 );
				DX.se[no].CurrentPosition = 0; // 位置を最初に戻す
				DX.se[no].Play();
			}
			else if( type == 2 )
			{
				// 現在の音量を再設定する
				DX.se[no].Volume = ChangeVolumeBGM( 0 );
				DX.se[no].CurrentPosition = 0; // 位置を最初に戻す
				DX.se[no].Play();
			}
		}
		private static void StopSound( int type, int no )
		{
			// Type 0 stops a BGM channel and type 1 an SE channel; a null or disposed channel is
			// skipped. Both are rewound and have their play flag cleared, and BGM also gets its
			// volume from ChangeVolumeBGM(-10000).
			if( type == 0 )
			{
				if( DX.bgm[no] != null )
				{
					if( !(DX.bgm[no].Disposed) )
					{
						DX.bgm[no].Stop();
						DX.bgm[no].CurrentPosition = 0; // 位置を最初に戻す
						DX.bgm[no].Volume = ChangeVolumeBGM( -10000 ); // 音量を最後に下げて止める DirectStop だとハングする
						DX.bgm_play[no] = false;
					}
				}
			}
			else if( type == 1 )
			{
				if( DX.se[no] != null )
				{
					if( !(DX.se[no].Disposed) )
					{
						DX.se[no].Stop();
						DX.se[no].CurrentPosition = 0; // 位置を最初に戻す
						DX.se_play[no] = false;
					}
				}
			}
		}
		private static void PauseSound( int type, int no )
		{
			// For BGM both branches call Pause, whatever the state. For SE the call toggles: it
			// pauses a running sound and calls Play on any other.
			if( type == 0 )
			{
				if( DX.bgm[no] != null )
				{
					if( !(DX.bgm[no].Disposed) )
					{
						// 再生中
						if( DX.bgm[no].State == StateFlags.Running ) DX.bgm[no].Pause();
						// 停止中
						else DX.bgm[no].Pause();
					}
				}
			}
			else if( type == 1 )
			{
				if( DX.se[no] != null )
				{
					if( !(DX.se[no].Disposed) )
					{
						// 再生中
						if( DX.se[no].State == StateFlags.Running ) DX.se[no].Pause();
						// 停止中
						else DX.se[no].Play();
					}
				}
			}
		}

		private static void GetPointerPosition()
		{
			// Works only while the main form is active and the cursor lies inside its client area,
			// edges included, so an x equal to ClientSize.Width still counts. Windowed mode stores
			// client coordinates; full screen stores screen coordinates.
			if( Form.ActiveForm == MainForm )
			{
				if( Convert.ToInt32( MainForm.PointToClient( Cursor.Position ).X ) >= 0 & Convert.ToInt32( MainForm.PointToClient( Cursor.Position ).X ) <= MainForm.ClientSize.Width & Convert.ToInt32( MainForm.PointToClient( Cursor.Position ).Y ) >= 0 & Convert.ToInt32( MainForm.PointToClient( Cursor.Position ).Y ) <= MainForm.ClientSize.Height )
				{
					// サブスレッド FullModeで取得
					if( !(flg_full_screen) )
					{
						int_mouse_posx = Convert.ToInt32( MainForm.PointToClient( Cursor.Position ).X );
						int_mouse_posy = Convert.ToInt32( MainForm.PointToClient( Cursor.Position ).Y );
					}
					else
					{
						int_mouse_posx = Cursor.Position.X;
						int_mouse_posy = Cursor.Position.Y;
					}

					// マウスカーソルの自動操作では
					if( flg_auto_set_cursor )
					{
						// The automatic move compares the real position with
						// int_mouse_auto_posx_now and int_mouse_auto_posy_now, the last point it
						// moved to, on both axes.
						if( !flg_draw_cursor )
						{
							Cursor.Show();
							int_draw_cursor_cnt = 0;
							flg_draw_cursor = true;
						}
						// ユーザによる入力を検知 ⇒ 中断
						if( int_mouse_auto_posx_now != int_mouse_posx | int_mouse_auto_posy_now != int_mouse_posy )
						{
							flg_auto_set_cursor = false;
						}
						// 目的地到達 ⇒ 終了
						else if( int_mouse_posx == int_mouse_auto_posx_ed & int_mouse_posy == int_mouse_auto_posy_ed )
						{
							flg_auto_set_cursor = false;
						}
						else if( int_sub_state >= 3 |
								( ( int_state >= 123 & int_state <= 199 ) |( int_state >= 283 & int_state <= 299 ) |
								( int_state >= 243 & int_state <= 259 ) |( int_state >= 263 & int_state <= 279 ) |( int_state >= 400 & int_state <= 499 ) )
								| ( int_sub_state >= 1 & int_sub_state <= 2 ) ) // ダイアログ用に 1-2追加
						{
							// One step, taken only in the listed states. now takes the pending
							// next point and snaps to the target when less than one step remains,
							// the cursor moves there, and next advances on each axis not yet at
							// the target. Example on x with target 100, step 4 and next 90: the
							// cursor moves to 90, then 94, then to 100 rather than 98 because only
							// 2 remain, under the step of 4. The following call sees 100 and ends.
							int_mouse_auto_posx_now = int_mouse_auto_posx_next;
							int_mouse_auto_posy_now = int_mouse_auto_posy_next;
							if( Math.Abs( int_mouse_auto_posx_ed - int_mouse_auto_posx_now ) < Math.Abs( int_mouse_auto_posx_move ) ) int_mouse_auto_posx_now= int_mouse_auto_posx_ed;
							if( Math.Abs( int_mouse_auto_posy_ed - int_mouse_auto_posy_now ) < Math.Abs( int_mouse_auto_posy_move ) ) int_mouse_auto_posy_now = int_mouse_auto_posy_ed;
							MoveMouseCursor( int_mouse_auto_posx_now, int_mouse_auto_posy_now );
							if( int_mouse_auto_posx_ed != int_mouse_auto_posx_now ) int_mouse_auto_posx_next += int_mouse_auto_posx_move;
							if( int_mouse_auto_posy_ed != int_mouse_auto_posy_now ) int_mouse_auto_posy_next += int_mouse_auto_posy_move;
						}
					}
					// 入力ループ中は一定時間沈黙すればカーソルを消す（じゃまだからね）
					else if( int_state >= 210 & int_state <= 239 & int_sub_state == 0 | int_sub_state == 21 )
					{
						// An unmoved cursor is hidden once int_draw_cursor_cnt reaches 180; this
						// method only resets the counter and never advances it.
						if( int_mouse_posx == int_mouse_posx_keep & int_mouse_posy == int_mouse_posy_keep )
						{
							if( flg_draw_cursor )
							{
								if( int_draw_cursor_cnt >= 180 )
								{
									Cursor.Hide();
									int_draw_cursor_cnt = 0;
									flg_draw_cursor = false;
								}
							}
						}
						else if( flg_draw_cursor )
						{
							// A move while the cursor is shown restarts the count and remembers
							// the new position; a move while it is hidden shows it again.
							if( int_mouse_posx != int_mouse_posx_keep | int_mouse_posy != int_mouse_posy_keep )
							{
								int_draw_cursor_cnt = 0;
								int_mouse_posx_keep = int_mouse_posx;
								int_mouse_posy_keep = int_mouse_posy;
							}
						}
						else
						{
							if( !flg_draw_cursor )
							{
								Cursor.Show();
								int_draw_cursor_cnt = 0;
								flg_draw_cursor = true;
								int_mouse_posx_keep = int_mouse_posx;
								int_mouse_posy_keep = int_mouse_posy;
							}
						}
					}
					// 通常は常時表示
					else if( !flg_draw_cursor )
					{
						// In all other states, a hidden cursor comes back only when the mouse
						// leaves the remembered position.
						if( int_mouse_posx != int_mouse_posx_keep | int_mouse_posy != int_mouse_posy_keep )
						{
							Cursor.Show();
							int_draw_cursor_cnt = 0;
							flg_draw_cursor = true;
							int_mouse_posx_keep = int_mouse_posx;
							int_mouse_posy_keep = int_mouse_posy;
						}
					}
				}
			}
		}

		private static void SetChangeVariable( string var )
		{
			// Applies one change written as name=value, name+value or name-value. The operator is
			// the first of =, + and - found, in that order, so a=-1 assigns -1. The value goes
			// through Convert.ToInt16, so it must fit -32768 to 32767. An empty or null string
			// clears DrawInfo's change fields instead.
			string sys_operator = "";
			string sys_var = "";
			int sys_val = 0;

			string[] strs = new string[0];

			if( var != "" & var != null )
			{
				if( var.IndexOf( "=" ) >= 0 )
				{
					strs = var.Split( '=' );
					sys_operator = "=";
				}
				else if( var.IndexOf( "+" ) >= 0 )
				{
					strs = var.Split( '+' );
					sys_operator = "+";
				}
				else if( var.IndexOf( "-" ) >= 0 )
				{
					strs = var.Split( '-' );
					sys_operator = "-";
				}
				sys_var = strs[0];
				sys_val = Convert.ToInt16( strs[1] );
			}
			else
			{
				DrawInfo.str_change_proc = "";
				DrawInfo.str_change_var = "";
				DrawInfo.int_change_val = 0;
				return;
			}

			bool sys_find = false;
			int sys_wk = 0;
			// 変数の枠を上から探し、同じ変数があれば
			for( int i=0; i<str_var.Length; i++ )
			{
				if( sys_var == str_var[i] )
				{
					sys_find = true;
					sys_wk = i; // 変数番号を格納
					break;
				}
				else if( str_var[i] == "" )
				{
					break;
				}
			}
			// 新規変数 and 代入演算子の場合には、新しく追加
			if( !sys_find && sys_operator == "=" )
			{
				// Only = creates a variable, in the first empty slot; + or - on an unknown name
				// changes nothing, and a full table drops the assignment. Example: with str_var
				// {flag, empty} and int_val[0] 2, flag+3 gives 5, x+1 is ignored, and x=4 puts x
				// in slot 1 with value 4.
				for( int i=0; i<str_var.Length; i++ )
				{
					if( str_var[i] == "" )
					{
						str_var[i] = sys_var;
						sys_wk = i; // 変数番号を格納
						sys_find = true;
						break;
					}
				}
			}

			if( sys_find )
			{
				if( sys_operator == "=" ) int_val[sys_wk] = sys_val;
				else if( sys_operator == "+" ) int_val[sys_wk] += sys_val;
				else if( sys_operator == "-" ) int_val[sys_wk] -= sys_val;
			}
		}
		private static int Special()
		{
			// Sends each call to the extras handler for the band int_state is in: 400-419 menu,
			// 420-439 event pictures, 440-459 music, 460-479 tips. It returns 0 in every case.
			int int_ret = 0;
			if( int_state >= 400 & int_state <= 419 ) SpecialMenu();
			else if( int_state >= 420 & int_state <= 439 ) SpecialEventCG();
			else if( int_state >= 440 & int_state <= 459 ) SpecialBGM();
			else if( int_state >= 460 & int_state <= 479 ) SpecialTips();

			return int_ret;
		}
		private static void SpecialMenu()
		{
			// Steps the extras menu one state per call. 400 initializes. 401 loads system images:
			// 0 moves on, a negative result goes to 800 with the state kept, and a positive one
			// retries on the next call. 402 loads sounds and resets the menu fades, 403 fades the
			// cover out and then the items in, and 404 takes input.
			int chk_ret = 0;
			if( int_state == 400 )
			{
				InitializeSpecialMenu();
				int_state = 401;
			}
			else if( int_state == 401 )
			{
				// 特殊用データ セットアップ
				chk_ret = LoadUseImage( "sys" );
				if( chk_ret == 0 )
				{
					int_state = 402;
					flg_skip_delay = false;
				}
				else if( chk_ret < 0 )
				{
					int_state_keep = int_state;
					int_state = 800;
				}
			}
			else if( int_state == 402 )
			{
				// On the first pass of the loop, the work counter is reset before LoadUseSound;
				// the state stays at 402 until it returns 0.
				if( int_loop_state == 0 ) int_loop_wk = 0; // 初期化
				chk_ret = LoadUseSound();
				if( chk_ret == 0 )
				{
					InitializeArrayFlg( flg_sp_menu1_fi, false, -1 );
					InitializeArrayInt( int_sp_menu1_alpha, 0, -1 );
					InitializeArrayFlg( flg_sp_menu3_fi, false, -1 );
					InitializeArrayInt( int_sp_menu3_alpha, 0, -1 );

					int_alpha_back = 255;	// 255 表示
					int_state = 403;//遷移して終了
				}
			}
			// ロード完了時に飛んでくる
			// マウスカーソルを決められた位置まで自動移動 ⇒ 非同期ではないので、指定位置以外の場合には所要のステートで続けてください
			// フェードアウト開始
			// その後、メインループが始まる
			else if( int_state == 403 )
			{
				// The cursor move is requested only when int_loop_state is 0. The cover alpha then
				// drops by int_fade_sp per call, and once it is at 0 each item alpha is stepped
				// toward INT_TEXT_CLEAR until item 0 reaches it.
				if( int_loop_state == 0 ) SetAutoMoveMouseCursor( ConvWinSize_I2I( INT_SP_TOP_MENU_INPUT_CUR_X[0] ), ConvWinSize_I2I( INT_SP_TOP_MENU_INPUT_CUR_Y[0] ) );

				// 描画内容はメインの条件表示のみ
				int_alpha_back -= int_fade_sp;
				if( int_alpha_back <= 0 )
				{
					int_alpha_back = 0;
					for( int i=0; i<int_sp_menu3_alpha.Length; i++ ) int_sp_menu3_alpha[i] = ChangeAlpha( int_sp_menu3_alpha[i], 5, 0, INT_TEXT_CLEAR );
					// フェード終了している
					if( int_sp_menu3_alpha[0] >= INT_TEXT_CLEAR )
					{
						int_state = 404; // 表示状態
					}
				}

			}
			else if( int_state == 404 ) InputSpecialMenu(); // 入力
			// メニュー選択から始まるのは 
			// ロードしてから離脱(一回始めてから戻る　戻ってきたときもあるでしょう)
			// スタートメニューからの離脱もあり
			else if( int_state == 405 )
			{
				// 終了の可能性
				chk_ret = InputMessageBoxYESNO();
				// Dialog result 1 returns to the menu and 2 starts a fade to full cover. States
				// 405, 407 and 418 lead on to event pictures (420), music (440) and state 100.
				if( chk_ret == 1 ) int_state = 404;
				else if( chk_ret == 2 )
				{
					int_alpha_back = 0; // 0 非表示
					int_state = 406;
				}
			}
			else if( int_state == 406 )
			{
				int_alpha_back += int_fade_sp;
				if( int_alpha_back >= 255 )
				{
					int_alpha_back = 255;

					// The move waits while flg_skip_delay is true, holding alpha at 255.
					if( !flg_skip_delay ) int_state = 420;
				}
			}
			else if( int_state == 407 )
			{
				// 終了の可能性
				chk_ret = InputMessageBoxYESNO();

				if( chk_ret == 1 ) int_state = 404;
				else if( chk_ret == 2 )
				{
					int_alpha_back = 0; // 0 非表示
					int_state = 408;
				}
			}
			else if( int_state == 408 )
			{
				int_alpha_back += int_fade_sp;
				if( int_alpha_back >= 255 )
				{
					int_alpha_back = 255;
					if( !flg_skip_delay ) int_state = 440;
				}
			}
			// This test opens a new if chain, so a state 410 reached earlier in the same call is
			// handled at once. State 410 has no dialog and fades straight to the tips at 460.
			if( int_state == 410 )
			{
				int_alpha_back += int_fade_sp;
				if( int_alpha_back >= 255 )
				{
					int_alpha_back = 255;

					if( !flg_skip_delay ) int_state = 460;
				}
			}
			else if( int_state == 418 )
			{

				// 終了の可能性
				chk_ret = InputMessageBoxYESNO();

				if( chk_ret == 1 ) int_state = 404;
				else if( chk_ret == 2 )
				{
					int_alpha_back = 0; // 0 非表示
					int_state = 419;
				}
			}
			else if( int_state == 419 )
			{
				int_alpha_back += int_fade_sp;
				if( int_alpha_back >= 255 )
				{
					int_alpha_back = 255;
					if( !flg_skip_delay )
					{
						// Leaving the menu turns on the FPS display in debug mode and keeps 419 in
						// int_state_keep before state 100.
						if( flg_debug ) flg_debug_fps = true; // デバッグ情報表示
						int_state_keep = int_state;
						int_state = 100;
					}
				}
			}
		}
		private static void InitializeSpecialMenu()
		{
			// Run from state 400: clears the selection, cancel and debug flags, marks the
			// resources the menu needs, then disposes unused system, character and background
			// images.
			str_sel_sp_top_menu = "";
			flg_sel_cancel = false;
			flg_debug_fps = false;
			flg_debug_info = false;

			SetUseData_SpecialMenu(); // 基本は開放しない
			DisposeUnuseImage( "sys" );
			DisposeUnuseImage( "cha" );
			DisposeUnuseImage( "bgi" );
		}

		// 特殊ステートで使用するアイテムの設定
		private static void SetUseData_SpecialMenu()
		{
			// ダミー判定分がtrueになるので、最初に一気に初期化
			InitializeArrayFlg( flg_use_tex_cha, false, int_dummy_cha_no );
			InitializeArrayFlg( flg_use_tex_bgi, false, int_dummy_bgi_no );
			InitializeArrayFlg( flg_use_tex_cha_load, false, int_dummy_cha_no );
			InitializeArrayFlg( flg_use_tex_bgi_load, false, int_dummy_bgi_no );
			InitializeArrayFlg( flg_use_bgm, false, int_dummy_bgm_no );
			InitializeArrayFlg( flg_use_se, false, int_dummy_se_no );
			InitializeArrayFlg( flg_use_bgm_load, false, int_dummy_bgm_no );
			InitializeArrayFlg( flg_use_se_load, false, int_dummy_se_no );

			// スペシャルを組み合わせたもの
			for( int i=0; i<flg_use_tex_sys.Length; i++ )
			{
				// Only system textures 0 to 3 are set true; other entries keep their values, and
				// the loop bound keeps a shorter array in range.
				if( i >= 0 & i <=3 ) flg_use_tex_sys[i] = true;
			}
			// 各識別番号辺りだけでよいでしょう
			flg_use_se[GetFileElementNum(str_use_se,"SE90")] = true; // 決定音
			flg_use_se[GetFileElementNum(str_use_se,"SE91")] = true; // キャンセル音
			flg_use_se[GetFileElementNum(str_use_se,"SE92")] = true; // カーソル音
		}

	}
}
