using System;

namespace ZaltaTix.Util.ConfigurationManager
{
	/// <summary>
	/// A ParsingPreferenceException wraps all inner exceptions and
	/// should be thrown by DictionaryDataHandler and ParsingPreference class.
	/// </summary>
	/// <version>1.0</version>
	[Serializable]
	public class ParsingPreferenceException : Exception
	{
		/// <summary>
		/// Construct new instance with message.
		/// </summary>
		/// <param name="message">the friendly message of the exception</param>
		public ParsingPreferenceException(string message): base(message)
		{}
	}
}
