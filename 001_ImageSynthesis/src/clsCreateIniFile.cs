/*
 * Saves the three last-used paths from clsCommon as a small INI-style text file beside the
 * executable and reads them back. Each write replaces the whole file. Each read overwrites only
 * the keys it finds.
 */
using System.IO;
using System.Text;

namespace ImageSynthesis {
    /// <summary>
    /// 設定ファイル（アプリケーションフォルダの ImageSynthesis.ini、テキスト形式）の読み書き
    /// </summary>
    public class clsCreateIniFile {
        /// <summary>
        /// Fixed once, when the type is first used, from the executable's folder.
        /// </summary>
        public static string DEF_INI_FILE = Path.Combine(clsCommon.Get_AppPath(), "ImageSynthesis.ini");

        #region "書き込み"
        /// <summary>
        /// 前回のパスを [System] の各キーに書き込む。
        /// </summary>
        public static void WriteIniSystem_Key(string baseFile, string transFile, string imageFile) {
            File.WriteAllLines(DEF_INI_FILE, new string[] {
                "[System]",
                "DEF_LOAD_BASEFILE=" + baseFile,
                "DEF_LOAD_TRANSFILE=" + transFile,
                "DEF_DATA_IMAGEFILE=" + imageFile }, Encoding.UTF8);
        }
        #endregion

        #region "読み込み"
        /// <summary>
        /// 設定ファイルのパスを clsCommon に読み込む。ファイルが無ければ何もしない。
        /// </summary>
        public static void ReadIniSystem_Key() {
            // Without a file, the current values in clsCommon are left exactly as they are.
            if (!File.Exists(DEF_INI_FILE)) {
                return;
            }
            foreach (string line in File.ReadAllLines(DEF_INI_FILE, Encoding.UTF8)) {
                // The line is split at the first '=', so values may contain '='. For example,
                // "DEF_LOAD_BASEFILE=/a=b.bmp" gives the value "/a=b.bmp".
                int i = line.IndexOf('=');
                // Lines without '=', such as the "[System]" header, are skipped. The section name
                // is never checked.
                if (i < 0) {
                    continue;
                }
                string value = line.Substring(i + 1);
                // Keys must match exactly, with no trimming or case folding. Unknown keys are
                // ignored, and a repeated key keeps its last value.
                switch (line.Substring(0, i)) {
                    case "DEF_LOAD_BASEFILE": clsCommon.DEF_LOAD_BASEFILE = value; break;
                    case "DEF_LOAD_TRANSFILE": clsCommon.DEF_LOAD_TRANSFILE = value; break;
                    case "DEF_DATA_IMAGEFILE": clsCommon.DEF_DATA_IMAGEFILE = value; break;
                }
            }
        }
        #endregion
    }
}
