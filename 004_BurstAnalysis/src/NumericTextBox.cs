using System.Windows.Forms;

namespace Burst_Analysis
{
    /// <summary>
    /// Text box of the batch export postfix strings
    /// </summary>
    public class NumericTextBox : TextBox
    {
    }
}
