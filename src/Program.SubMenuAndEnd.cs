/*
 * Runs one step of a frame-driven state machine keyed on int_state and int_sub_state, and treats
 * int_loop_state or int_loop_sub_state of 0 as the first pass through a state. LoadTabImage fills
 * the open save tab's date, text and comment strings and loads system images, then moves state 247
 * to 248 or 267 to 268. MoveTabToCenter then slides that tab left until it reaches x 0 and moves
 * to 245 or 265. EffSubMenu opens, blinks and closes the click menu, and CloseLeftClick routes to
 * the chosen screen after its fades. PrepareEnd steps states 800 to 803, lowering volumes through
 * EffectNoise, and DrawSpecial draws the extras menu by state range.
 */
using System.Windows.Forms;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using Microsoft.DirectX.DirectSound;
using Microsoft.DirectX.AudioVideoPlayback;

using System.Drawing;

namespace renvinix
{
    public partial class Program
    {
        static void LoadTabImage()
        {
		// Works only while state and sub state still equal their previous values.
		if(int_state == int_state_prev && int_sub_state == int_sub_state_prev)
		{
		// Only the first pass clears and refills the strings. Later passes just retry the image
		// load below.
		if(int_loop_state == 0)
		{
		InitializeArrayStr(str_save_data_date, "", -1);
		InitializeArrayStr(str_save_data_text, "", -1);
		InitializeArrayStr(str_save_data_comm, "", -1);

		// Walks the open tab's ten slots from last to first. For tab 2, loop_cnt runs from 19 down
		// to 10, and the display index loop_cnt % 10 runs from 9 down to 0.
		for(int loop_cnt = int_open_save_tab * 10 - 1; loop_cnt >= int_open_save_tab * 10 - 10; loop_cnt--)
		{
		if(!(str_save_data_ep[loop_cnt] == null))
		{
		if(str_save_data_ep[loop_cnt] != "")
		{
		// Marks the system texture whose name in str_use_tex_sys equals this slot's episode
		// string, stopping at the first match.
		int loop_wk1 = 0;
		for(; loop_wk1 < flg_use_tex_sys.Length; loop_wk1++)
		{
		if(str_save_data_ep[loop_cnt] == str_use_tex_sys[loop_wk1])
		{
		flg_use_tex_sys[loop_wk1] = true;
		break;
		}
		}

		// For tab 2 and loop_cnt 13, this gives 20 + (3 + 1) = 24.
		int int_wk = int_open_save_tab * 10 + (loop_cnt % 10 + 1);

		if(str_save_data_ep[loop_cnt] != "")
		{
		// Keeps the first 16 characters of the date. Substring throws if the stored date is
		// shorter than that.
		str_save_data_date[loop_cnt % 10] = SD[int_wk].date.Substring(0, 16);
		str_save_data_text[loop_cnt % 10] = SD[int_wk].text;
		str_save_data_comm[loop_cnt % 10] = SD[int_wk].comm;
		}
		}
		}
		}
		}


		// A result of 0 places the tab at x 1280, shows its text at full alpha and advances the
		// state. Any other result leaves the state unchanged, so the load is tried again on the
		// next call.
		if(LoadUseImage("sys") == 0)
		{
		int_posx_save_tab[int_open_save_tab - 1] = 1280;

		InitializeArrayInt(int_save_data_text_alpha, 255, -1);

		     if(int_state == 247){int_state = 248;}
		else if(int_state == 267){int_state = 268;}
		}
		}
	}

        static void MoveTabToCenter()//タブを中央に移動
        {

		// Plays the slide sound once, on the first pass.
		if(int_loop_state == 0) PlaySound(1, GetFileElementNum(str_use_se, "SE97"));

		// The step shrinks by 5 each pass: 130, 125, 120 and so on. If int_loop_state rises by one
		// per call, a tab starting at 1280 has moved 1230 after 12 calls and reaches 0 on the
		// 13th.
		int_posx_save_tab[int_open_save_tab - 1] -= (130 - 5 * int_loop_state);
		
		// Clamps an overshoot to 0 and records which tab and state were shown before switching to
		// the display state.
		if(int_posx_save_tab[int_open_save_tab - 1] <= 0)
		{
		int_wk_save_tab = int_open_save_tab;
		int_wk_save_state = int_state;

		int_posx_save_tab[int_open_save_tab - 1] = 0;

		     if(int_state == 248){int_state = 245;}
		else if(int_state == 268){int_state = 265;}
		}
	}

        static void SubMenu()
        {
	}

	static int FlagControlMode()
	{
		int int_ret = 0;

		return int_ret;
	}

        static int PrepareEnd()
        {
		// State 800 returns 1 once initialisation reports 2. States 801 to 803 lower BGM and SE
		// volume on every call, and 803 uses the larger step.
		int int_ret = 0; //0 なにもなし 1 起動 2 text描画 3 st - - - 4 終了

		if(int_state == 800)
		{
		if(PrepareEndInitialize() == 2)
		{
		    int_ret = 1;
		}
		}
		else if(int_state == 801)
		{
		    int_ret = 2;

			EffectNoise(-10, -10, 5);
		}
		else if(int_state == 802)
		{
		// int_loop_wk is reset on entry to each timed state, so 802 returns 3 from its 60th call
		// and 803 returns 4 from its 120th.
		if(int_loop_state == 0) int_loop_wk = 0;
		int_loop_wk++;

		    if(int_loop_wk >= 60) int_ret = 3;

			EffectNoise(-10, -10, 5);
		}
		else if(int_state == 803)
		{
		if(int_loop_state == 0) int_loop_wk = 0;
		int_loop_wk++;

		    EffectNoise(-15, -15, 10);

		    if(int_loop_wk >= 120) int_ret = 4;
		}

		return int_ret;
	}

        static int PrepareEndInitialize()
        {
		if(int_loop_state == 0)
		{
		// Maps volume setting 1 to 5 onto -4000 to -2000 in steps of 500, so setting 3 gives
		// -3000. Any other setting leaves -10000.
		int bgm_vol = -10000;

		for(int c = 1, wk_vol = -4000; c <= 5; c++, wk_vol += 500)
		{
		if(int_set_vol_bgm == c)
		{
		bgm_vol = wk_vol;
		break;
		}
		}

		}


		// Without flg_skip_delay, this returns 2 once the shared counter int_loop_wk passes 1.
		// With the flag set it always returns 0.
		if(!flg_skip_delay){int_loop_wk++; if(int_loop_wk > 1) return 2;}

		return 0;
	}

        static void EffectNoise(int change_bgm_vol, int change_se_vol, int change_noise_vol)//BGMとSEの音量を少しずつ変える
        {

		int i = 0;

		// Adds the change to each live BGM buffer's volume, in DirectSound hundredths of a
		// decibel.
		for(; i < DX.bgm.Length; i++)//BGM
		{
		if(!(DX.bgm[i] == null))
		{
		if(!DX.bgm[i].Disposed)
		{

		int bgm_vol = DX.bgm[i].Volume;

		bgm_vol += change_bgm_vol;

		// The floor follows the volume setting: 1 gives -4500 and 5 gives -2500. A setting outside
		// 1 to 5 keeps -10000.
		int bgm_vol_max = -10000;

		int c = 1;
		int d = -4500;
		for(; c <= 5; c++, d += 500)
		{
		if(int_set_vol_bgm == c)
		{
		bgm_vol_max = d;
		break;
		}
		}

		     // With setting 2 (floor -4000), a volume of -3995 plus -10 is raised back to -4000,
		     // so the fade stops at the floor. ChangeVolumeBGM(0) caps the upper end.
		     if(bgm_vol < bgm_vol_max){bgm_vol = bgm_vol_max;}
		else if(bgm_vol > ChangeVolumeBGM(0)){bgm_vol = ChangeVolumeBGM(0);}

		DX.bgm[i].Volume = bgm_vol;

		}
		}
		}

		i = 0;

		// Leaves the last ten SE entries untouched.
		for(; i < DX.se.Length - 10; i++)//SE
		{
		if(!(DX.se[i] == null))
		{
		if(!DX.se[i].Disposed)//Disposedでない（停止してないSEの音量を変える）
		{

		int se_vol = DX.se[i].Volume;

		se_vol += change_se_vol;

		int se_vol_max = -10000;

		// Uses the same table and the same int_set_vol_bgm setting as the BGM floor.
		int c = 1;
		int d = -4500;
		for(; c <= 5; c++, d += 500)
		{
		if(int_set_vol_bgm == c)
		{
		se_vol_max = d;
		break;
		}
		}

		     if(se_vol < se_vol_max){se_vol = se_vol_max;}
		else if(se_vol > ChangeVolumeSE(0)){se_vol = ChangeVolumeSE(0);}

		DX.se[i].Volume = se_vol;

		}
		}
		}
        }

        static void EffSubMenu()
        {
		// Sub state 1 opens the menu, 10 blinks the auto button, 11 to 19 close the menu, and 20
		// sets up a page transit.
		if(int_sub_state == 1)//メニューを開く
		{
		    OpenLeftClick();
		}
		else if(int_sub_state == 10)
		{
		// After 20 passes, sub state 10 hands over to 19, which closes the menu without changing
		// screen.
		if(int_loop_sub_state == 0)
		{
		int_loop_wk = 0;
		}

		int_loop_wk++;

		    if(int_loop_wk >= 20)
		    {
		    	int_sub_state = 19;
		    }

			int i = 20;

		// The auto button fades out by 20 per pass until it reaches INT_TEXT_CLEAR. It then
		// switches to fading in.
		if(flg_auto_btn_fi)
		{
		    int_alpha_play_menu_auto_btn = ChangeAlpha(int_alpha_play_menu_auto_btn, i);
		}
		else
		{
		    int_alpha_play_menu_auto_btn = ChangeAlpha(int_alpha_play_menu_auto_btn, i * -1);

		    if(int_alpha_play_menu_auto_btn <= INT_TEXT_CLEAR)
		    {
		    	int_alpha_play_menu_auto_btn = INT_TEXT_CLEAR;
		    	flg_auto_btn_fi = true;
		    }
		}
		}
		else if(int_sub_state >= 11 && int_sub_state <= 19)//メニューを閉じる
		{
		// Auto mode is cancelled when no text is being drawn.
		if(flg_auto && !flg_draw_text){flg_auto = false;}

		CloseLeftClick();
		}
		else if(int_sub_state == 20)
		{
		// Picks the last transit page. If TransitPage is empty the index is -1 and the sub state
		// stays at 20.
		int_transit_page = TransitPage.Length - 1;

		flg_auto = false;
		flg_draw_text = false;

		if(int_transit_page >= 0){int_sub_state = 21;}
		}
        }

        static void OpenLeftClick()//左クリックメニューを開く
        {
		// Alphas are reset on a fresh open, but not when returning from sub state 19.
		if(int_loop_sub_state == 0 && int_sub_state_keep != 19)
		{
		int_alpha_play_menu_back = 0;
		int_alpha_play_menu_lt = 0;

		flg_disp_btn_fi = false;

		int_alpha_play_menu_disp_btn = 0;
		flg_auto_btn_fi = false;
		int_alpha_play_menu_auto_btn = 0;

		InitializeArrayInt(int_alpha_play_menu_menu, 0, -1);

		int_loop_wk = 0;
		}

		// The backdrop fades in first. Label, buttons and menu entries start only once it is fully
		// opaque.
		int i = int_fade_sp;

		int_alpha_play_menu_back = ChangeAlpha(int_alpha_play_menu_back, i);

		if(int_alpha_play_menu_back >= 255)
		{
		// int_loop_wk ensures the cursor is moved to the centre of the first menu input only once.
		if(int_loop_wk == 0)
		{
		int_loop_wk++;
		SetAutoMoveMouseCursor(ConvWinSize_I2I(INT_PLAY_MENU_INPUT_POSX[0] + INT_PLAY_MENU_INPUT_W[0] / 2), ConvWinSize_I2I(INT_PLAY_MENU_INPUT_POSY[0] + INT_PLAY_MENU_INPUT_H[0] / 2));
		}


		int_alpha_play_menu_lt = ChangeAlpha(int_alpha_play_menu_lt, i);

		int_alpha_play_menu_disp_btn = ChangeAlpha(int_alpha_play_menu_disp_btn, i);

		int_alpha_play_menu_auto_btn = ChangeAlpha(int_alpha_play_menu_auto_btn, i);

		// Menu entries fade in at a fixed step of 4, slower than the rest.
		i = 4;

		for(int loop_cnt = 0; loop_cnt < int_alpha_play_menu_menu.Length; loop_cnt++)
		{
		int_alpha_play_menu_menu[loop_cnt] = ChangeAlpha(int_alpha_play_menu_menu[loop_cnt], i, 0, INT_TEXT_CLEAR);
		}

		// Once the label is opaque, the menu is placed at x 790 (scaled by zoom) and sub state 2
		// takes over.
		if(int_alpha_play_menu_lt >= 255)
		{
		int_posx_play_menu = (int)(790 * DX.dbl_zoom);

		int_sub_state = 2;
		}
		}
	}

        static void CloseLeftClick()//左クリックメニューを閉じる
        {
		// On the first pass, the delay counter is cleared and the background alpha starts from 0.
		if(int_loop_sub_state == 0)
		{
		int_loop_wk = 0;
		int_alpha_back = 0;
		}

		int i = int_fade_sp;

		// The two buttons fade only while they are at least as opaque as the label, so they follow
		// it down.
		int_alpha_play_menu_lt = ChangeAlpha(int_alpha_play_menu_lt, i * -1);

		if(!(int_alpha_play_menu_lt > int_alpha_play_menu_disp_btn))
		{
		int_alpha_play_menu_disp_btn = ChangeAlpha(int_alpha_play_menu_disp_btn, i * -1);
		}

		if(!(int_alpha_play_menu_lt > int_alpha_play_menu_auto_btn))
		{
		int_alpha_play_menu_auto_btn = ChangeAlpha(int_alpha_play_menu_auto_btn, i * -1);
		}

		//メニューのボタンを最後まで消す
		int int_wk = INT_TEXT_CLEAR;
		for(int loop_cnt = 0; loop_cnt < int_alpha_play_menu_menu.Length; loop_cnt++)
		{
		if(!(int_alpha_play_menu_lt > INT_TEXT_CLEAR)){int_wk = 0;}

		int_alpha_play_menu_menu[loop_cnt] = ChangeAlpha(int_alpha_play_menu_menu[loop_cnt], i * -1, int_wk, 255);
		}

		// The backdrop fades only after the label is fully gone.
		if(int_alpha_play_menu_lt <= 0)
		{
		int_alpha_play_menu_back = ChangeAlpha(int_alpha_play_menu_back, i * -1);
		}

		// Once the backdrop is gone, the menu is moved off to x 1280 (scaled) and the selection
		// strings are cleared.
		if(int_alpha_play_menu_back <= 0)
		{
		int_posx_play_menu = (int)(1280 * DX.dbl_zoom);

		str_sel_play_menu = "";

		str_sel_mes = "";


		// Sub state 19 only closes the menu. Every other exit waits 10 more calls, then fades the
		// text and background.
		if(int_sub_state == 19){int_sub_state = 0;}
		else
		{
		int_loop_wk++;

		if(int_loop_wk >= 10)
		{
		i = int_fade_sp;

		int int_wk_cnt = 0;

		int int_wk_fi = 0;

		for(int loop_cnt = 0; loop_cnt < int_text_alpha.Length; loop_cnt++)
		{
		//メッセージをフェードインさせる
		int_text_alpha[loop_cnt] -= i;
		// Counts entries that reached 0. The text counts as done only when every entry has.
		if(int_text_alpha[loop_cnt] < 0){int_text_alpha[loop_cnt] = 0; int_wk_fi++;}
		}
		if(int_wk_fi == int_text_alpha.Length){int_wk_cnt++;}


		//背景を消す
		int_alpha_back += i;

		// int_wk_cnt reaches 2 only when the text and the background are both finished.
		if(int_alpha_back >= 255)
		{
		int_alpha_back = 255;

		int_wk_cnt++;
		}

		if(int_wk_cnt == 2)
		{
		//メニュー（イベントCG回想）へ
		if(int_sub_state == 11)
		{
		// Each destination except the title screen saves the current state so it can be restored
		// later.
		int_state_keep = int_state;
		int_state = 240;
		}
		//メニュー（バックログ）へ
		else if(int_sub_state == 12)
		{
		int_state_keep = int_state;
		int_state = 260;
		}
		//メニュー（セーブロード）へ
		else if(int_sub_state == 13)
		{
		int_state_keep = int_state;
		int_state = 280;
		}
		//メニュー（オプション）へ
		else if(int_sub_state == 14)
		{
		int_state_keep = int_state;
		int_state = 460;
		}
		//メニュー（タイトルへ戻る）へ
		else if(int_sub_state == 16){int_state = 100;}
		//周回プレイシーンへ
		else if(int_sub_state == 17)
		{
		int_state_keep = int_state;
		int_state = 800;
		}

		// The sub state is cleared and the text restored to full alpha whatever the destination.
		int_sub_state = 0;

		//テキスト透明度戻し
		for(int loop_cnt = 0; loop_cnt < int_text_alpha.Length; loop_cnt++){int_text_alpha[loop_cnt] = 255;}
		}
		}
		}

		//ホイールのカウントを戻す
		int_wheel_cnt[0] = 0;
		int_wheel_cnt[1] = 0;
		}
	}

	static void DrawSpecial()
	{
		// Within each range of 20 states, the first three draw nothing here.
		if(int_state >= 400 && int_state <= 419)
		{
		DrawSpecialMenu();//メニュー
		}
		else if(int_state >= 420 && int_state <= 439)
		{
		if(int_state >= 423 && int_state <= 439)//イベントCG回想
		{
		DrawSpecialEventCG();
		}
		}
		else if(int_state >= 440 && int_state <= 459)
		{
		if(int_state >= 443 && int_state <= 459)//BGM
		{
		DrawSpecialBGM();
		}
		}
		else if(int_state >= 460 && int_state <= 479)
		{
		if(int_state >= 463 && int_state <= 479)//TIPS
		{
		DrawSpecialTips();
		}
		}
	}

	static void DrawSpecialMenu()//メニュー
	{
	// Clears to black and starts the scene that every extras state draws first.
	DX.device_3d.Clear(ClearFlags.Target | ClearFlags.ZBuffer, Color.Black, 1.0f, 0);
	DX.device_3d.BeginScene();
	DX.sprite.Begin(SpriteFlags.AlphaBlend);

	int int_wk = 2;

	bool flg_dd = false;

	// Draws texture 2 from y 470 as a full 1280 by 720 backdrop.
	DrawImageTrim(DX.tex_sys[int_wk], 255, int_sizex_pic_sys[int_wk], int_sizex_tex_sys[int_wk], 0, 470, 1280, 720, 0, 0, Color.White, flg_dd, DX.dbl_zoom);

	int_wk = 3;

	flg_dd = true;

	//トップメニュー2の右上
	DrawImageTrim(DX.tex_sys[int_wk], 255, int_sizex_pic_sys[int_wk], int_sizex_tex_sys[int_wk], INT_SP_TOP_MENU2_TEX_X, INT_SP_TOP_MENU2_TEX_Y, INT_SP_TOP_MENU2_TEX_W, INT_SP_TOP_MENU2_TEX_H, INT_SP_TOP_MENU2_WIN_X, INT_SP_TOP_MENU2_WIN_Y, Color.White, flg_dd, DX.dbl_zoom);

	// Only the first three top texts are drawn at full alpha. int_alpha is not reset inside the
	// loop, so every later entry stays at INT_TEXT_CLEAR.
	int int_alpha = 255;

	for(int loop_cnt = 0; loop_cnt < INT_SP_TOP_TEXT1_TEX_X.Length; loop_cnt++)
	{
	if(!(loop_cnt < 3))
	{
	int_alpha = INT_TEXT_CLEAR;
	}

	//トップテキスト1（+）
	int_wk = 3;
	flg_dd = true;
	DrawImageTrim(DX.tex_sys[int_wk], int_alpha, int_sizex_pic_sys[int_wk], int_sizex_tex_sys[int_wk], INT_SP_TOP_TEXT1_TEX_X[loop_cnt], INT_SP_TOP_TEXT1_TEX_Y[loop_cnt], INT_SP_TOP_TEXT1_TEX_W[loop_cnt], INT_SP_TOP_TEXT1_TEX_H[loop_cnt], INT_SP_TOP_TEXT1_WIN_X[loop_cnt], INT_SP_TOP_TEXT1_WIN_Y[loop_cnt], Color.White, flg_dd, DX.dbl_zoom);
	//トップテキスト3（-）
	int_wk = 2;
	flg_dd = false;
	DrawImageTrim(DX.tex_sys[int_wk], int_alpha, int_sizex_pic_sys[int_wk], int_sizex_tex_sys[int_wk], INT_SP_TOP_TEXT3_TEX_X[loop_cnt], INT_SP_TOP_TEXT3_TEX_Y[loop_cnt], INT_SP_TOP_TEXT3_TEX_W[loop_cnt], INT_SP_TOP_TEXT3_TEX_H[loop_cnt], INT_SP_TOP_TEXT3_WIN_X[loop_cnt], INT_SP_TOP_TEXT3_WIN_Y[loop_cnt], Color.White, flg_dd, DX.dbl_zoom);
	}

	// Each top menu 1 and menu 3 pair takes its alpha from its own per-entry array.
	for(int loop_cnt = 0; loop_cnt < INT_SP_TOP_MENU1_TEX_X.Length; loop_cnt++)
	{
	//トップメニュー1（3つのやつ）
	int_wk = 3;
	flg_dd = true;
	DrawImageTrim(DX.tex_sys[int_wk], int_sp_menu1_alpha[loop_cnt], int_sizex_pic_sys[int_wk], int_sizex_tex_sys[int_wk], INT_SP_TOP_MENU1_TEX_X[loop_cnt], INT_SP_TOP_MENU1_TEX_Y[loop_cnt], INT_SP_TOP_MENU1_TEX_W[loop_cnt], INT_SP_TOP_MENU1_TEX_H[loop_cnt], INT_SP_TOP_MENU1_WIN_X[loop_cnt], INT_SP_TOP_MENU1_WIN_Y[loop_cnt], Color.White, flg_dd, DX.dbl_zoom);

	//トップメニュー3（+-のやつ）
	int_wk = 2;
	flg_dd = false;
	DrawImageTrim(DX.tex_sys[int_wk], int_sp_menu3_alpha[loop_cnt], int_sizex_pic_sys[int_wk], int_sizex_tex_sys[int_wk], INT_SP_TOP_MENU3_TEX_X[loop_cnt], INT_SP_TOP_MENU3_TEX_Y[loop_cnt], INT_SP_TOP_MENU3_TEX_W[loop_cnt], INT_SP_TOP_MENU3_TEX_H[loop_cnt], INT_SP_TOP_MENU3_WIN_X[loop_cnt], INT_SP_TOP_MENU3_WIN_Y[loop_cnt], Color.White, flg_dd, DX.dbl_zoom);
	}

	DX.sprite.End();
	DX.device_3d.EndScene();




	// Prompt states draw the yes/no box in a second scene. The prompt text is drawn after the
	// sprite batch ends but before the scene ends.
	if(int_state == 405 || int_state == 407 || int_state == 409 || int_state == 418)//確認
	{

	DX.device_3d.BeginScene();
	DX.sprite.Begin(SpriteFlags.AlphaBlend);

	ShowMessageBoxYESNO();

	DX.sprite.End();

		     if(int_state == 405){ShowTextYESNO("要鉴赏CG吗？    ");}
		else if(int_state == 407){ShowTextYESNO("要鉴赏音乐吗？    ");}
		else if(int_state == 409){ShowTextYESNO("要浏览词典吗？     ");}
		else if(int_state == 418){ShowTextYESNO("要返回标题画面吗？  ");}

	DX.device_3d.EndScene();
	}
	else if((int_state >= 400 && int_state <= 403) || int_state == 406 || int_state == 408 || int_state == 410 || int_state == 419)
	{

	// The other listed states overlay a black rectangle whose alpha is int_alpha_back.
	DX.device_3d.BeginScene();
	DX.sprite.Begin(SpriteFlags.AlphaBlend);

	int_wk = 0;

	//黒背景
	DrawImageTrim(DX.tex_sys[int_wk], int_alpha_back, int_sizex_pic_sys[int_wk], int_sizex_tex_sys[int_wk], INT_SINGLE_COLOR_TEX_X[1], INT_SINGLE_COLOR_TEX_Y[1], INT_SINGLE_COLOR_TEX_W[1], INT_SINGLE_COLOR_TEX_H[1], 0, 0, 1280, 720, Color.White, DX.dbl_zoom);

	DX.sprite.End();
	DX.device_3d.EndScene();

	}
	}
    }

}
