using System;
using NUnit.Framework;
namespace ZaltaTix.Util.ConfigurationManager.Test.Accuray
{
	public class Person
	{
		string name = "";
		public Person(string name)
		{
			this.name = name;
		}
		public override string ToString()
		{
			return name;
		}
	}
	/// <summary>
	/// AccuracyTestDefaultStringConverter.
	/// </summary>
	/// <version>1.0</version>
	[TestFixture]
	public class AccuracyTestDefaultStringConverter
	{
		/// <summary>
		/// Color labels.
		/// </summary>
		private enum Color
		{
			/// <summary>
			/// The test converts by the name "Blue", so these numbers play no part in it.
			/// </summary>
			Red = 1,
			Green = 2,
			Blue = 3,
			Orange = 4
		}
		/// <summary>
		/// Represents the DefaultStringConverter instance.
		/// </summary>
		private DefaultStringConverter converter = null;

		/// <summary>
		/// Setups the TestEnvironment.
		/// </summary>
		[SetUp]
		public void SetUp()
		{
			// Instance is shared, so every test uses the same converter object.
			converter = DefaultStringConverter.Instance;
		}

		/// <summary>
		/// Converts the string value to primitive types.
		/// </summary>
		[Test]
		public void TestConvertPrimitiveType()
		{
			// Leading zeros and surrounding spaces must be accepted. "00000000" gives 0 and " 123
			// " gives 123.
			Assert.AreEqual(0, converter.Convert("00000000", typeof(int)), "Convert string to Integer 0");
			Assert.AreEqual(-123456789, converter.Convert(" -123456789  ", typeof(int)), "Convert to Integer -123456789");
			Assert.AreEqual(123, converter.Convert(" 123 ", typeof(int)), "Convert 123 to integer 123");
			Assert.AreEqual("123", converter.Convert("123", typeof(string)), "Convert 123 to string itself");
			Assert.AreEqual(123L, converter.Convert("123", typeof(long)), "Convert  123 to long");
			Assert.AreEqual(123.4F, converter.Convert("123.4", typeof(float)), "Convert to float 123.4");
			Assert.AreEqual('a', converter.Convert("a", typeof(char)), "Convert to char a");
		}
		/// <summary>
		/// Converts the string value to enum type.
		/// </summary>
		[Test]
		public void TestConvertEnumType()
		{
			Assert.AreEqual(Color.Blue, (Color) converter.Convert("Blue", typeof(Color)), "Convert to an enum");
		}
	}
}
