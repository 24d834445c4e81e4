using System;


namespace FFTAnalysis
{
    /// <summary>
    /// FAException class
    /// </summary>
    public class FAException : Exception
    {
        #region constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="message">Message that describes the error</param>
        public FAException(string message) : base(message)
        { }


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="message">Message that describes the error</param>
        /// <param name="inner">Exception instance that caused the current exception</param>
        public FAException(string message, Exception inner) : base(message, inner)
        { }

        #endregion
    }
}
