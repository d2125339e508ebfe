/*
 * Flattens what PictureBoxEx shows into one new bitmap the size of its base picture and saves it
 * in the chosen format. The base is drawn first. The control's own DrawAnnotations then lays the
 * overlays and names over it, so the saved file matches the screen apart from scrolling.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace ImageSynthesis {
    /// <summary>
    /// 基本画像と透過画像の合成
    /// </summary>
    public class clsTransControls {
        #region "合成画像の保存"
        /// <summary>
        /// 基本画像に透過画像（と表示中の名称）を重ねた画像を fileName に保存する。
        /// formatIndex：1 Bmp、2 Jpeg、3 Gif、0 は fileName の拡張子に従う。
        /// </summary>
        public static void MergeImagesTrans(MineLix.PictureBoxEx pictureBoxEx, string fileName, int formatIndex) {
            Image baseImage = pictureBoxEx.Image;
            // Drawing is in picture coordinates, so the scroll position plays no part. Overlays
            // reaching past the base picture are clipped at its edges.
            using (Bitmap bmp = new Bitmap(baseImage.Width, baseImage.Height)) {
                using (Graphics g = Graphics.FromImage(bmp)) {
                    g.DrawImage(baseImage, 0, 0, baseImage.Width, baseImage.Height);
                    pictureBoxEx.DrawAnnotations(g);
                }
                bmp.Save(fileName, Get_ImageFormat(fileName, formatIndex));
            }
        }

        private static ImageFormat Get_ImageFormat(string fileName, int formatIndex) {
            if (formatIndex == 0) {
                // 上書き保存はファイルの形式を保つ
                switch (Path.GetExtension(fileName).ToLower()) {
                    case ".jpg":
                    case ".jpeg": formatIndex = 2; break;
                    case ".gif": formatIndex = 3; break;
                    default: formatIndex = 1; break;
                }
            }
            switch (formatIndex) {
                case 2: return ImageFormat.Jpeg;
                case 3: return ImageFormat.Gif;
                // Any index other than 2 or 3, including negative values, gives Bmp.
                default: return ImageFormat.Bmp;
            }
        }
        #endregion
    }
}
