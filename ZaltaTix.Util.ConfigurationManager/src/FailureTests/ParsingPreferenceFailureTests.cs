using NUnit.Framework;
namespace ZaltaTix.Util.ConfigurationManager.FailureTests
{
	/// <summary>
	/// Test fixture for ParsingPreference class.
	/// </summary>
	[TestFixture]
	public class ParsingPreferenceFailureTests
	{
		/// <summary>
		/// Test method for ParsingPreference.Parse(string)
		/// For failure - ParsingPreference will not be able to parse a string into array as Null is not accepted
		/// </summary>
		[Test]
		[ExpectedException(typeof(ParsingPreferenceException))]
		public void ParseNull()
		{
			// A fresh preference is used so only the flag set here affects the result.
			ParsingPreference p = new ParsingPreference();
			p.AllowNull = false;
			// With AllowNull off, a null input must throw instead of returning an array.
			p.Parse(null);
		}
		
		/// <summary>
		/// Test method for ParsingPreference.Parse(string)
		/// For failure - ParsingPreference will not be able to parse a string into array as Empty is not accepted
		/// </summary>
		[Test]
		[ExpectedException(typeof(ParsingPreferenceException))]
		public void ParseEmpty()
		{
			ParsingPreference p = new ParsingPreference();
			p.AllowEmpty = false;
			// An empty string is rejected on its own rule, separate from the null rule above.
			p.Parse(string.Empty);
		}
	}	
}
