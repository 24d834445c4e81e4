/*
 * Exception carrying only a message, thrown for example by MovingAverageFilter's input checks.
 */
using System;

namespace MultiChBurstAnalysis
{
    public class MCBAException : Exception
    {
        public MCBAException(string message)
            : base(message)
        {
        }
    }
}
