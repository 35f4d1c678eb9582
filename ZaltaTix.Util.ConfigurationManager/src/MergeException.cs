using System;
using System.Runtime.Serialization;

namespace ZaltaTix.Util.ConfigurationManager
{
	/// <summary>
	/// Exception thrown when attempts for saving the namespaces or properties after merging the namespaces
	/// or properties are attempted.
	/// </summary>
	///
	/// <threadsafety>Immutable and thread-safe.</threadsafety>
    [Serializable]
	public class MergeException : Exception
	{
        /// <summary>
        /// Default constructor.
        /// </summary>
        public MergeException()
        {
        }

        /// <summary>
        /// A constructor which takes a message as a parameter.
        /// </summary>
        /// <param name="message">Meaningful message describing the cause of the exception.</param>
        public MergeException(string message) : base(message)
        {
        }

        /// <summary>
        /// A constructor used during serialization.
        /// </summary>
        /// <param name="info">The serialization info object.</param>
        /// <param name="context">The streaming context object.</param>
        public MergeException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// A constructor which takes a message and an inner exception as parameters.
        /// </summary>
        /// <param name="message">Meaningful message describing the cause of the exception.</param>
        /// <param name="inner">The inner exception.</param>
        public MergeException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
