/*
 * Sets up the title screen's sound. It first resets the BGM and SE flag arrays and the effect name
 * arrays so that no earlier mark stays set, then turns on only the SE flags that it looks up by
 * name.
 */
using System.Security.Policy;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using Microsoft.DirectX.DirectSound;
using Media = Microsoft.DirectX.AudioVideoPlayback;
using System.Windows.Forms;

namespace renvinix {
	// プログラムクラス
	public partial class Program {
        private static void SetUseSound_Title()
        {
            // フラグをリセット
            InitializeArrayFlg(flg_use_bgm, false, 1); // BGM     使用フラグ
            InitializeArrayFlg(flg_use_bgm_load, false, 1); // BGM     読込用 再生フラグ
            InitializeArrayFlg(flg_use_se, false, 1); // SE      使用フラグ
            InitializeArrayFlg(flg_use_se_load, false, 1); // SE      読込用 再生フラグ
            // 再生ファイル名をリセット
            InitializeArrayStr(DX.bgm_eff, "", -1);
            InitializeArrayStr(DX.se_eff, "", -1);

            //-------------------------------------------------------------
            // 使用音源
            //-------------------------------------------------------------
            flg_use_se[GetFileElementNum(str_use_se, "SE90")] = true; // 効果音[カーソル移動]
            flg_use_se[GetFileElementNum(str_use_se, "SE91")] = true; // 効果音[カーソル移動]
            flg_use_se[GetFileElementNum(str_use_se, "SE92")] = true; // 効果音[決定]
        }
    }
}
