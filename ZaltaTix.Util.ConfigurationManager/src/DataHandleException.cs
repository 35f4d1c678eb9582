using System;

namespace ZaltaTix.Util.ConfigurationManager
{
    /// <summary>
    /// Thrown when serialization or deserialization fails.
    /// </summary>
    ///
    /// <threadsafety>Immutable and thread-safe.</threadsafety>
    [Serializable]
    public class DataHandleException : Exception
    {
        /// <summary>
        /// Creates a new instance of this class.
        /// </summary>
        /// <param name="message">The error message.</param>
        public DataHandleException(string message) : base(message)
        {
        }

        /// <summary>
        /// Creates a new instance of this class.
        /// </summary>
        /// <param name="message">The error message.</param>
        /// <param name="innerException">The exception which caused this exception.</param>
        public DataHandleException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
