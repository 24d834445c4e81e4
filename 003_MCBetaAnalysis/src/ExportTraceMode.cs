/*
 * Declares three trace export modes; no behavior is attached in this file.
 */
using System;
using System.Windows.Forms;

namespace MultiChBurstAnalysis
{
    public enum ExportTraceMode
    {
        Single,
        AllInEach,
        AllInOne,
    }
}
