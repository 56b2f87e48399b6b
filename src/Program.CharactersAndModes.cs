/*
 * Builds the drawing state for the current script line and runs the top-level mode state machine.
 * SetChara merges the characters written on the line with characters carried over from the
 * previous line into DrawInfo slots, using three small converters for the depth, alpha and speed
 * codes. SetBGM and SetSE pick music and sound-effect indices in a similar way. All three read
 * DrawPagePass[int_draw_line]. When int_state_keep is 131, 205, 220 or 226, each first copies
 * DrawInfo into PrevInfo, so carry-over entries refer to that snapshot. Each ProcMain call
 * dispatches on the int_state range and records the state it leaves in int_state_keep.
 */
using System;
using System.Windows.Forms;

using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using Microsoft.DirectX.DirectSound;
using Microsoft.DirectX.AudioVideoPlayback;

namespace renvinix
{
	public partial class Program
	{
		/// <summary>
		/// Fills DrawInfo's character slots for the current line in three groups. Numbered entries
		/// go to their number minus one. Characters carried from PrevInfo fill the first free
		/// entries. Unnumbered F, M and B entries then fill what remains, in that order. The
		/// temporary i_* arrays are copied into DrawInfo in reverse at the end.
		/// </summary>
		static void SetChara()
		{
			// The character-effect end flag is set only when the state left was one of these five
			// values; otherwise it is cleared.
			if (
				int_state_keep == 270 | int_state_keep == 299 | int_state_keep == 479 |
				int_state_keep == 259 | 
				int_state_keep == 279
			)flg_end_eff_cha = true;
			else flg_end_eff_cha = false;

			// When the state left was one of these four, the current DrawInfo becomes PrevInfo
			// before this line is parsed, so the carry-over below reads the outgoing line's
			// characters. Speed is reset to cycle 1, add 7, the same as the default speed code.
			if (
				int_state_keep == 131 | int_state_keep == 205 | int_state_keep == 220 |
				int_state_keep == 226
			)
			{
				// Skipped while PrevInfo's arrays are not allocated.
				if(PrevInfo.tex_cha_num != null)
				{
					PrevInfo.pos_center_disp = DrawInfo.pos_center_disp;

					for(int i=0;i<DrawInfo.tex_cha_num.Length;i++)
					{
						PrevInfo.cycle_cha_cnt[i]	= DrawInfo.cycle_cha_cnt[i];
						PrevInfo.tex_cha_num[i]		= DrawInfo.tex_cha_num[i];
						PrevInfo.col_cha[i]			= DrawInfo.col_cha[i];
						PrevInfo.pos_x_cha[i]		= DrawInfo.pos_x_cha[i];
						PrevInfo.pos_z_cha[i]		= DrawInfo.pos_z_cha[i];
						PrevInfo.alpha_cha_end[i]	= DrawInfo.alpha_cha_end[i];
						PrevInfo.alpha_cha[i]		= DrawInfo.alpha_cha[i];
						PrevInfo.depth_cha[i]		= DrawInfo.depth_cha[i];
						PrevInfo.eff_cha[i]			= DrawInfo.eff_cha[i];
						PrevInfo.alpha_cha_add[i]	= 7;
						PrevInfo.cycle_cha[i]		= 1;
						PrevInfo.flg_cha_turn[i]	= DrawInfo.flg_cha_turn[i];
					}
				}
			}

			//CCC from CPC

			string[] str_cha_num1,str_cha_pos_str,str_cha_num,str_cha_effect;
			string[] str_cha_alpha,str_cha_speed,str_cha_posz, str_cha_depth;
			bool[] flg_cha_turn;
			
			// Splits the line's picture cells into parallel arrays with one entry per character:
			// slot number, texture name, x position, depth code, effect, speed code, alpha code,
			// depth string and turn flag.
			SplitCharaPicEffect(
				DrawPagePass[int_draw_line].str_cha_cel_pic,
				out str_cha_num1,out str_cha_num,out str_cha_pos_str,out str_cha_posz,
				out str_cha_effect,out str_cha_speed,out str_cha_alpha,out str_cha_depth,
				out flg_cha_turn
			);

			//CPC と L/M/R は CC指定がないことがある
	
			int[] oc_num		= PrevInfo.tex_cha_num;
			// These are references to PrevInfo's arrays, not copies, so the later write to
			// PrevInfo.alpha_cha also changes oc_alpha.
			int[] oc_pos		= PrevInfo.pos_x_cha;
			int[] oc_posz		= PrevInfo.pos_z_cha;
			int[] oc_speed1		= PrevInfo.cycle_cha;
			int[] oc_speed2		= PrevInfo.alpha_cha_add;
			int[] oc_alpha		= PrevInfo.alpha_cha;
			int[] oc_alpha_out	= PrevInfo.alpha_cha_end;
			string[] oc_depth	= PrevInfo.depth_cha;
			bool[] oc_turn		= PrevInfo.flg_cha_turn;

			// Counts carried-over characters: a previous slot with a texture whose x position has
			// a non-empty colour cell but an empty picture cell on this line. oc_pos[i] indexes
			// the line's cells, so x positions must be valid cell indices. Nothing is carried when
			// PrevInfo slot 0 has no texture.
			int prv_cha_num=0;
			if(oc_num[0] >= 0)
			{
				for(int i=0;i<TimeSheet.draw_chara_count_max;i++)
				{
					if(
						oc_num[i] >= 0 &
						DrawPagePass[int_draw_line].str_cha_cel_col[oc_pos[i]] != "" &
						DrawPagePass[int_draw_line].str_cha_cel_pic[oc_pos[i]] == ""
					)prv_cha_num++;
				}
			}
			
			int[] p_num		= new int[prv_cha_num];
			int[] p_pos		= new int[prv_cha_num];
			int[] p_posz	= new int[prv_cha_num];
			int[] p_speed1	= new int[prv_cha_num];
			int[] p_speed2	= new int[prv_cha_num];
			int[] p_alpha	= new int[prv_cha_num];
			int[] p_alpha2	= new int[prv_cha_num];
			string[] p_depth= new string[prv_cha_num];
			bool[] p_turn	= new bool[prv_cha_num];

			int idx1=0;
			
			// Gathers carried characters from the last previous slot to the first. Each one's
			// PrevInfo alpha is zeroed only after p_alpha has kept the old value.
			if(oc_num[0] >= 0)
			{
				for(int i=TimeSheet.draw_chara_count_max-1;i>=0;i--)
				{
					if(
						oc_num[i] >= 0 &
						DrawPagePass[int_draw_line].str_cha_cel_col[oc_pos[i]] != "" &
						DrawPagePass[int_draw_line].str_cha_cel_pic[oc_pos[i]] == ""
					)
					{
						p_num[idx1]		= oc_num[i];
						p_pos[idx1]		= oc_pos[i];
						p_posz[idx1]	= oc_posz[i];
						p_speed1[idx1]	= oc_speed1[i];
						p_speed2[idx1]	= oc_speed2[i];
						p_alpha[idx1]	= oc_alpha[i];
						p_alpha2[idx1]	= oc_alpha_out[i];
						p_depth[idx1]	= oc_depth[i];
						p_turn[idx1]	= oc_turn[i];
						idx1++;
						PrevInfo.alpha_cha[i] = 0;
					}
				}
			}

			//CCC
			int str_size = str_cha_num.Length + prv_cha_num;
			for(int i=0;i<str_cha_num1.Length;i++)
				if(str_cha_num1[i]!="")str_size = Math.Max(str_size, System.Convert.ToInt16(str_cha_num1[i]));
			
			// One temporary entry per parsed character plus one per carried character, or more
			// if a numbered slot is higher; for example, 2 parsed and 1 carried gives 3 entries.
			int[] i_num	= new int[str_size];
			int[] i_pos	= new int[str_size];
			int[] i_posz	= new int[str_size];
			int[] i_speed1	= new int[str_size];
			int[] i_speed2	= new int[str_size];
			int[] i_alpha	= new int[str_size];
			int[] i_alpha2	= new int[str_size];
			string[] i_effect= new string[str_size];
			string[] i_depth	= new string[str_size];
			bool[] i_turn	= new bool[str_size];

			int cnt=0;

			// The loops below treat a negative i_num as a free entry.
			InitializeArrayInt(i_num,-1,-1);
			//CCC
			for(int i=0;i<str_cha_num.Length;i++)
			{
				// A numbered entry lands at its number minus one, so slot text "2" goes to index
				// 1. New characters start at alpha 0 and head toward the converted target alpha.
				if(str_cha_num1[i]!="")
				{
					cnt = System.Convert.ToInt16(str_cha_num1[i])-1;
					
					i_num[cnt]		= GetFileElementNum(str_use_tex_cha, str_cha_num[i]);
					i_pos[cnt]		= System.Convert.ToInt16(str_cha_pos_str[i]);
					i_posz[cnt]		= ChangeTSCharaPosZ_S2I(str_cha_posz[i]);
					i_alpha[cnt]	= 0;
					i_alpha2[cnt]	= ChangeTSCharaAlpha_S2I(str_cha_alpha[i]);
					ChangeTSCharaSpeed_S2I(str_cha_speed[i],out i_speed1[cnt],out i_speed2[cnt]);
					i_effect[cnt]	= str_cha_effect[i];
					i_depth[cnt]	= str_cha_depth[i];
					i_turn[cnt]		= flg_cha_turn[i];
				}
			}
			
			//CPC
			for(int i=0;i<prv_cha_num;i++)
			{
				// Each carried character takes the first free entry, which may be a gap between
				// numbered ones. It keeps its current alpha and speed, and its effect stays unset.
				int j=0;
				while(j< i_num.Length)
				{
					if(i_num[j] < 0)
					{
						i_num[j]		= p_num[i];
						i_pos[j]		= p_pos[i];
						i_posz[j]		= p_posz[i];
						i_speed1[j]		= p_speed1[i];
						i_speed2[j]		= p_speed2[i];
						i_alpha[j]		= p_alpha[i];
						i_alpha2[j]		= p_alpha2[i];
						i_depth[j]		= p_depth[i];
						i_turn[j]		= p_turn[i];
						break;
					}
					j++;
				}
			}
			
			//CPC
			//CPC[L],CPC[M],CPC[R]
			for(int i=0;i<str_cha_num1.Length;i++)
			{
				// Unnumbered front-depth entries take the next free entries after carried ones and
				// start at alpha 0.
				if(str_cha_num1[i]=="" & str_cha_posz[i] == "F")
				{
					int j=0;
					while(j< i_num.Length)
					{
						if(i_num[j] < 0)
						{
							break;
						}
						j++;
					}
					i_num[j]		= GetFileElementNum(str_use_tex_cha, str_cha_num[i]);
					i_pos[j]		= System.Convert.ToInt16(str_cha_pos_str[i]);
					i_posz[j]		= ChangeTSCharaPosZ_S2I(str_cha_posz[i]);
					i_alpha[j]	= 0;
					i_alpha2[j]	= ChangeTSCharaAlpha_S2I(str_cha_alpha[i]);
					ChangeTSCharaSpeed_S2I(str_cha_speed[i],out i_speed1[j],out i_speed2[j]);
					i_effect[j]	= str_cha_effect[i];
					i_depth[j]	= str_cha_depth[i];
					i_turn[j]		= flg_cha_turn[i];
					
					
				}
			}
			
			
			for(int i=0;i<str_cha_num1.Length;i++)
			{
				// Middle-depth unnumbered entries are placed after all front ones and start at
				// alpha 1 rather than 0.
				if(str_cha_num1[i]=="" & str_cha_posz[i] == "M")
				{
					int j=0;
					while(j< i_num.Length)
					{
						if(i_num[j] < 0)
						{
							break;
						}
						j++;
					}
					
					i_num[j]		= GetFileElementNum(str_use_tex_cha, str_cha_num[i]);
					i_pos[j]		= System.Convert.ToInt16(str_cha_pos_str[i]);
					i_posz[j]		= ChangeTSCharaPosZ_S2I(str_cha_posz[i]);
					i_alpha[j]	= 1;
					i_alpha2[j]	= ChangeTSCharaAlpha_S2I(str_cha_alpha[i]);
					ChangeTSCharaSpeed_S2I(str_cha_speed[i],out i_speed1[j],out i_speed2[j]);
					i_effect[j]	= str_cha_effect[i];
					i_depth[j]	= str_cha_depth[i];
					i_turn[j]		= flg_cha_turn[i];
					
				}
			}
		
			for(int i=0;i<str_cha_num1.Length;i++)
			{
				// Back-depth unnumbered entries come last and also start at alpha 1.
				if(str_cha_num1[i]=="" & str_cha_posz[i] == "B")
				{
					int j=0;
					while(j< i_num.Length)
					{
						if(i_num[j] < 0)
						{
							break;
						}
						j++;
					}
					
					i_num[j]		= GetFileElementNum(str_use_tex_cha, str_cha_num[i]);
					i_pos[j]		= System.Convert.ToInt16(str_cha_pos_str[i]);
					i_posz[j]		= ChangeTSCharaPosZ_S2I(str_cha_posz[i]);
					i_alpha[j]	= 1;
					i_alpha2[j]	= ChangeTSCharaAlpha_S2I(str_cha_alpha[i]);
					ChangeTSCharaSpeed_S2I(str_cha_speed[i],out i_speed1[j],out i_speed2[j]);
					i_effect[j]	= str_cha_effect[i];
					i_depth[j]	= str_cha_depth[i];
					i_turn[j]		= flg_cha_turn[i];
				}
			}
			DrawInfo.pos_center_disp = DrawPagePass[int_draw_line].int_center_disp;

			// Copies the entries in reverse: with 3 entries, DrawInfo slot 0 gets entry 2, slot 1
			// gets entry 1 and slot 2 gets entry 0. If there are more entries than slots, the
			// lowest-index entries are dropped, and gaps copy over as texture -1.
			int src_idx = i_num.Length-1;
			
			for(int i=0;i<DrawInfo.tex_cha_num.Length;i++)
			{
				if(src_idx >= 0)
				{
					DrawInfo.tex_cha_num[i]		= i_num[src_idx];
					DrawInfo.pos_x_cha[i]		= i_pos[src_idx];
					DrawInfo.pos_z_cha[i]		= i_posz[src_idx];
					DrawInfo.alpha_cha[i]		= i_alpha[src_idx];
					DrawInfo.alpha_cha_end[i]	= i_alpha2[src_idx];
					DrawInfo.cycle_cha[i]		= i_speed1[src_idx];
					DrawInfo.alpha_cha_add[i]	= i_speed2[src_idx];
					DrawInfo.eff_cha[i]			= i_effect[src_idx];
					DrawInfo.depth_cha[i]		= i_depth[src_idx];
					DrawInfo.flg_cha_turn[i]		= i_turn[src_idx];

					// An FO effect starts fully opaque at 255 instead of the start alpha set
					// above.
					if(DrawInfo.eff_cha[i] == "FO")DrawInfo.alpha_cha[i] = 255;
					
					src_idx--;	
				}
				else
				{
					// Unused slots get no texture and a cycle of 99999; cycle_cha_cnt is reset
					// only for these slots.
					DrawInfo.tex_cha_num[i]		= -1;
					DrawInfo.pos_x_cha[i]		= 0;
					DrawInfo.pos_z_cha[i]		= 0;
					DrawInfo.alpha_cha[i]		= 0;
					DrawInfo.cycle_cha[i]		= 99999;
					DrawInfo.cycle_cha_cnt[i]	= 0;
					DrawInfo.alpha_cha_add[i]	= 0;
					DrawInfo.alpha_cha_end[i]	= 0;
					DrawInfo.depth_cha[i]		= "";
					DrawInfo.flg_cha_turn[i]		= false;
					DrawInfo.eff_cha[i]			= "";
				}
			}
		}
		
		
		/// <summary>
		/// Returns 0 for F, 2 for B and 1 for anything else, including M and empty.
		/// </summary>
		static int ChangeTSCharaPosZ_S2I(string z)
		{
			int ret = 1;
			if(z == "F")ret 	= 0;
			else if(z == "B")ret= 2;
			return ret;
		}
		
		
		/// <summary>
		/// Skips the code's first character and turns the number after it into a 0-255 target.
		/// Empty or 0 gives 255, and otherwise the result is 255 times tenths, truncated: 5 gives
		/// 127 (from 127.5) and 10 gives 255.
		/// </summary>
		static int ChangeTSCharaAlpha_S2I(string alpha)
		{
			int ret = 255;
			int tmp = 0;
			if(alpha != "")
			{
				// The text after the first character must parse as a number, or Convert throws.
				tmp = System.Convert.ToInt16(alpha.Substring(1));
				if(tmp == 0)ret	= 255;
				else ret = (int)(255 * (tmp/10.0));
			}
			return ret;	
		}
		
		/// <summary>
		/// Maps the speed code's second character to a cycle and a per-step alpha addition, which
		/// end up in cycle_cha and alpha_cha_add. Codes run 1-9, then A-C; an empty or unknown code
		/// gives cycle 1, add 7, the same as 3.
		/// </summary>
		static void ChangeTSCharaSpeed_S2I(string spd, out int cycle, out int add)
		{
			int cycle1=1;
			int add1=7;
			string str_tmp="";
			if(spd != "")str_tmp =  spd.Substring(1);
			switch (str_tmp)
			{
				case "1":
					cycle1 = 1;	add1 = 21;	break;
				case "2":
					cycle1 = 1;	add1 = 11;	break;
				case "3":
					cycle1 = 1;	add1 = 7;	break;
				case "4":
					cycle1 = 2;	add1 = 11;	break;
				case "5":
					cycle1 = 1;	add1 = 4;	break;
				case "6":
					cycle1 = 2;	add1 = 7;	break;
				case "7":
					cycle1 = 1;	add1 = 3;	break;
				case "8":
					cycle1 = 3;	add1 = 8;	break;
				case "9":
					cycle1 = 3;	add1 = 7;	break;
				case "A":
					cycle1 = 5;	add1 = 11;	break;
				case "B":
					cycle1 = 5;	add1 = 7;	break;
				case "C":
					cycle1 = 1;	add1 = 1;	break;
				default :
					cycle1 = 1;	add1 = 7;	break;
			}
			cycle	= cycle1;
			add		= add1;
		}

		/// <summary>
		/// A named track is looked up in str_use_bgm. A colour cell without a name keeps the
		/// previous line's track and volume. Neither gives index -1 and volume 0.
		/// </summary>
		static void SetBGM()
		{
			string snd = "";
			string snd_col = "";
			bool flg = false;
			
			if(
				int_state_keep == 131 | int_state_keep == 205 | int_state_keep == 220 |
				int_state_keep == 226
			)
			{
				PrevInfo.snd_bgm_num	= DrawInfo.snd_bgm_num;
				PrevInfo.snd_bgm_vol	= DrawInfo.snd_bgm_vol;
			}
			
			snd = DrawPagePass[int_draw_line].str_bgm;
			snd_col = DrawPagePass[int_draw_line].str_bgm_col;
			// Uses & rather than &&, so both comparisons run; comparing a null string with "" is
			// still valid.
			if(snd != null & snd != "")
			{
				for(int i=0;i<str_use_bgm.Length;i++)
				{
					if(snd == str_use_bgm[i])
					{
						flg = true;
						// A missing or disposed buffer falls back to int_dummy_bgm_no, as does a
						// name not in the list.
						if(DX.bgm[i] != null)
						{
							DrawInfo.snd_bgm_num	= i;
							if(!DX.bgm[i].Disposed)
								DrawInfo.snd_bgm_num	= i;
							else
								DrawInfo.snd_bgm_num	= int_dummy_bgm_no;
						}
						else
							DrawInfo.snd_bgm_num	= int_dummy_bgm_no;
					break;
					}
				}
				if(!flg)DrawInfo.snd_bgm_num	= int_dummy_bgm_no;

				// Keeps the track's previous effect in bgm_eff_keep before this line's effect
				// overwrites it.
				DX.bgm_eff_keep[DrawInfo.snd_bgm_num] = DX.bgm_eff[DrawInfo.snd_bgm_num];
				DX.bgm_eff[DrawInfo.snd_bgm_num]	= DrawPagePass[int_draw_line].str_bgm_eff;
			}
			else if(snd_col != null & snd_col != "")
			{
				DrawInfo.snd_bgm_num	= PrevInfo.snd_bgm_num;
				DrawInfo.snd_bgm_vol	= PrevInfo.snd_bgm_vol;
				
				// The carried index is -1 when no track was playing, and this check keeps -1 from
				// indexing the effect arrays.
				if(DrawInfo.snd_bgm_num > -1)
				{
					DX.bgm_eff_keep[DrawInfo.snd_bgm_num] = DX.bgm_eff[DrawInfo.snd_bgm_num];
					DX.bgm_eff[DrawInfo.snd_bgm_num]= DrawPagePass[int_draw_line].str_bgm_eff;
				}
			}
			else
			{
				DrawInfo.snd_bgm_num	= -1;
				DrawInfo.snd_bgm_vol	= 0;
			}
		}
		
		/// <summary>
		/// Makes the same choice as SetBGM for each SE channel, with one difference when a channel
		/// has neither name nor colour. A looping "LP" sound switches to "QS" and keeps its index;
		/// anything else is cleared to -1.
		/// </summary>
		static void SetSE()
		{
			string snd = ""; string snd_col = "";
			bool flg = false;
			flg_end_eff_se = false;
			
			for(int i=0;i<DrawPagePass[int_draw_line].str_se.Length;i++)
			{
				if(
					int_state_keep == 131 | int_state_keep == 205 | int_state_keep == 220 |
					int_state_keep == 226
				)
				{
					PrevInfo.snd_se_num[i]	= DrawInfo.snd_se_num[i];
				}
				snd = DrawPagePass[int_draw_line].str_se[i];
				snd_col = DrawPagePass[int_draw_line].str_se_col[i];
				flg = false;
				if(snd != null & snd != "")
				{
					for(int j=0;j<str_use_se.Length;j++)
					{
						if(snd == str_use_se[j])
						{
							flg = true;
							if(DX.se[j] != null)
							{
								if(!DX.se[j].Disposed)
									DrawInfo.snd_se_num[i]	= j;
								else
									DrawInfo.snd_se_num[i] = int_dummy_se_no;
							}
							else
								DrawInfo.snd_se_num[i] = int_dummy_se_no;
						break;
						}
					}
					if(!flg)DrawInfo.snd_se_num[i] = int_dummy_se_no;
				}
				else if(snd_col != null & snd_col != "")
				{
					DrawInfo.snd_se_num[i]		= PrevInfo.snd_se_num[i];
				}
				else
				{
					int j = DrawInfo.snd_se_num[i];
					if(j >= 0)
					{
						if(DX.se_eff[j] == "LP")DX.se_eff[j] = "QS";
						else DrawInfo.snd_se_num[i] = -1;
					}
				}
			}
			// Applies each non-empty effect cell to the sound now in the same channel, skipping
			// channels with no sound.
			for(int i=0;i<DrawPagePass[int_draw_line].str_se_eff.Length;i++)
			{
				string sss = DrawPagePass[int_draw_line].str_se_eff[i];
				if(sss != "")
				{
					int j = DrawInfo.snd_se_num[i];
					if(j >= 0)
						DX.se_eff[j] = sss;
				}
			}
		}


		//指定された条件式が成り立つかチェックする
		static bool CheckPassCond(string cond)
		{
			bool ret=true;
			// An empty condition always passes.
			if(cond == "") return ret;
			
			string str_tmp = "";
			string[] var_idx ={}; 
			
			// The operator is the first match in the order =, <, >, so "a=1<2" splits on =. For
			// example, "hp<3" gives the name "hp" and the value 3.
			if(cond.IndexOf("=") >= 0)
			{
				str_tmp="=";
				var_idx  = cond.Split('=');
			}
			else if(cond.IndexOf("<") >= 0)
			{
				str_tmp="<";
				var_idx  = cond.Split('<');
			}
			else if(cond.IndexOf(">") >= 0)
			{
				str_tmp=">";
				var_idx  = cond.Split('>');
			}
				
			// Scans str_var until a matching name or the first empty name. Reaching an empty name
			// first fails the condition, while running off the end without a match leaves it true.
			// With int_val 5, "hp<3" fails because 5 >= 3.
			for(int i=0;i<str_var.Length;i++)
			{
				if(str_var[i] == "")
				{
					ret = false;
					break;
				}
	
				if(str_var[i] == var_idx[0])
				{
					if(str_tmp=="=")
					{
						if(int_val[i] != System.Convert.ToInt16(var_idx[1]))
							ret = false;
					}
					else if(str_tmp=="<")
					{
						if(int_val[i] >= System.Convert.ToInt16(var_idx[1]))
							ret = false;
					}
					else if(str_tmp==">")
					{
						if(int_val[i] <= System.Convert.ToInt16(var_idx[1]))
							ret = false;
					}
					break;
				}
			}

			return ret;
		}

		/// <summary>
		/// Each mode owns a range of 100 states. When a mode signals an exit (non-zero, or negative
		/// for normal mode), the current state is saved in int_state_keep and the machine moves to
		/// 800, which becomes 910 on the next call.
		/// </summary>
		static void ProcMain()
		{
			// A hidden form forces 910, which no branch below handles, so no mode runs.
			if(!MainForm.Visible)int_state=910;
			GetPointerPosition();
			if(int_state >= 100 & int_state <= 199)
			{
				int proc_res = Title();
				if(proc_res != 0)
				{
					int_state_keep 	= int_state;
					int_state		= 800;
				}
			}
			else if(int_state >= 200 & int_state <= 299)
			{
				int proc_res = NomalMode();
				// A result of 1 from normal mode returns to the title range directly, skipping 800
				// and leaving int_state_keep unchanged.
				if(proc_res == 1)
				{
					int_state = 100;
				}
				else if(proc_res < 0)
				{
					int_state_keep 	= int_state;
					int_state		= 800;			
				}
			}
			else if(int_state >= 300 & int_state <= 399)
			{
				int proc_res = FlagControlMode();
				if(proc_res != 0)
				{
					int_state_keep 	= int_state;
					int_state		= 800;
				}
			}
			else if(int_state >= 400 & int_state <= 499)
			{
				int proc_res = Special();
				if(proc_res != 0)
				{
					int_state_keep 	= int_state;
					int_state		= 800;
				}
			}
			
			else if(int_state >= 800 & int_state <= 899)//other
			{
				int_state = 910;//finish
			}
		}
	}
}
