using System;
using System.Runtime.Serialization;

namespace ZaltaTix.Util.ConfigurationManager
{
	/// <summary>
	/// A NamespaceClashException should be thrown by Config Manager component in cases of
	/// namespaces clashing.
	/// </summary>
	/// <version>1.0</version>
	[Serializable]
	public class NamespaceClashException : Exception
	{
		/// <summary>
		/// Construct new instance.
		/// </summary>
		public NamespaceClashException() : base()
		{}
        
		/// <summary>
		/// Construct new instance with message.
		/// </summary>
		/// <param name="message">the friendly message of the exception</param>
		public NamespaceClashException(string message): base(message)
		{}

		/// <summary>
		/// Construct new instance with serialization.
		/// </summary>
		/// <param name="info">serialization information</param>
		/// <param name="context">streaming context</param>
		public NamespaceClashException(SerializationInfo info, StreamingContext context) :
			base(info, context)
		{}
        
		/// <summary>
		/// Construct new instance with message and inner exception.
		/// </summary>
		/// <param name="message">the friendly message of the exception</param>
		/// <param name="inner">inner exception</param>
		public NamespaceClashException(string message, Exception inner): base(message, inner)
		{}
	}
}
