/*
 * Keeps a form's screen position and size together as one object with read-write properties.
 */
using System.Drawing;

namespace MultiChBurstAnalysis
{
    public class FormLocationAndSize
    {
        Point m_formLocation;

        public Point FormLocation
        {
            get { return m_formLocation; }
            set { m_formLocation = value; }
        }

        Size m_formSize;

        public Size FormSize
        {
            get { return m_formSize; }
            set { m_formSize = value; }
        }

        /// <summary>
        /// Stores both values as given, with no checks on the point or size.
        /// </summary>
        public FormLocationAndSize(Point formLocation, Size formSize)
        {
            m_formLocation = formLocation;
            m_formSize = formSize;
        }
    }
}
