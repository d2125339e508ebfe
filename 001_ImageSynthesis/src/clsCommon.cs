/*
 * Holds the program's shared static state and a few path helpers. The three last-used paths are
 * filled by clsCreateIniFile from the settings file and written back through it. The window title
 * is built once from the assembly version, for example "... Ver 1.2.3". The rest are thin wrappers
 * over Path and Environment.
 */
using System;
using System.IO;

namespace ImageSynthesis {
    /// <summary>
    /// アプリケーション全体で共有する値と、パス操作の共通処理
    /// </summary>
    public static class clsCommon {
        #region "前回のパス（設定ファイル）"
        // 基本画像ファイル
        public static string DEF_LOAD_BASEFILE = "";
        // 透過画像ファイル
        public static string DEF_LOAD_TRANSFILE = "";
        // 保存する合成画像ファイル
        public static string DEF_DATA_IMAGEFILE = "";
        #endregion

        #region "共通の値"
        // 画面タイトル（ソフトウェア名とバージョン）
        public static string gVersion_String = "画像合成ソフトウェア Ver " + typeof(clsCommon).Assembly.GetName().Version.ToString(3);
        // 最後に追加した透過画像
        public static MineLix.Annotation gAdd_Annote;
        // シリアル番号の確認に渡すグループとサブ番号
        public static int _TyrSirialGrup = 0;
        public static int _SirialSubNumber = 0;
        #endregion

        #region "パス"
        /// <summary>
        /// 実行ファイルのフォルダ（末尾の区切り文字なし）
        /// </summary>
        public static string Get_AppPath() {
            // BaseDirectory usually ends with a separator, so "/app/bin/" becomes "/app/bin".
            // Callers then add their own separator, as in Get_AppPath() +
            // "\\SampleData\\BaseFile.bmp", or use Path.Combine.
            return AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
        }

        public static string Get_DesktopPath() {
            return Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
        }

        public static string Get_Directory_Name(string path) {
            // Path.GetDirectoryName returns null for a root path or a null argument.
            return Path.GetDirectoryName(path);
        }

        /// <summary>
        /// ファイル名（拡張子付き）
        /// </summary>
        public static string Get_File_Name(string path) {
            return Path.GetFileName(path);
        }

        /// <summary>
        /// ファイル名（拡張子なし）。ファイルを指していないときは ""
        /// </summary>
        public static string Get_File_Name_Without(string path) {
            // Only the last extension is dropped, so "/out/merged.jpg" gives "merged" and "a.b.c"
            // gives "a.b". A path ending in a separator gives "".
            return Path.GetFileNameWithoutExtension(path);
        }
        #endregion
    }
}
