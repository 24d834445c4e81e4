using System.Drawing;

namespace Burst_Analysis
{
    /// <summary>
    /// 定数提供クラス
    /// </summary>
    internal static class ConstProvider
    {
        /// <summary>
        /// サブフォームの表示位置、表示サイズ（表示率指定)
        /// 定義：サブフォームの表示位置、表示サイズ
        /// [0]:表示X位置(-1指定の場合、元に戻す)
        /// [1]:表示Y位置(-1指定の場合、元に戻す)
        /// [2]:表示幅(-1指定の場合、元に戻す)
        /// [3]:表示高さ(-1指定の場合、元に戻す)
        /// </summary>
        public static readonly double[,] CHILD_FORM_PARAMS_BY_RATIO = new double[,]{
            {-1,-1,-1, double.NaN},
            {-1,-1,double.NaN,17},
            {-1,-1,50,27},
            {double.NaN,-1,50,27},
            {-1,-1,50,27},
            {-1,-1,50,27},
            {-1,-1,double.NaN,27}};
        /// <summary>
        /// デフォルトランチャーの表示位置、および形状
        /// </summary>
        public static readonly int[,] DEFAULT_CHILD_FORM_PARAMS = new int[,]{
            { 3, 3, 210, 700},
            { 216, 3, 500, 200},
            { 216, 210, 250, 200},
            { 216, 210, 250, 200},
            { 216, 420, 250, 200},
            { 216, 420, 250, 200},
            { 216, 630, 250, 200}
        };
        /// <summary>
        /// クライアント領域の有効割合
        /// [0]:幅を1024x768から変更する割合
        /// [1]:高さを1024x768から変更する割合
        /// </summary>
        public static readonly double[] EFFECTIVE_CLIENT_RATIOS = new double[] { 99.8, 95.2 };

        /// <summary>
        /// 各ベースフォームの最小化時のサイズ
        /// </summary>
        public static readonly Size MINIMAL_FORM_SIZE = new Size(1024, 768);
    }
}
