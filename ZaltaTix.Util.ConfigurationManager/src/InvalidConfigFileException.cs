using System;
using System.Runtime.Serialization;

namespace ZaltaTix.Util.ConfigurationManager
{
	/// <summary>
	/// Exception thrown when an invalid file is being read from disk.
	/// </summary>
	///
	/// <threadsafety>Immutable and thread-safe.</threadsafety>
    [Serializable]
	public class InvalidConfigFileException : Exception
	{
        /// <summary>
        /// Default constructor.
        /// </summary>
        public InvalidConfigFileException()
        {
        }

        /// <summary>
        /// A constructor which takes a message as a parameter.
        /// </summary>
        /// <param name="message">Meaningful message describing the cause of the exception.</param>
        public InvalidConfigFileException(string message) : base(message)
        {
        }

        /// <summary>
        /// A constructor used during serialization.
        /// </summary>
        /// <param name="info">The serialization info object.</param>
        /// <param name="context">The streaming context object.</param>
        public InvalidConfigFileException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// A constructor which takes a message and an inner exception as parameters.
        /// </summary>
        /// <param name="message">Meaningful message describing the cause of the exception.</param>
        /// <param name="inner">The inner exception.</param>
        public InvalidConfigFileException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
