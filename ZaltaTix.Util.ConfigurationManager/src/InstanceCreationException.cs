using System;

namespace ZaltaTix.Util.ConfigurationManager
{
    /// <summary>
    /// Thrown when an instance could not be created.
    /// </summary>
    ///
    /// <threadsafety>Immutable and thread-safe.</threadsafety>
    [Serializable]
	public class InstanceCreationException : Exception
	{
        /// <summary>
        /// Creates a new instance of this class.
        /// </summary>
        /// <param name="message">The error message.</param>
        public InstanceCreationException(string message) : base(message)
        {
        }

        /// <summary>
        /// Creates a new instance of this class.
        /// </summary>
        /// <param name="message">The error message.</param>
        /// <param name="innerException">The exception which caused this exception.</param>
        public InstanceCreationException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
