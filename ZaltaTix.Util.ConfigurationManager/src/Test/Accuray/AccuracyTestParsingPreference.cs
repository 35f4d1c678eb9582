using System;
using NUnit.Framework;
namespace ZaltaTix.Util.ConfigurationManager.Test.Accuray
{
	/// <summary>
	/// AccuracyTestParsingPreference.
	/// </summary>
	/// <version>1.0</version>
	[TestFixture]
	public class AccuracyTestParsingPreference
	{
		/// <summary>
		/// Represents the ParsingPreference used.
		/// </summary>
		private ParsingPreference preference = null;

		/// <summary>
		/// Setups the TestEnvironment.
		/// </summary>
		[SetUp]
		public void SetUp()
		{
			// A new instance per test stops flag settings from one test leaking into the next.
			preference = new ParsingPreference();
		}

		/// <summary>
		/// Parses the string value with null allowed.
		/// </summary>
		[Test]
		public void TestParseAllowNull()
		{
			// AllowNull is already true by default. It is set here so the test does not depend on
			// that default.
			preference.AllowNull = true;
			Assert.IsNull(preference.Parse(null));
		}

		/// <summary>
		/// Parses the string value with Empty String allowed.
		/// </summary>
		[Test]
		public void TestParseAllowEmpty()
		{
			preference.AllowEmpty = true;
			Assert.AreEqual("", preference.Parse(""), "Parse empty string");
		}

		/// <summary>
		/// Parses with trimming space.
		/// </summary>
		[Test]
		public void TestParseTrimSpace()
		{
			preference.TrimSpace = true;
			// Only the outer spaces are removed. Inner text stays as it is.
			Assert.AreEqual("abc", preference.Parse("    abc    "));
		}
		
		/// <summary>
		/// Parses with mutiple options enabled.
		/// </summary>
		[Test]
		public void TestParse()
		{
			preference.AllowNull = true;
			preference.AllowEmpty = true;
			preference.TrimSpace = true;
			Assert.IsNull(preference.Parse(null));
			// "" passes because AllowEmpty is true, and trimming leaves it as "".
			Assert.AreEqual("", preference.Parse(""), "Parse empty string");
			Assert.AreEqual("abc", preference.Parse("    abc    "));
		}
	}
}
