using System;
using NUnit.Framework;
namespace ZaltaTix.Util.ConfigurationManager.FailureTests
{
	/// <summary>
	/// Test fixture for DefaultStringConverter class.
	/// </summary>
	[TestFixture]
	public class StringConverterFailureTests
	{
		/// <summary>
		/// A default DefaultStringConverter instance.
		/// </summary>
		IStringConverter converter = DefaultStringConverter.Instance;

		/// <summary>
		/// Test method for Convert(string,Type).
		/// It tests the case of Convert(string,Type) when value is null.
		/// </summary>
		[Test]
		[ExpectedException(typeof(ArgumentNullException))]
		public void ConvertNullValue()
		{
			// A null value must throw an ArgumentNullException before any parsing is attempted.
			converter.Convert(null, typeof(int));
		}
		/// <summary>
		/// Test method for Convert(string,Type).
		/// It tests the case of Convert(string,Type) when value is an empty string.
		/// </summary>
		[Test]
		[ExpectedException(typeof(ArgumentException))]
		public void ConvertEmptyValue()
		{
			// An empty string is rejected with an ArgumentException, not treated as a failed
			// parse.
			converter.Convert(string.Empty, typeof(int));
		}
		/// <summary>
		/// Test method for Convert(string,Type).
		/// It tests the case of Convert(string,Type) when type is null.
		/// </summary>
		[Test]
		[ExpectedException(typeof(ArgumentNullException))]
		public void ConvertNullType()
		{
			// A null target type is rejected just like a null value.
			converter.Convert("12", null);
		}
		
		/// <summary>
		/// Test method for Convert(string,Type).
		/// It tests the case of Convert(string,Type) when value is not an Int32 string.
		/// </summary>
		[Test]
		[ExpectedException(typeof(NotSupportedException))]
		public void ConvertIncompatibleType1()
		{
			// A failed parse is reported as a NotSupportedException, not a FormatException.
			converter.Convert("twelve", typeof(int));
		}
		/// <summary>
		/// Test method for Convert(string,Type).
		/// It tests the case of Convert(string,Type) when value is not an DateTime string.
		/// </summary>
		[Test]
		[ExpectedException(typeof(NotSupportedException))]
		public void ConvertIncompatibleType2()
		{
			// Words like "today" are not accepted as dates, so only formatted date strings
			// convert.
			converter.Convert("today", typeof(DateTime));
		}
		/// <summary>
		/// Test method for Convert(string,Type).
		/// It tests the case of Convert(string,Type) when value is not an Int32 string.
		/// </summary>
		[Test]
		[ExpectedException(typeof(NotSupportedException))]
		public void ConvertIncompatibleType3()
		{
			// A decimal string does not round or truncate to an int but fails like any other bad
			// input.
			converter.Convert("12.4", typeof(int));
		}
	}	
}
