/*
 * Resource name tables. Each str_use_* list holds the names the code and the scripts ask for;
 * the *_file list at the same index holds the file name (without extension) that ConvName_OtoN
 * gives for it outside debug mode. System textures 0 to 18 are reached by number, so their order
 * is fixed; the dummies are found by name. str_ts_name_new holds the episode names the scripts
 * use, str_ts_name_old the names kept at the same index.
 */
namespace renvinix
{
	public partial class Program
	{
		// システム画像（0～18は番号で参照）
		static string[] str_use_tex_sys = new string[] {
			"SYSTEM00", "SYSTEM01", "SYSTEM02", "SYSTEM03", "SYSTEM04", "SYSTEM05", "SYSTEM06",
			"SYSTEM07", "SYSTEM08", "SYSTEM09", "SYSTEM10", "SYSTEM11", "SYSTEM12", "SYSTEM13",
			"SYSTEM14", "SYSTEM15", "SYSTEM16", "TIPS01", "TIPS02", "SYSTEMdummy" };
		static string[] str_use_tex_sys_file = new string[] {
			"s000", "s001", "s002", "s003", "s004", "s005", "s006",
			"s007", "s008", "s009", "s010", "s011", "s012", "s013",
			"s014", "s015", "s016", "s017", "s018", "s019" };

		// 立ち絵
		static string[] str_use_tex_cha = new string[] { "CHARAdummy", "CH01A", "CH02A" };
		static string[] str_use_tex_cha_file = new string[] { "c000", "c001", "c002" };

		// 背景・イベント画像
		static string[] str_use_tex_bgi = new string[] { "BACdummy", "BG01", "BG02", "EV01" };
		static string[] str_use_tex_bgi_file = new string[] { "b000", "b001", "b002", "b003" };

		// ＢＧＭ
		static string[] str_use_bgm = new string[] { "BGMdummy", "BGM01", "BGM02" };
		static string[] str_use_bgm_file = new string[] { "m000", "m001", "m002" };

		// ＳＥ（SE88～SE97はシステム音）
		static string[] str_use_se = new string[] {
			"SEdummy", "SE01", "SE02", "SE88", "SE89", "SE90", "SE91", "SE92", "SE93", "SE94",
			"SE95", "SE96", "SE97" };
		static string[] str_use_se_file = new string[] {
			"e000", "e001", "e002", "e003", "e004", "e005", "e006", "e007", "e008", "e009",
			"e010", "e011", "e012" };

		// エピソード名
		static string[] str_ts_name_old = new string[] { "EP01-01A", "EP01-02A", "EP01-02B", "EP01-03A" };
		static string[] str_ts_name_new = new string[] { "EP01-1A", "EP01-2A", "EP01-2B", "EP01-3A" };
	}
}
