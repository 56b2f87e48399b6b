/*
 * Declares the plain data records the engine passes around: a save-slot summary, a full save
 * snapshot, per-scene playback state, startup settings and game-wide progress. They are structs,
 * so assignment copies scalar fields but leaves arrays shared, and each Clone is shallow in the
 * same way. PlayInfo's arrays are null until Reset sizes them from TimeSheet.draw_chara_count_max.
 */
using System.Collections;           // ArrayList
using System.IO;                    // Stream
using Microsoft.DirectX;            // Structure
using Microsoft.DirectX.Direct3D;   // Device(), other
using Microsoft.DirectX.DirectSound;// Device()
using Microsoft.DirectX.AudioVideoPlayback;// Audio()
using System.Runtime.InteropServices;           // Marshal
using System.Collections.ObjectModel;// ReadOnlyCollection<>

namespace renvinix
{
	public partial class Program
	{
		/// <summary>
		/// Holds only strings and an int, so a copy made by plain assignment is already independent
		/// of the source.
		/// </summary>
		public struct SaveDataKeep
		{
			public string ts;		
			public string date;		
			public string text;	
			public string comm;	
			public int cmd_to_d;
			public Program.SaveDataKeep Clone()
			{
				return (Program.SaveDataKeep)this.MemberwiseClone();
			}
		}
		
		/// <summary>
		/// Full save snapshot whose array fields are references: two SaveData values made by
		/// assignment or Clone point at the same arrays, so a deep copy must allocate new ones.
		/// </summary>
		public struct SaveData
		{
			// セーブ時に取得（復帰時に使用する）
			public string ts;						
			public string date;						
			public string text;						
			public string comm;	
			// セーブ・飛躍時に取得（復帰時に飛躍中の情報をクリアして再計算）
			public bool flg_draw_end_line;			// 描画する最終行がページのすべてのセリフが表示されている行かどうか
			public bool flg_split_ts;				// ファイルから切り出した台本ソースをセーブする（TimeSheet[] draw_page_all）場合はファイルから切り出さない
			public int int_read_line;				// 現在の台本ソースの読み込み行
			public int int_set_line;				// 現在の台本ソースのエントリ開始行（
			public int int_draw_line;				// 現在のページのどの行から描画しているか
			public int int_draw_char;				// 台本ソースの現在文字の文字位置（計算値）
			public int int_draw_char_ruby;			// 台本ソースの現在文字の文字位置（ルビ用）（計算値）
			public bool[] flg_text_fo;				// テキストフェードアウト
			public int[] int_text_alpha;			// テキストブレンド
			public int[] int_text_size;				// 描画するフォント
			public string[] bgm_eff;				// BGMエフェクト
			public string[] se_eff;					// SEエフェクト
			public TimeSheet[] draw_page_all;		// 現在のページの台本
			public TimeSheet[] draw_page_pas;		// 過去のページの台本
			public TimeSheet[] next_page;			// 次のページの台本
			public TimeSheet[] prev_page;			// 前のページの台本
			public Program.PlayInfo PI_Draw;		// 現在のシーンの再生情報
			public Program.PlayInfo PI_Prev;		// 前のシーンの再生情報
			public TransitPage[][] transit_page;	// 画面遷移ページの台本
			// 以下　セーブ時に取得（復帰時に変数は復元する）
			public int[] int_val;					// 整数型変数
			public string[] str_var;				// 文字型変数
			//// 以下　セーブ時常に全ページ復元
			public bool[][] transit_eve_add;		// イベントCG鑑賞変化
			public bool[] transit_bgm_add;			// BGM鑑賞変化
			public bool[] transit_tips_add;			// TIPS取得変化
			// 以下　セーブ時に取得
			public string cmd_mark;					// コメント指定時のコマンド
			public string cmd_from_cha;				// コメント指定時の前の時間軸の表記
			public string cmd_to_cha;				// コメント指定時の次の時間軸の表記
			public int cmd_from_y;					// コメント指定時の年（前）
			public int cmd_from_d;					// コメント指定時の日（前）
			public int cmd_from_h;					// コメント指定時の時（前）
			public int cmd_from_m;					// コメント指定時の分（前）
			public int cmd_to_y;					// コメント指定時の年（次）
			public int cmd_to_d;					// コメント指定時の日（次）
			public int cmd_to_h;					// コメント指定時の時（次）
			public int cmd_to_m;					// コメント指定時の分（次）
			public string[] use_bgi;				// 使用した背景画像ログ
			public bool[] load_bgi;					// メモリ上に背景画像を読み込んでいるかどうか
			/// <summary>
			/// Shallow: the TimeSheet, TransitPage, variable and PlayInfo arrays stay shared with
			/// the original.
			/// </summary>
			public Program.SaveData Clone()
			{
				return (Program.SaveData)this.MemberwiseClone();
			}
		}
		public struct PlayInfo
		{
			public string str_pass_var;				// 変数（引き継ぎ）名
			public int int_pass_val;				// 整数（引き継ぎ）値
			
			// 以下は以降のページから渡される情報
			public string str_change_var;			// 変数（変化）名
			public int int_change_val;				// 整数（変化）値
			public string str_change_proc;			// 変化内容
			
			public int alpha_text;					// テキスト　表示（n/10=強度）

			public int pos_center_disp;				// キャラクター・センター表示位置
			public int[] cycle_cha;					// キャラクタ　配布の数
			public int[] cycle_cha_cnt;				// キャラクタ　配布数カウンタ
			public int[] tex_cha_num;				// キャラクター　Texture番号
			public bool[] flg_cha_turn;				// キャラクター　左右反転
			public string[] col_cha;				// キャラクター　配布カラーセル
			public int[] alpha_cha;					// キャラクタ　ブレンド（0-255）
			public int[] alpha_cha_add;				// キャラクター　ブレンド変化量
			public int[] alpha_cha_end;				// キャラクター　ブレンド終値
			public int[] pos_x_cha;					// キャラクター　座標（X）
			public int[] pos_z_cha;					// キャラクター　座標（Z）
			public string[] depth_cha;				// キャラクター　Z値（where=同階層上に表示順序）
			public string[] eff_cha;				// キャラクター　エフェクト
			
			public int tex_bgi_num;					// 背景　Texture番号
			
			public int alpha_bgi;					// 背景　ブレンド（0-255）
			public bool flg_white;					// 背景　ホワイトアウト(s＆置き換わり）
			public int white_a;						// ホワイトアウト・α値
			public int col_r;						// 背景　カラー（赤）
			public int col_g;						// 背景　カラー（緑）
			public int col_b;						// 背景　カラー（青）
			public int posx_shk;					// 背景画像の水平方向）の振動座標
			public int shk_cnt;						// 振動回数

			public int snd_bgm_num;					// BGM　再生ファイル
			public int snd_bgm_vol;					// BGM　音量（2000-0）
			public int[] snd_se_num;				// SE　再生ファイル
			
			/// <summary>
			/// Allocates a new array for every array field, so earlier state is dropped, not
			/// cleared in place. Scalars other than pos_center_disp and the colour channels keep
			/// their values. Character arrays take their length from the static
			/// TimeSheet.draw_chara_count_max at call time (297 with its initializer). snd_se_num
			/// is fixed at 5, matching TimeSheet's five SE slots.
			/// </summary>
			public void Reset()
			{
				int e = TimeSheet.draw_chara_count_max;

				// 17 is also the default of TimeSheet.int_center_disp.
				pos_center_disp = 17;
				cycle_cha = new int[e];
				cycle_cha_cnt = new int[e];
				tex_cha_num = new int[e]; InitializeArrayInt(tex_cha_num, -1, -1);
				col_cha = new string[e];
				alpha_cha = new int[e];
				alpha_cha_add = new int[e];
				alpha_cha_end = new int[e];
				pos_x_cha = new int[e];
				pos_z_cha = new int[e];
				flg_cha_turn = new bool[e];
				depth_cha = new string[e];
				eff_cha = new string[e];
				snd_se_num = new int[5];
				// Colour channels start at 255 each instead of the struct default 0.
				col_r = 255;
				col_g = 255;
				col_b = 255;
			}
		}
		public struct ConfigData
		{
			// 環境設定ファイル（EXE起動時にadv_config.txtから読み込む）
			public bool full_screen;			// True：フルスクリーン False：ウインドウ化
			/// <summary>
			/// SetDeviceD3D receives this as size. In full screen on a display of at least 1280 x
			/// 720, the 1280 x 720 branch is taken whatever the value; otherwise 2 gives 1024 x 576
			/// windowed and 1024 x 768 full screen.
			/// </summary>
			public int scr_size;				// 1：1280 x 720  2：1024 x 576
			public int win_posx;				// ウインドウ化した際の初期出力位置（ｘ座標）
			public int win_posy;				// ウインドウ化した際の初期出力位置（ｙ座標）
			public int vol_bgm;					// BGMの初期音量
			public int vol_se;					// SEの初期音量
			public int text_sp;					// テキストスピード
			public int auto_sp;					// テキスト自動進行エフェクトを挿入しないモードでテキストを自動的に進行するスピード
			public bool skip_all;				// フレグONを読み飛ばす
		}
		/// <summary>
		/// The jagged arrays transit_line and use_bgi need each inner array allocated separately.
		/// </summary>
		public struct GlobalData
		{
			// アプリケーション全体で使用する情報
			public string[]	transit_ep;			// 画面遷移ページの入手場所
			public bool[][] transit_line;		// 画面遷移選択肢
			public bool[][] use_bgi;			// 背景鑑賞状況
			public bool[] use_bgm;				// BGM鑑賞状況
			public bool[] transit_tips;			// Tips入手状況格納
			public bool special;				// CG鑑賞スペシャルモードの切り換え
			public bool flag;					// 【注意】このフラグを手動で変更しないでください。（ゲームの進行が出来なくなる可能性があります）
			public bool tips;					// TIPSを表示するかどうか
		}
	}
}
