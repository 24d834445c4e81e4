/*
 * Exception type for this program's errors, carrying only a message.
 */
using System;

namespace Burst_Analysis
{
    internal class BAException : Exception
    {
        public BAException(string message) : base(message) { }
    }
}
