/*
 * Draws the game's visuals as Direct3D sprites and fonts: text, plain and cropped images, the
 * background, characters placed by slot and depth, the text window, the next-line and next-page
 * marks, and single digits. Each image routine first swaps a null or disposed texture for a
 * placeholder entry from DX.tex_sys, DX.tex_bgi or DX.tex_cha, then derives the destination size
 * from the source size times DX.dbl_zoom or a passed factor. In full screen it adds an offset that
 * centres the converted 1280x720 area in the client area. DrawTextWindow, DrawNextMark and
 * DrawNumber are built on DrawTextWindowImage and DrawImageTrim. Background, character and
 * text-window failures show a message and set int_state to 910; most other draw errors are
 * swallowed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using Microsoft.DirectX.DirectSound;

namespace renvinix
{
	public partial class Program
	{
		//画像関数
		static void DrawTextPos(Microsoft.DirectX.Direct3D.Font[] f,int size,int x,int y, Color col, int alpha, string text, double zoom)
		{
			// With zoom not exactly 1, the font index becomes ConvWinSizeFont(size), so f must
			// hold an entry at that converted index. With zoom 1 the given index is used as is.
			if(zoom != 1){size = Program.ConvWinSizeFont(size);}

			int fsx = 0;
			int fsy = 0;
			if(Program.flg_full_screen)
			{
				// Centring offset is half the unused client width and height. For example, a
				// client 1920 wide with ConvWinSize_I2I(1280) returning 1600 gives fsx =
				// (1920-1600)/2 = 160.
				fsx = (MainForm.ClientSize.Width  - Program.ConvWinSize_I2I(1280)) / 2;
				fsy = (MainForm.ClientSize.Height - Program.ConvWinSize_I2I(720))  / 2;
			}
			// Scaled coordinates pass through Convert.ToInt16, which rounds and throws
			// OverflowException outside the short range. Color.FromArgb throws if alpha is outside
			// 0..255.
			f[size].DrawText(null,text,
			                 fsx+Convert.ToInt16(x*zoom),
			                 fsy+Convert.ToInt16(y*zoom),
			                 Color.FromArgb(alpha,col));
		}

		/// <summary>
		/// Unscaled overload: the font index and coordinates are used unchanged, and only the
		/// full-screen centring offset is added.
		/// </summary>
		static void DrawTextPos(Microsoft.DirectX.Direct3D.Font[] f,int size,int x,int y, Color col, int alpha, string text)
		{
			int fsx = 0;
			int fsy = 0;
			if(Program.flg_full_screen)
			{
				fsx = (MainForm.ClientSize.Width  - Program.ConvWinSize_I2I(1280)) / 2;
				fsy = (MainForm.ClientSize.Height - Program.ConvWinSize_I2I(720))  / 2;
			}
			f[size].DrawText(null,text, fsx+x,fsy+y, Color.FromArgb(alpha,col));
		}
		
		/// <summary>
		/// Draws the texture region from (0,0) to the first out values of DX.Get2ndPower for pic_w
		/// and pic_h, stretched to the picture size times DX.dbl_zoom. The position is taken as
		/// given and is not scaled.
		/// </summary>
		static void DrawImage(Texture img, int alpha, int pic_w, int pic_h, int posx, int posy, Color eff_col)
		{
			// A null or disposed texture is replaced by system texture int_dummy_sys_no, and the
			// caller's sizes give way to that placeholder's stored sizes.
			bool flg = true;
			if(img == null)
			{
				flg = false;
			}
			else if(img.Disposed)
			{
				flg = false;
			}
			if(!flg)
			{
				img   = DX.tex_sys[int_dummy_sys_no];
				pic_w = int_sizex_tex_sys[int_dummy_sys_no];
				pic_h = int_sizey_tex_sys[int_dummy_sys_no];
			}
			
			double w_rate   = 0.0f;
			int    t_w      = 0;
			int    t_h      = 0;
			DX.Get2ndPower(pic_w, out t_w, out w_rate);
			DX.Get2ndPower(pic_h, out t_h, out w_rate);
			
			// Truncating scale: a 300x200 picture at zoom 0.8 draws as 240x160.
			pic_w = (int)(pic_w * DX.dbl_zoom);
			pic_h = (int)(pic_h * DX.dbl_zoom);
			
			int fsx = 0;
			int fsy = 0;
			if(flg_full_screen)
			{
				fsx = (MainForm.ClientSize.Width - ConvWinSize_I2I(1280)) / 2;
				fsy = (MainForm.ClientSize.Height - ConvWinSize_I2I(720))  / 2;
			}
			// The rotation centre is (0,0) with angle 0, so the position is the sprite's top-left
			// corner. The effect colour's RGB tints the sprite and alpha sets its opacity. Draw
			// exceptions are swallowed so the rest of the frame still draws.
			try
			{
				DX.sprite.Draw2D(img,Rectangle.FromLTRB(0,0,t_w,t_h),
				                 new SizeF(pic_w,pic_h),new Point(0,0),0f,
				                 new Point(fsx+posx,fsy+posy),
				                 Color.FromArgb(alpha,eff_col.R,eff_col.G,eff_col.B));
			}
			catch
			{
			}
		}
		
		/// <summary>
		/// Same source rectangle as DrawImage, but the destination is the unscaled pic_w by pic_h.
		/// It has no try block, so draw errors reach the caller.
		/// </summary>
		static void DrawSaveImage(Texture img, int alpha, int pic_w, int pic_h, int posx, int posy, Color eff_col)
		{
			bool flg = true;
			if(img == null)
			{
				flg = false;
			}
			else if(img.Disposed)
			{
				flg = false;
			}
			if(!flg)
			{
				img   = DX.tex_sys[int_dummy_sys_no];
				pic_w = int_sizex_tex_sys[int_dummy_sys_no];
				pic_h = int_sizey_tex_sys[int_dummy_sys_no];
			}
			
			double w_rate   = 0.0f;
			int    t_w      = 0;
			int    t_h      = 0;
			DX.Get2ndPower(pic_w, out t_w, out w_rate);
			DX.Get2ndPower(pic_h, out t_h, out w_rate);
			
			int fsx = 0;
			int fsy = 0;
			if(flg_full_screen)
			{
				fsx = (MainForm.ClientSize.Width - ConvWinSize_I2I(1280)) / 2;
				fsy = (MainForm.ClientSize.Height - ConvWinSize_I2I(720))  / 2;
			}
			DX.sprite.Draw2D(img,Rectangle.FromLTRB(0,0,t_w,t_h),
			                 new SizeF(pic_w,pic_h),new Point(0,0),0f,
			                 new Point(fsx+posx,fsy+posy),
			                 Color.FromArgb(alpha,eff_col.R,eff_col.G,eff_col.B));
		}

		/// <summary>
		/// Same as the first DrawImage except that calc replaces DX.dbl_zoom as the scale factor.
		/// </summary>
		static void DrawImage(Texture img, int alpha, int pic_w, int pic_h, int posx, int posy, Color eff_col, double calc)
		{
			bool flg = true;
			if(img == null)
			{
				flg = false;
			}
			else if(img.Disposed)
			{
				flg = false;
			}
			if(!flg)
			{
				img   = DX.tex_sys[int_dummy_sys_no];
				pic_w = int_sizex_tex_sys[int_dummy_sys_no];
				pic_h = int_sizey_tex_sys[int_dummy_sys_no];
			}
			
			double w_rate   = 0.0f;
			int    t_w      = 0;
			int    t_h      = 0;
			DX.Get2ndPower(pic_w, out t_w, out w_rate);
			DX.Get2ndPower(pic_h, out t_h, out w_rate);
			
			pic_w = (int)(pic_w * calc);
			pic_h = (int)(pic_h * calc);
			
			int fsx = 0;
			int fsy = 0;
			if(flg_full_screen)
			{
				fsx = (MainForm.ClientSize.Width - ConvWinSize_I2I(1280)) / 2;
				fsy = (MainForm.ClientSize.Height - ConvWinSize_I2I(720))  / 2;
			}
			try
			{
				DX.sprite.Draw2D(img,Rectangle.FromLTRB(0,0,t_w,t_h),
				                 new SizeF(pic_w,pic_h),new Point(0,0),0f,
				                 new Point(fsx+posx,fsy+posy),
				                 Color.FromArgb(alpha,eff_col.R,eff_col.G,eff_col.B));
			}
			catch
			{
			}
		}
		
		/// <summary>
		/// The source rectangle runs from (1,1) to (trim_x, trim_y). The placeholder fallback sets
		/// the trim to the placeholder's full size. The destination is the picture size times
		/// DX.dbl_zoom, and draw errors propagate.
		/// </summary>
		static void DrawImage(Texture img, int alpha, int pic_w, int pic_h, int trim_x, int trim_y, int posx, int posy, Color eff_col)
		{
			bool flg = true;
			if(img == null)
			{
				flg = false;
			}
			else if(img.Disposed)
			{
				flg = false;
			}
			if(!flg)
			{
				img    = DX.tex_sys[int_dummy_sys_no];
				pic_w  = int_sizex_tex_sys[int_dummy_sys_no];
				pic_h  = int_sizey_tex_sys[int_dummy_sys_no];
				trim_x = pic_w;
				trim_y = pic_h;
			}
			
			double w_rate   = 0.0f;
			double h_rate   = 0.0f;
			int    t_w      = 0;
			DX.Get2ndPower(pic_w, out t_w, out w_rate);
			DX.Get2ndPower(pic_h, out t_w, out h_rate);
			
			pic_w = (int)(pic_w * DX.dbl_zoom);
			pic_h = (int)(pic_h * DX.dbl_zoom);
			
			int fsx = 0;
			int fsy = 0;
			if(flg_full_screen)
			{
				fsx = (MainForm.ClientSize.Width - ConvWinSize_I2I(1280)) / 2;
				fsy = (MainForm.ClientSize.Height - ConvWinSize_I2I(720))  / 2;
			}
			DX.sprite.Draw2D(img,Rectangle.FromLTRB(1,1,trim_x,trim_y),
			                 new SizeF(pic_w,pic_h),new Point(0,0),0f,
			                 new Point(fsx+posx,fsy+posy),
			                 Color.FromArgb(alpha,eff_col.R,eff_col.G,eff_col.B));
		}
		
		/// <summary>
		/// trim_x and trim_y are multiplied by the second out values of DX.Get2ndPower for width
		/// and height, and the source then starts at (0,0). For example, a rate of 0.5 turns trim_x
		/// 400 into a right edge of 200.
		/// </summary>
		static void DrawImage(Texture img, int alpha, int pic_w, int pic_h, int trim_x, int trim_y, int posx, int posy, Color eff_col, double calc)
		{
			bool flg = true;
			if(img == null)
			{
				flg = false;
			}
			else if(img.Disposed)
			{
				flg = false;
			}
			if(!flg)
			{
				img    = DX.tex_sys[int_dummy_sys_no];
				pic_w  = int_sizex_tex_sys[int_dummy_sys_no];
				pic_h  = int_sizey_tex_sys[int_dummy_sys_no];
				trim_x = pic_w;
				trim_y = pic_h;
			}
			
			double w_rate   = 0.0f;
			double h_rate   = 0.0f;
			int    t_w      = 0;
			DX.Get2ndPower(pic_w, out t_w, out w_rate);
			DX.Get2ndPower(pic_h, out t_w, out h_rate);
			
			trim_x = (int)(trim_x * w_rate);
			trim_y = (int)(trim_y * h_rate);
			
			pic_w = (int)(pic_w * calc);
			pic_h = (int)(pic_h * calc);
			
			int fsx = 0;
			int fsy = 0;
			if(flg_full_screen)
			{
				fsx = (MainForm.ClientSize.Width - ConvWinSize_I2I(1280)) / 2;
				fsy = (MainForm.ClientSize.Height - ConvWinSize_I2I(720))  / 2;
			}
			DX.sprite.Draw2D(img,Rectangle.FromLTRB(0,0,trim_x,trim_y),
			                 new SizeF(pic_w,pic_h),new Point(0,0),0f,
			                 new Point(fsx+posx,fsy+posy),
			                 Color.FromArgb(alpha,eff_col.R,eff_col.G,eff_col.B));
		}
		
		/// <summary>
		/// Crops use_w by use_h starting at (trim_st_x, trim_st_y) and draws it at the use size
		/// times calc. On fallback the start resets to 0 but use_w and use_h are kept, so the
		/// placeholder is cut to the caller's size.
		/// </summary>
		static void DrawImageTrim(Texture img, int alpha, int pic_w, int pic_h, int trim_st_x, int trim_st_y, int use_w, int use_h, int posx, int posy, Color eff_col, double calc)
		{
			bool flg = true;
			if(img == null)
			{
				flg = false;
			}
			else if(img.Disposed)
			{
				flg = false;
			}
			if(!flg)
			{
				img       = DX.tex_sys[int_dummy_sys_no];
				pic_w     = int_sizex_tex_sys[int_dummy_sys_no];
				pic_h     = int_sizey_tex_sys[int_dummy_sys_no];
				trim_st_x = 0;
				trim_st_y = 0;
			}
			
			int w = (int)(use_w * calc);
			int h = (int)(use_h * calc);
			
			// Unlike DrawImage, the position is scaled too, so posx and posy are layout units:
			// posx 100 with calc 0.8 lands at 80 before the centring offset is added.
			posx = (int)(posx * calc);
			posy = (int)(posy * calc);
			
			int fsx = 0;
			int fsy = 0;
			if(flg_full_screen)
			{
				fsx = (MainForm.ClientSize.Width - ConvWinSize_I2I(1280)) / 2;
				fsy = (MainForm.ClientSize.Height - ConvWinSize_I2I(720))  / 2;
			}
			try
			{
				DX.sprite.Draw2D(img,Rectangle.FromLTRB(trim_st_x,trim_st_y,trim_st_x+use_w,trim_st_y+use_h),
				                 new SizeF(w,h),new Point(0,0),0f,
				                 new Point(fsx+posx,fsy+posy),
				                 Color.FromArgb(alpha,eff_col.R,eff_col.G,eff_col.B));
			}
			catch
			{
			}
		}

		/// <summary>
		/// Destination size comes from winw by winh times calc rather than from the crop size, so
		/// the crop can be stretched. DrawNextMark passes the font size here with calc 1.
		/// </summary>
		static void DrawImageTrim(Texture img, int alpha, int pic_w, int pic_h, int trim_st_x, int trim_st_y, int use_w, int use_h, int posx, int posy, int winw, int winh, Color eff_col, double calc)
		{
			bool flg = true;
			if(img == null)
			{
				flg = false;
			}
			else if(img.Disposed)
			{
				flg = false;
			}
			if(!flg)
			{
				img       = DX.tex_sys[int_dummy_sys_no];
				pic_w     = int_sizex_tex_sys[int_dummy_sys_no];
				pic_h     = int_sizey_tex_sys[int_dummy_sys_no];
				trim_st_x = 0;
				trim_st_y = 0;
			}
			
			int w = (int)(winw * calc);
			int h = (int)(winh * calc);

			posx = (int)(posx * calc);
			posy = (int)(posy * calc);
			
			int fsx = 0;
			int fsy = 0;
			if(flg_full_screen)
			{
				fsx = (MainForm.ClientSize.Width - ConvWinSize_I2I(1280)) / 2;
				fsy = (MainForm.ClientSize.Height - ConvWinSize_I2I(720))  / 2;
			}
			try
			{
				DX.sprite.Draw2D(img,Rectangle.FromLTRB(trim_st_x,trim_st_y,trim_st_x+use_w,trim_st_y+use_h),
				                 new SizeF(w,h),new Point(0,0),0f,
				                 new Point(fsx+posx,fsy+posy),
				                 Color.FromArgb(alpha,eff_col.R,eff_col.G,eff_col.B));
			}
			catch
			{
			}
		}
		
		/// <summary>
		/// to_double doubles the destination before scaling: a 40x40 crop with calc 0.8 draws at
		/// 64x64, while the source rectangle stays 40x40.
		/// </summary>
		static void DrawImageTrim(Texture img, int alpha, int pic_w, int pic_h, int trim_st_x, int trim_st_y, int use_w, int use_h, int posx, int posy, Color eff_col, bool to_double, double calc)
		{
			bool flg = true;
			if(img == null)
			{
				flg = false;
			}
			else if(img.Disposed)
			{
				flg = false;
			}
			if(!flg)
			{
				img       = DX.tex_sys[int_dummy_sys_no];
				pic_w     = int_sizex_tex_sys[int_dummy_sys_no];
				pic_h     = int_sizey_tex_sys[int_dummy_sys_no];
				trim_st_x = 0;
				trim_st_y = 0;
			}
			
			int w = use_w;
			int h = use_h;
			
			if (to_double)
			{
				w = w * 2;
				h = h * 2;
			}

			int ww = (int)(w * calc);
			int hh = (int)(h * calc);
			
			posx = (int)(posx * calc);
			posy = (int)(posy * calc);
			
			int fsx = 0;
			int fsy = 0;
			if(flg_full_screen)
			{
				fsx = (MainForm.ClientSize.Width - ConvWinSize_I2I(1280)) / 2;
				fsy = (MainForm.ClientSize.Height - ConvWinSize_I2I(720))  / 2;
			}
			try
			{
				DX.sprite.Draw2D(img,Rectangle.FromLTRB(trim_st_x,trim_st_y,trim_st_x+use_w,trim_st_y+use_h),
				                 new SizeF(ww,hh),new Point(0,0),0f,
				                 new Point(fsx+posx,fsy+posy),
				                 Color.FromArgb(alpha,eff_col.R,eff_col.G,eff_col.B));
			}
			catch
			{
			}
		}
		
		/// <summary>
		/// Same steps as the winw/winh DrawImageTrim overload; DrawTextWindow draws through it.
		/// </summary>
		static void DrawTextWindowImage(Texture img, int alpha, int pic_w, int pic_h, int trim_st_x, int trim_st_y, int use_w, int use_h, int posx, int posy, int winw, int winh, Color eff_col, double calc)
		{
			bool flg = true;
			if(img == null)
			{
				flg = false;
			}
			else if(img.Disposed)
			{
				flg = false;
			}
			if(!flg)
			{
				img       = DX.tex_sys[int_dummy_sys_no];
				pic_w     = int_sizex_tex_sys[int_dummy_sys_no];
				pic_h     = int_sizey_tex_sys[int_dummy_sys_no];
				trim_st_x = 0;
				trim_st_y = 0;
			}
		
			int w = (int)(winw * calc);
			int h = (int)(winh * calc);
			
			posx = (int)(posx * calc);
			posy = (int)(posy * calc);
			
			int fsx = 0;
			int fsy = 0;
			if(flg_full_screen)
			{
				fsx = (MainForm.ClientSize.Width - ConvWinSize_I2I(1280)) / 2;
				fsy = (MainForm.ClientSize.Height - ConvWinSize_I2I(720))  / 2;
			}
			try
			{
				DX.sprite.Draw2D(img,Rectangle.FromLTRB(trim_st_x,trim_st_y,trim_st_x+use_w,trim_st_y+use_h),
				                 new SizeF(w,h),new Point(0,0),0f,
				                 new Point(fsx+posx,fsy+posy),
				                 Color.FromArgb(alpha,eff_col.R,eff_col.G,eff_col.B));
			}
			catch
			{
			}
		}
		
		/// <summary>
		/// Stretches the background to 1280x720 times DX.dbl_zoom, rounded, e.g. 1024x576 at 0.8. A
		/// null or disposed texture falls back to tex_bgi[int_dummy_bgi_no].
		/// </summary>
		static void DrawBGI(Texture tex, int alpha, Color col)
		{
			bool flg = true;
			if(tex == null)
			{
				flg = false;
			}
			else if(tex.Disposed)
			{
				flg = false;
			}
			if(!flg)
			{
				tex = DX.tex_bgi[int_dummy_bgi_no];
			}
			
			int fsx = 0;
			int fsy = 0;
			if(flg_full_screen)
			{
				fsx = (MainForm.ClientSize.Width - ConvWinSize_I2I(1280)) / 2;
				fsy = (MainForm.ClientSize.Height - ConvWinSize_I2I(720))  / 2;
			}
			try
			{
				DX.sprite.Draw2D(tex,Rectangle.Empty,
				                 new SizeF(Convert.ToInt32(1280*DX.dbl_zoom),Convert.ToInt32(720*DX.dbl_zoom)),new Point(0,0),0f,
				                 new Point(fsx + DrawInfo.posx_shk,fsy),
				                 Color.FromArgb(alpha,col.R,col.G,col.B));
			}
			catch
			{
				// Failure shows a message and sets int_state to 910, the same value the character
				// and text-window routines set.
				MessageBox.Show("背景绘制失败。     ");
				int_state = 910;
			}
		}
		
		/// <summary>
		/// posx picks a slot on a grid that divides the client width into ten units, and posz picks
		/// the front, middle or back scale and base y. depth moves the character down, and turn
		/// mirrors it.
		/// </summary>
		static void DrawChara(int tex_num, int posx, int posz, string depth, int center, bool turn, int alpha, Color col)
		{
			bool flg = true;
			if(DX.tex_cha[tex_num] == null)
			{
				flg = false;
			}
			else if(DX.tex_cha[tex_num].Disposed)
			{
				flg = false;
			}
			if(!flg)
			{
				// Falls back to the placeholder index, so the sizes and texture below are the
				// placeholder's.
				tex_num = int_dummy_cha_no;
			}

			double chara_pos_x = 0;

			int mod = 6;

			// Shifts the slot so that posx equal to center maps to 6. For example, center 5 and
			// posx 4 give 5.
			posx -= center - mod;

			int posx_draw = 0;
			int posy_draw = 0;
			
			int unit = 11;
			double unit_w = MainForm.ClientSize.Width;
			int unit_h = 0;
			
			// With unit 11 the width is split into 10 parts: a 1280 client gives unit_w 128, so
			// slot 6 centres at 768.
			unit_w /= unit-1;
			
			double rate   = 0;
			
			int orgw = 0;
			int orgh = 0;
			
			int pic_w = int_sizex_pic_cha[tex_num];
			int pic_h = int_sizey_pic_cha[tex_num];
			
			orgw = ConvWinSize_I2I(pic_w);
			orgh = ConvWinSize_I2I(pic_h);
			
			int t_w   = 0;
			double rate_w = 0.0f;
			int t_h   = 0;
			double rate_h = 0.0f;
			DX.Get2ndPower(int_sizex_pic_cha[tex_num], out t_w, out rate_w);
			DX.Get2ndPower(int_sizey_pic_cha[tex_num], out t_h, out rate_h);
			
			// Each depth scales the converted size by its rate and centres it on the slot: width
			// 400 at rate 0.9 gives 360, drawn from 768-180 = 588. A posz outside 0..2 leaves the
			// size unscaled and both x and y at 0.
			if(posz == 0)
			{
				rate = dbl_chara_rate_f;
				orgw  = (int)(orgw * rate);
				orgh  = (int)(orgh * rate);
				
				chara_pos_x = unit_w * posx;
				posx_draw = Convert.ToInt32(chara_pos_x - orgw/2);
				
				posy_draw = ConvWinSize_I2I(int_chara_posy_f);
				unit_h = posy_draw;
			}
			else if(posz == 1)
			{
				rate = dbl_chara_rate_m;
				orgw  = (int)(orgw * rate);
				orgh  = (int)(orgh * rate);
				
				chara_pos_x = unit_w * posx;
				posx_draw = Convert.ToInt32(chara_pos_x - orgw/2);
				
				posy_draw = ConvWinSize_I2I(int_chara_posy_m);
				unit_h = posy_draw;
			}
			else if(posz == 2)
			{
				rate = dbl_chara_rate_b;
				orgw  = (int)(orgw * rate);
				orgh  = (int)(orgh * rate);
				
				chara_pos_x = unit_w * posx;
				posx_draw = Convert.ToInt32(chara_pos_x - orgw/2);
				
				posy_draw = ConvWinSize_I2I(int_chara_posy_b);
				unit_h = posy_draw;
			}
			
			// The first character of depth is skipped and the rest is parsed as a number d; the
			// drop is (client height - base y)/10 times (10 - d). With height 720, base 100 and
			// depth "x7", 62*3 adds 186. Parse errors are outside the try and propagate.
			if(depth != "")
			{
				double d_depth = 10 - Convert.ToDouble(depth.Substring(1));
				double fl_unit_h = Convert.ToDouble((MainForm.ClientSize.Height - posy_draw) / 10d);
				double fl_posy_draw = 0;
				fl_posy_draw = fl_unit_h * d_depth;
				unit_h += Convert.ToInt16(fl_posy_draw);
			}

			// The shake offset is applied after slot placement and before mirroring.
			posx_draw = DrawInfo.posx_shk + posx_draw;
			
			// A negative width mirrors the sprite, so the origin moves right by the width to cover
			// the same area: left 588 with width 360 draws at 948 with width -360.
			if(turn)
			{
				posx_draw += orgw;
				orgw *= -1;
			}
				
			int fsx = 0;
			int fsy = 0;
			if(flg_full_screen)
			{
				fsx = (MainForm.ClientSize.Width - ConvWinSize_I2I(1280)) / 2;
				fsy = (MainForm.ClientSize.Height - ConvWinSize_I2I(720))  / 2;
			}
			try
			{
				// The source runs from (1,1) to the DX.Get2ndPower outputs. The error message
				// names the file from str_use_tex_cha at the index in use.
				DX.sprite.Draw2D(DX.tex_cha[tex_num],Rectangle.FromLTRB(1,1,t_w,t_h),
				                 new SizeF(orgw,orgh),new Point(0,0),0f,
				                 new Point(fsx+posx_draw,fsy+unit_h),
				                 Color.FromArgb(alpha,col.R,col.G,col.B));
			}
			catch
			{
				MessageBox.Show(	"角色绘制失败。\n" +
									"读取失败的文件：" + "           " + str_use_tex_cha[tex_num],
									"Draw Character Error");
				int_state = 910;
			}
		}
		
		/// <summary>
		/// Draws the rectangle set by INT_TEXT_WINDOW_TEX_* from system texture 3, stretched to
		/// 1300x720 at (-10,0), with both size and position scaled by DX.dbl_zoom: at 0.8 that is
		/// 1040x576 at (-8,0).
		/// </summary>
		static void DrawTextWindow()
		{
			int fsx = 0;
			int fsy = 0;
			if(flg_full_screen)
			{
				fsx = (MainForm.ClientSize.Width - ConvWinSize_I2I(1280)) / 2;
				fsy = (MainForm.ClientSize.Height - ConvWinSize_I2I(720))  / 2;
			}
			try
			{
				int board_no = 3;
				DrawTextWindowImage(DX.tex_sys[board_no],
				                    255,
				                    int_sizex_pic_sys[board_no],int_sizex_tex_sys[board_no],
				                    INT_TEXT_WINDOW_TEX_X,INT_TEXT_WINDOW_TEX_Y,
				                    INT_TEXT_WINDOW_TEX_W,INT_TEXT_WINDOW_TEX_H,
				                    -10,0,
				                    1300,720,
				                    Color.White,
				                    DX.dbl_zoom);
			}
			catch
			{
				MessageBox.Show("文本框绘制失败           ",
				                "Draw TextBox Error");
				int_state = 910;
			}
		}

		/// <summary>
		/// Places the mark just past the end of text line `line` and below the stacked earlier
		/// lines, then draws frame mark_no of system texture 2 as a square the size of the capped
		/// font.
		/// </summary>
		static void DrawNextMark(bool next_page, int line, int mark_no)
		{
			int texw1_4 = 0;
			double x_tex = 0;
			int fontsize = 0;
			// The mark height caps at size 28 even for larger text.
			if(Program.int_text_size[line] > 28)
			{
				fontsize = 28;
			}
			else
			{
				fontsize = Program.int_text_size[line];
			}
			
			int mod_w_up = ConvWinSize_I2I(10);
			
			int st_x_tex = ConvWinSize_I2I(640);
			
			int winfntsz = Program.ConvWinSizeFont(28);
			
			// Left edge of a 30-character line around the converted 640: if the conversions return
			// 640 and 28, then 640 - 420 = 220.
			st_x_tex -= (winfntsz * 30)/2;
			
			int temppos = 0;
			
			// For int_txt_posx -4108, x is the converted 640 plus byte length times half the
			// converted font size, halved: 20 bytes at 28 gives 640 + 20*14/2 = 780, plus the 10
			// margin.
			if(Program.DrawPagePass[line].int_txt_posx == -4108)
			{
				x_tex = ConvWinSize_I2I(640);
				
				int length = GetByteText(Program.DrawPagePass[line].str_txt);
				
				int centre = Program.ConvWinSizeFont((int)Program.DrawPagePass[line].dbl_txt_size) / 2;
				
				x_tex += length * centre / 2;
				
				x_tex += mod_w_up;
				
				// Convert.ToInt16 rounds and throws OverflowException past 32767.
				texw1_4 = Convert.ToInt16(x_tex);
			}
			else if(Program.DrawPagePass[line].int_txt_posx == -4152)
			{
				// Each start cell is winfntsz*29/19 wide (about 42.74 at 28), so cell 5 adds 213
				// after truncation. One converted font size and the margin follow.
				temppos = winfntsz * 29;
				double codezoom = (double)temppos/19;
				double ext = codezoom*Program.DrawPagePass[line].int_text_st_cel;
				
				texw1_4 = st_x_tex + (int)ext;

				int st_x_tex_mod = Program.ConvWinSizeFont((int)Program.DrawPagePass[line].dbl_txt_size);
				texw1_4 += st_x_tex_mod + mod_w_up;
			}
			else
			{
				// The start is cell-based on a continuation line, or else int_txt_posx itself.
				// Each byte of text then adds half the converted font size (integer): 10 bytes at
				// 28 add 140.
				x_tex = st_x_tex;

				if(Program.DrawPagePass[line].flg_next_line)
				{
					temppos = winfntsz * 29;
					double codezoom = (double)temppos/19;
					double ext = codezoom*Program.DrawPagePass[line].int_text_st_cel;
					
					x_tex = st_x_tex + ext;
				}
				else
				{
					x_tex = Program.DrawPagePass[line].int_txt_posx;
				}
				
				x_tex += GetByteText(Program.DrawPagePass[line].str_txt) * (Program.ConvWinSizeFont(Program.int_text_size[line]) / 2);
				
				x_tex += mod_w_up;

				texw1_4 = Convert.ToInt16(x_tex);
			}

			int texh1_4 = 0;
			int loc2 = 14;
			// Exact double comparison: only a zoom of exactly 0.8 selects the smaller 12 gap.
			if(Program.DX.dbl_zoom == 0.8){loc2 = 12;}
			
			int mod_h_up = ConvWinSize_I2I(126);
			int mod_h_up2 = loc2;
			
			int mod_h_up3 = ConvWinSize_I2I(10);

			// Base y is the converted 126 plus the converted 10 plus loc2, less 13 when
			// int_win_size is 2.
			texh1_4 = mod_h_up + mod_h_up3 + mod_h_up2;
			
			if(Program.int_win_size == 2)
			{
				texh1_4 -= 13;
			}
			
			// Each drawn line from 1 up to `line` that starts a new line adds the height of the
			// nearest earlier drawn line (or of line i-1 if none is drawn) plus both gaps. At
			// converted size 28, a 10 gap and loc2 14, that is 52 per line.
			for(int i=1;i<=line;i++)
			{
				if(Program.DrawPagePass[i].flg_next_line && Program.DrawPagePass[i].flg_draw_line)
				{
					int back = i-1;
					for(int j=back;j>=0;j--)
					{
						if(Program.DrawPagePass[j].flg_draw_line)
						{
							back = j;
							break;
						}
					}

					texh1_4 += Program.ConvWinSizeFont(Program.int_text_size[back]) + mod_h_up3 + mod_h_up2;
				}
			}
			
			int y_tex = 0;

			// Up to size 28 the mark sits at the line top. Up to 56 it is centred: size 42 adds
			// 21-14 = 7, with identity conversion. Larger sizes sit near the bottom: size 70 gives
			// 70 - Convert.ToInt16(3.5) = 4, then - 28, for +38.
			if(Program.int_text_size[line] <= 28)
			{
				y_tex = texh1_4;
			}
			else if(Program.int_text_size[line] <= 56)
			{
				y_tex = Convert.ToInt16(texh1_4 + Program.ConvWinSizeFont(Program.int_text_size[line]) / 2 - Program.ConvWinSizeFont(fontsize) / 2);
			}
			else
			{
				y_tex = Convert.ToInt16(texh1_4 + Program.ConvWinSizeFont(Program.int_text_size[line]));
				y_tex -= Convert.ToInt16(Program.ConvWinSizeFont(Program.int_text_size[line]) / 10 * 0.5);
				y_tex -= Program.ConvWinSizeFont(fontsize);
			}

			int size_x = 0;
			int size_y = 0;
			int size_w = 0;
			int size_h = 0;
			
			// mark_no indexes the next-page or next-line frame tables and must be within them.
			if(next_page)
			{
				size_x = INT_NEXT_PAGE_TEX_X[mark_no];
				size_y = INT_NEXT_PAGE_TEX_Y[mark_no];
				size_w = INT_NEXT_PAGE_TEX_W[mark_no];
				size_h = INT_NEXT_PAGE_TEX_H[mark_no];
			}
			else
			{
				size_x = INT_NEXT_LINE_TEX_X[mark_no];
				size_y = INT_NEXT_LINE_TEX_Y[mark_no];
				size_w = INT_NEXT_LINE_TEX_W[mark_no];
				size_h = INT_NEXT_LINE_TEX_H[mark_no];
			}
			
			try
			{
				int an_no = 2;
			
				int fntsize = Program.ConvWinSizeFont(fontsize);
			
				// Through the winw/winh DrawImageTrim overload with calc 1, the position stays
				// unscaled and the mark draws fntsize by fntsize.
				Program.DrawImageTrim(Program.DX.tex_sys[an_no],
				                      255,
				                      Program.int_sizex_pic_sys[an_no],
				                      Program.int_sizex_tex_sys[an_no],
				                      size_x,size_y,
				                      size_w,size_h,
				                      texw1_4,y_tex,
				                      fntsize,fntsize,
				                      Color.White,1);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Draws only digit draw_num (0..9) using that entry of the rectangle arrays, with the
		/// position scaled by DX.dbl_zoom in DrawImageTrim. Any other value draws nothing.
		/// </summary>
		static void DrawNumber(int tex_num, int draw_num, int alpha, int[] tex_x, int[] tex_y, int[] tex_w, int[] tex_h, int win_x, int win_y)
		{
			int i;
			for(i=0;i<=9;i++)
			{
				if(i==draw_num)
				{
					Program.DrawImageTrim(Program.DX.tex_sys[tex_num],alpha,
					                      Program.int_sizex_pic_sys[tex_num],Program.int_sizex_tex_sys[tex_num],
					                      tex_x[i],tex_y[i],tex_w[i],tex_h[i],win_x,win_y,
					                      Color.White,
					                      DX.dbl_zoom);
					break;
				}
			}
		}
	}
}
