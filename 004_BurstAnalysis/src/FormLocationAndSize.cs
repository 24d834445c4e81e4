/*
 * Holds one form's location and size together. Both are set at construction and can be changed
 * through the two properties. Point and Size are structs, so the getters hand out copies, and
 * changing a returned value does not alter the stored one.
 */
using System.Drawing;

namespace Burst_Analysis
{
    /// <summary>
    /// フォームの位置、サイズ保持用クラス
    /// </summary>
    public class FormLocationAndSize
    {
        private Point m_formLocation;
        private Size m_formSize;
        /// <summary>
        /// 取得、設定を行うプロパティ
        /// </summary>
        public Point FormLocation
        {
            get
            {
                return m_formLocation;
            }
            set
            {
                m_formLocation = value;
            }
        }
        /// <summary>
        /// 取得、設定を行うプロパティ
        /// </summary>
        public Size FormSize
        {
            get
            {
                return m_formSize;
            }
            set
            {
                m_formSize = value;
            }
        }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="formLocation"></param>
        /// <param name="formSize"></param>
        public FormLocationAndSize(Point formLocation, Size formSize)
        {
            m_formLocation = formLocation;
            m_formSize = formSize;
        }
    }
}
