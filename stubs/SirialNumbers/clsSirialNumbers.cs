// 外部のシリアル番号（ライセンス）確認ライブラリの代用品（スタブ）です。
// 本物の確認は手元に無いため、常に「未登録」を返して拒否します（1 は決して返しません）。
// 登録を通すキー・設定・切り替えはありません。
namespace SirialNumbers {
    public class clsSirialNumbers {
        /// <summary>
        /// シリアル番号の確認。1 が登録済みを表しますが、このスタブは常に 0（未登録）を返します。
        /// </summary>
        public int Sirial_Numbers(int group, ref int subNumber) {
            return 0;
        }
    }
}
