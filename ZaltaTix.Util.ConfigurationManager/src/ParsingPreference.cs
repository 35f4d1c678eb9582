using System;

namespace ZaltaTix.Util.ConfigurationManager
{
    /// <summary>
	/// ParsingPreference is the default implementation of the IParsingPreference interface.
	/// It addes the logic to convert a string value to string value. Its functionality includes trimming the
	/// spaces, verifying the null value and empty value.  This class is used by the DictionaryDataHandler class.
    /// </summary>
	/// <version>1.0</version>
	public class ParsingPreference : IParsingPreference
	{
		/// <summary>
		/// Represents if the parsing preference should allow any null property value.<br />
		/// Not required, default value is true.<br />
		/// Accessor methods are provided.
		/// </summary>
		private bool allowNull = true;

		/// <summary>
		/// Invalidated if the value to be parsed is a blank string. Not required, default value is true.<br />
		/// Accessor methods are provided.
		/// </summary>
		private bool allowEmpty = true;

		/// <summary>
		/// Controls whether spaces (leading and trail) in the value to be parsed will be removed before assigning to the value.<br />
		/// Not required, default value is false.<br />
		/// Accessor methods are provided.
		/// </summary>
		private bool trimSpace = false;

		/// <summary>
		/// Return if the parsing preference should allow any null property value.
		/// By default true.
		/// </summary>
		public bool AllowNull
		{
			get
			{
				return allowNull;
			}
			set
			{
				allowNull = value;
			}
		}

		/// <summary>
		/// Retrieve if empty string wes allowed in the parsing preference. By default true.
		/// </summary>
		public bool AllowEmpty
		{
			get
			{
				return allowEmpty;
			}
			set
			{
				allowEmpty = value;
			}
		}

		/// <summary>
		/// Retrieve if space  is trimed. By default false.
		/// </summary>
		public bool TrimSpace
		{
			get
			{
				return trimSpace;
			}
			set
			{
				trimSpace = value;
			}
		}

		/// <summary>
		/// Parses the given value to Object. This method verifies various conditions. The following check is done in sequential order.
		/// Firstly, if the value is a null string and the change is forbidden, a ParsingPreferenceException will be thrown.
		/// Secondly, if the value is a blank string and the change is forbidden, a ParsingPreferenceException will be thrown.
		/// Thirdly, if the value is not a null and needs a trim operation, a new value will be assigned to the result.
		/// </summary>
		/// <param name="val">The string value to be parsed.any null property value</param>
		/// <returns>The object to be assigned to the property value as a result of parsing.</returns>
		/// <exception cref="ParsingPreferenceException">If one or more of the condition is not passed.
        ///  The property value null string value is not allowed;<br />
        ///  The property value empty string value is not allowed;</exception> 
		public string Parse(string val)
		{
			string result = val;
			// The null check runs first. When null is allowed, a null goes back unchanged and
			// skips the empty and trim steps.
			if (!allowNull && val == null)
			{
				throw new ParsingPreferenceException("String value to be parsed cannot be null.");
			}
			if (val != null)
			{
				// The empty test looks at the trimmed text, so "   " counts as empty even when
				// TrimSpace is false.
				if (!allowEmpty && val.Trim().Length == 0)
				{
					throw new ParsingPreferenceException("String value to be parsed cannot be empty.");
				}
				if (trimSpace)
				{
					// Only the returned value is trimmed, so "  abc  " becomes "abc". With
					// AllowEmpty and TrimSpace both true, "   " comes back as "".
					result = val.Trim();
				}
			}
			return result;
		}
	}
}
