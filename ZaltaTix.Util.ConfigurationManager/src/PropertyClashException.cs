using System;
using System.Runtime.Serialization;

namespace ZaltaTix.Util.ConfigurationManager
{
	/// <summary>
	/// A PropertyClashException should be thrown by Config Manager component in cases of
	/// properties clashing.
	/// </summary>
	/// <version>1.0</version>
	[Serializable]
	public class PropertyClashException : Exception
	{
		/// <summary>
		/// Construct new instance.
		/// </summary>
		public PropertyClashException() : base()
		{}
        
		/// <summary>
		/// Construct new instance with message.
		/// </summary>
		/// <param name="message">the friendly message of the exception</param>
		public PropertyClashException(string message): base(message)
		{}

		/// <summary>
		/// Construct new instance with serialization.
		/// </summary>
		/// <param name="info">serialization information</param>
		/// <param name="context">streaming context</param>
		public PropertyClashException(SerializationInfo info, StreamingContext context) :
			base(info, context)
		{}
        
		/// <summary>
		/// Construct new instance with message and inner exception.
		/// </summary>
		/// <param name="message">the friendly message of the exception</param>
		/// <param name="inner">inner exception</param>
		public PropertyClashException(string message, Exception inner): base(message, inner)
		{}
	}
}
