/*
 * NUnit failure tests for the configuration manager's public API. Each test calls one overload of
 * CreateInstance, GetValue, GetValues or a typed numeric getter with a null argument, an empty
 * string, a stored value naming an incompatible type, or text that cannot be parsed, and it passes
 * only if that call throws the exception named in its attribute. Every test goes through one
 * shared manager instance. A test file is loaded into it once before the tests run and removed
 * once after they finish. Tests that call SetValue write to the same namespace and property that
 * the other tests query.
 */
#region Using
using System;
using NUnit.Framework;

using ZaltaTix.Util.ConfigurationManager;
#endregion

namespace ZaltaTix.Util.ConfigurationManager.FailureTests
{
	/// <summary>
	/// NUnit 2-style fixture: ExpectedException checks the exact exception type, so a derived type
	/// such as ArgumentNullException does not satisfy a test that expects ArgumentException.
	/// </summary>
	[TestFixture]
	public class ConfigManagerV2FailureTests
	{
		/// <summary>
		/// Taken from the static GetInstance accessor when the fixture object is built, then shared
		/// by the setup, the teardown and every test.
		/// </summary>
		private ConfigManager cm = ConfigManager.GetInstance();

		/// <summary>
		/// Relative path, used both to load and to remove the file, so the two calls must receive
		/// the same string for the teardown to match the setup.
		/// </summary>
		private const string FILE = "../../test_files/failure_v2.xml";
		/// <summary>
		/// Equal to this fixture's full type name and used as the configuration namespace for every
		/// lookup and write below.
		/// </summary>
		private const string NAMESPACE = "ZaltaTix.Util.ConfigurationManager.FailureTests.ConfigManagerV2FailureTests";
		/// <summary>
		/// Property name shared by all tests; the SetValue calls below overwrite whatever value is
		/// stored under it.
		/// </summary>
		private const string PROPERTY = "prop_name";
		/// <summary>
		/// Assembly name passed to the CreateInstance overloads that take an assembly string, so
		/// the type named by the property is looked up there.
		/// </summary>
		private const string ASSEMBLY = "Mscorlib";

		/// <summary>
		/// Runs once before any test in the fixture, so the property lookups below run against a
		/// manager that already holds the test file.
		/// </summary>
		[TestFixtureSetUp]
		public void LoadFile()
		{
			cm.LoadFile(FILE);
		}

		/// <summary>
		/// Runs once after all tests and removes the file the setup loaded.
		/// </summary>
		[TestFixtureTearDown]
		public void UnloadFile()
		{
			cm.RemoveFile(FILE);
		}

		#region CreateInstance 1
		/// <summary>
		/// First CreateInstance overload (namespace, property, expected type); the next five tests
		/// pass a null or empty value for one argument at a time, and the last stores a type name
		/// that does not match.
		/// </summary>
		[Test][ExpectedException(typeof(ArgumentNullException))]
		public void CreateInstance1_NullNamespace()
		{
			cm.CreateInstance(null, PROPERTY, typeof(string));
		}

		[Test][ExpectedException(typeof(ArgumentNullException))]
		public void CreateInstance1_NullProperty()
		{
			cm.CreateInstance(NAMESPACE, null, typeof(string));
		}

		[Test][ExpectedException(typeof(ArgumentNullException))]
		public void CreateInstance1_NullType()
		{
			// The cast to Type picks this overload for a bare null; an uncast null would leave the
			// call's overload open.
			cm.CreateInstance(NAMESPACE, PROPERTY, (Type) null);
		}

		/// <summary>
		/// An empty string is a distinct case from null: the test expects plain ArgumentException,
		/// not ArgumentNullException.
		/// </summary>
		[Test][ExpectedException(typeof(ArgumentException))]
		public void CreateInstance1_EmptyNamespace()
		{
			cm.CreateInstance("", PROPERTY, typeof(string));
		}

		[Test][ExpectedException(typeof(ArgumentException))]
		public void CreateInstance1_EmptyProperty()
		{
			cm.CreateInstance(NAMESPACE, "", typeof(string));
		}

		/// <summary>
		/// The value is set inside the test, so the result does not depend on what the loaded file
		/// holds for this property.
		/// </summary>
		[Test][ExpectedException(typeof(InstanceCreationException))]
		public void CreateInstance1_IncompatibleType()
		{
			// The property now names System.Int32 while string is requested, so the test expects
			// InstanceCreationException and not an argument exception.
			cm.SetValue(NAMESPACE, PROPERTY, "System.Int32");
			cm.CreateInstance(NAMESPACE, PROPERTY, typeof(string));
		}
		#endregion

		#region CreateInstance 2
		/// <summary>
		/// Second overload adds a constructor argument array; new object[1] is a one-element array
		/// holding null, used only so the array itself is not null.
		/// </summary>
		[Test][ExpectedException(typeof(ArgumentNullException))]
		public void CreateInstance2_NullNamespace()
		{
			cm.CreateInstance(null, PROPERTY, new object[1], typeof(string));
		}

		[Test][ExpectedException(typeof(ArgumentNullException))]
		public void CreateInstance2_NullProperty()
		{
			cm.CreateInstance(NAMESPACE, null, new object[1], typeof(string));
		}

		[Test][ExpectedException(typeof(ArgumentNullException))]
		public void CreateInstance2_NullArgs()
		{
			// The cast to object[] is what makes the null reach the argument array parameter and
			// not some other parameter.
			cm.CreateInstance(NAMESPACE, PROPERTY, (object[]) null, typeof(string));
		}

		[Test][ExpectedException(typeof(ArgumentNullException))]
		public void CreateInstance2_NullType()
		{
			cm.CreateInstance(NAMESPACE, PROPERTY, new object[1], (Type) null);
		}

		[Test][ExpectedException(typeof(ArgumentException))]
		public void CreateInstance2_EmptyNamespace()
		{
			cm.CreateInstance("", PROPERTY, new object[1], typeof(string));
		}

		[Test][ExpectedException(typeof(ArgumentException))]
		public void CreateInstance2_EmptyProperty()
		{
			cm.CreateInstance(NAMESPACE, "", new object[1], typeof(string));
		}

		[Test][ExpectedException(typeof(InstanceCreationException))]
		public void CreateInstance2_IncompatibleType()
		{
			cm.SetValue(NAMESPACE, PROPERTY, "System.Int32");
			cm.CreateInstance(NAMESPACE, PROPERTY, new object[1], typeof(string));
		}
		#endregion
 
		#region CreateInstance 3
		/// <summary>
		/// Third overload takes an assembly name in place of the argument array; besides the usual
		/// cases, null and empty assembly names are checked too.
		/// </summary>
		[Test][ExpectedException(typeof(ArgumentNullException))]
		public void CreateInstance3_NullNamespace()
		{
			cm.CreateInstance(null, PROPERTY, ASSEMBLY, typeof(string));
		}

		[Test][ExpectedException(typeof(ArgumentNullException))]
		public void CreateInstance3_NullProperty()
		{
			cm.CreateInstance(NAMESPACE, null, ASSEMBLY, typeof(string));
		}

		[Test][ExpectedException(typeof(ArgumentNullException))]
		public void CreateInstance3_NullAssembly()
		{
			// The cast to string steers the null into the assembly parameter of this overload.
			cm.CreateInstance(NAMESPACE, PROPERTY, (string) null, typeof(string));
		}

		[Test][ExpectedException(typeof(ArgumentNullException))]
		public void CreateInstance3_NullType()
		{
			cm.CreateInstance(NAMESPACE, PROPERTY, ASSEMBLY, (Type) null);
		}

		[Test][ExpectedException(typeof(ArgumentException))]
		public void CreateInstance3_EmptyNamespace()
		{
			cm.CreateInstance("", PROPERTY, ASSEMBLY, typeof(string));
		}

		[Test][ExpectedException(typeof(ArgumentException))]
		public void CreateInstance3_EmptyProperty()
		{
			cm.CreateInstance(NAMESPACE, "", ASSEMBLY, typeof(string));
		}

		[Test][ExpectedException(typeof(ArgumentException))]
		public void CreateInstance3_EmptyAssembly()
		{
			// An empty assembly name must throw ArgumentException, the same rule as for an empty
			// namespace or property.
			cm.CreateInstance(NAMESPACE, PROPERTY, "", typeof(string));
		}
		[Test][ExpectedException(typeof(InstanceCreationException))]
		public void CreateInstance3_IncompatibleType()
		{
			cm.SetValue(NAMESPACE, PROPERTY, "System.Int32");
			cm.CreateInstance(NAMESPACE, PROPERTY, ASSEMBLY, typeof(string));
		}
		#endregion
 
		#region CreateInstance 4
		/// <summary>
		/// Fourth overload takes both an assembly name and an argument array, so each of its five
		/// arguments gets a null test.
		/// </summary>
		[Test][ExpectedException(typeof(ArgumentNullException))]
		public void CreateInstance4_NullNamespace()
		{
			cm.CreateInstance(null, PROPERTY, ASSEMBLY, new object[1], typeof(string));
		}

		[Test][ExpectedException(typeof(ArgumentNullException))]
		public void CreateInstance4_NullProperty()
		{
			cm.CreateInstance(NAMESPACE, null, ASSEMBLY, new object[1], typeof(string));
		}

		[Test][ExpectedException(typeof(ArgumentNullException))]
		public void CreateInstance4_NullAssembly()
		{
			// A bare null reaches the assembly parameter here; the call compiles as written with
			// no cast.
			cm.CreateInstance(NAMESPACE, PROPERTY, null, new object[1], typeof(string));
		}

		[Test][ExpectedException(typeof(ArgumentNullException))]
		public void CreateInstance4_NullArgs()
		{
			cm.CreateInstance(NAMESPACE, PROPERTY, ASSEMBLY, (object[]) null, typeof(string));
		}

		[Test][ExpectedException(typeof(ArgumentNullException))]
		public void CreateInstance4_NullType()
		{
			cm.CreateInstance(NAMESPACE, PROPERTY, ASSEMBLY, new object[1], (Type) null);
		}

		[Test][ExpectedException(typeof(ArgumentException))]
		public void CreateInstance4_EmptyNamespace()
		{
			cm.CreateInstance("", PROPERTY, ASSEMBLY, new object[1], typeof(string));
		}

		[Test][ExpectedException(typeof(ArgumentException))]
		public void CreateInstance4_EmptyProperty()
		{
			cm.CreateInstance(NAMESPACE, "", ASSEMBLY, new object[1], typeof(string));
		}

		[Test][ExpectedException(typeof(ArgumentException))]
		public void CreateInstance4_EmptyAssembly()
		{
			cm.CreateInstance(NAMESPACE, PROPERTY, "", new object[1], typeof(string));
		}
		[Test][ExpectedException(typeof(InstanceCreationException))]
		public void CreateInstance4_IncompatibleType()
		{
			cm.SetValue(NAMESPACE, PROPERTY, "System.Int32");
			cm.CreateInstance(NAMESPACE, PROPERTY, ASSEMBLY, new object[1], typeof(string));
		}
		#endregion

		#region GetValue 1
		/// <summary>
		/// GetValue with a parsing preference; new ParsingPreference() is built only so that
		/// argument is not null.
		/// </summary>
		[Test][ExpectedException(typeof(ArgumentNullException))]
		public void GetValue1_NullNamespace()
		{
			cm.GetValue(null, PROPERTY, new ParsingPreference());
		}

		[Test][ExpectedException(typeof(ArgumentNullException))]
		public void GetValue1_NullProperty()
		{
			cm.GetValue(NAMESPACE, null, new ParsingPreference());
		}

		[Test][ExpectedException(typeof(ArgumentNullException))]
		public void GetValue1_NullPreference()
		{
			// The cast to IParsingPreference picks this overload and not the Type-based one for
			// the null.
			cm.GetValue(NAMESPACE, PROPERTY, (IParsingPreference) null);
		}

		[Test][ExpectedException(typeof(ArgumentException))]
		public void GetValue1_EmptyNamespace()
		{
			cm.GetValue("", PROPERTY, new ParsingPreference());
		}

		[Test][ExpectedException(typeof(ArgumentException))]
		public void GetValue1_EmptyProperty()
		{
			cm.GetValue(NAMESPACE, "", new ParsingPreference());
		}
		#endregion

		#region GetValues 1
		/// <summary>
		/// GetValues mirrors GetValue, and the tests expect the same argument exceptions for the
		/// same inputs.
		/// </summary>
		[Test][ExpectedException(typeof(ArgumentNullException))]
		public void GetValues1_NullNamespace()
		{
			cm.GetValues(null, PROPERTY, new ParsingPreference());
		}

		[Test][ExpectedException(typeof(ArgumentNullException))]
		public void GetValues1_NullProperty()
		{
			cm.GetValues(NAMESPACE, null, new ParsingPreference());
		}

		[Test][ExpectedException(typeof(ArgumentNullException))]
		public void GetValues1_NullPreference()
		{
			cm.GetValues(NAMESPACE, PROPERTY, (IParsingPreference) null);
		}

		[Test][ExpectedException(typeof(ArgumentException))]
		public void GetValues1_EmptyNamespace()
		{
			cm.GetValues("", PROPERTY, new ParsingPreference());
		}

		[Test][ExpectedException(typeof(ArgumentException))]
		public void GetValues1_EmptyProperty()
		{
			cm.GetValues(NAMESPACE, "", new ParsingPreference());
		}
		#endregion

		#region GetValue 2
		/// <summary>
		/// GetValue with a target Type in place of a parsing preference.
		/// </summary>
		[Test][ExpectedException(typeof(ArgumentNullException))]
		public void GetValue2_NullNamespace()
		{
			cm.GetValue(null, PROPERTY, typeof(string));
		}

		[Test][ExpectedException(typeof(ArgumentNullException))]
		public void GetValue2_NullProperty()
		{
			cm.GetValue(NAMESPACE, null, typeof(string));
		}

		[Test][ExpectedException(typeof(ArgumentNullException))]
		public void GetValue2_NullType()
		{
			// The cast to Type separates this call from the parsing-preference overload, which
			// also takes three arguments.
			cm.GetValue(NAMESPACE, PROPERTY, (Type) null);
		}

		[Test][ExpectedException(typeof(ArgumentException))]
		public void GetValue2_EmptyNamespace()
		{
			cm.GetValue("", PROPERTY, typeof(string));
		}

		[Test][ExpectedException(typeof(ArgumentException))]
		public void GetValue2_EmptyProperty()
		{
			cm.GetValue(NAMESPACE, "", typeof(string));
		}
		#endregion

		#region GetValues 2
		[Test][ExpectedException(typeof(ArgumentNullException))]
		public void GetValues2_NullNamespace()
		{
			cm.GetValues(null, PROPERTY, typeof(string));
		}

		[Test][ExpectedException(typeof(ArgumentNullException))]
		public void GetValues2_NullProperty()
		{
			cm.GetValues(NAMESPACE, null, typeof(string));
		}

		[Test][ExpectedException(typeof(ArgumentNullException))]
		public void GetValues2_NullType()
		{
			cm.GetValues(NAMESPACE, PROPERTY, (Type) null);
		}

		[Test][ExpectedException(typeof(ArgumentException))]
		public void GetValues2_EmptyNamespace()
		{
			cm.GetValues("", PROPERTY, typeof(string));
		}

		[Test][ExpectedException(typeof(ArgumentException))]
		public void GetValues2_EmptyProperty()
		{
			cm.GetValues(NAMESPACE, "", typeof(string));
		}
		#endregion

		#region GetValue 3
		/// <summary>
		/// This overload takes both a target Type and a string converter;
		/// DefaultStringConverter.Instance is passed only so the converter is not null.
		/// </summary>
		[Test][ExpectedException(typeof(ArgumentNullException))]
		public void GetValue3_NullNamespace()
		{
			cm.GetValue(null, PROPERTY, typeof(string), DefaultStringConverter.Instance);
		}

		[Test][ExpectedException(typeof(ArgumentNullException))]
		public void GetValue3_NullProperty()
		{
			cm.GetValue(NAMESPACE, null, typeof(string), DefaultStringConverter.Instance);
		}

		[Test][ExpectedException(typeof(ArgumentNullException))]
		public void GetValue3_NullType()
		{
			cm.GetValue(NAMESPACE, PROPERTY, (Type) null, DefaultStringConverter.Instance);
		}

		[Test][ExpectedException(typeof(ArgumentNullException))]
		public void GetValue3_NullConverter()
		{
			// Null converter with valid other arguments; the cast to IStringConverter names the
			// parameter that gets the null.
			cm.GetValue(NAMESPACE, PROPERTY, typeof(string), (IStringConverter) null);
		}

		[Test][ExpectedException(typeof(ArgumentException))]
		public void GetValue3_EmptyNamespace()
		{
			cm.GetValue("", PROPERTY, typeof(string), DefaultStringConverter.Instance);
		}

		[Test][ExpectedException(typeof(ArgumentException))]
		public void GetValue3_EmptyProperty()
		{
			cm.GetValue(NAMESPACE, "", typeof(string), DefaultStringConverter.Instance);
		}
		#endregion

		#region GetValues 3
		/// <summary>
		/// List version of the converter overload, checked with the same six null and empty cases.
		/// </summary>
		[Test][ExpectedException(typeof(ArgumentNullException))]
		public void GetValues3_NullNamespace()
		{
			cm.GetValues(null, PROPERTY, typeof(string), DefaultStringConverter.Instance);
		}

		[Test][ExpectedException(typeof(ArgumentNullException))]
		public void GetValues3_NullProperty()
		{
			cm.GetValues(NAMESPACE, null, typeof(string), DefaultStringConverter.Instance);
		}

		[Test][ExpectedException(typeof(ArgumentNullException))]
		public void GetValues3_NullType()
		{
			cm.GetValues(NAMESPACE, PROPERTY, (Type) null, DefaultStringConverter.Instance);
		}

		[Test][ExpectedException(typeof(ArgumentNullException))]
		public void GetValues3_NullConverter()
		{
			cm.GetValues(NAMESPACE, PROPERTY, typeof(string), (IStringConverter) null);
		}

		[Test][ExpectedException(typeof(ArgumentException))]
		public void GetValues3_EmptyNamespace()
		{
			cm.GetValues("", PROPERTY, typeof(string), DefaultStringConverter.Instance);
		}

		[Test][ExpectedException(typeof(ArgumentException))]
		public void GetValues3_EmptyProperty()
		{
			cm.GetValues(NAMESPACE, "", typeof(string), DefaultStringConverter.Instance);
		}
		#endregion

		#region GetIntValue
		/// <summary>
		/// The int getter takes only a namespace and a property, so its tests cover nulls, empty
		/// strings and unparsable text.
		/// </summary>
		[Test][ExpectedException(typeof(ArgumentNullException))]
		public void GetIntValue_NullNamespace()
		{
			cm.GetIntValue(null, PROPERTY);
		}

		[Test][ExpectedException(typeof(ArgumentNullException))]
		public void GetIntValue_NullProperty()
		{
			cm.GetIntValue(NAMESPACE, null);
		}

		[Test][ExpectedException(typeof(ArgumentException))]
		public void GetIntValue_EmptyNamespace()
		{
			cm.GetIntValue("", PROPERTY);
		}

		[Test][ExpectedException(typeof(ArgumentException))]
		public void GetIntValue_EmptyProperty()
		{
			cm.GetIntValue(NAMESPACE, "");
		}

		/// <summary>
		/// The test expects the parse failure to surface as FormatException rather than wrapped in
		/// another type.
		/// </summary>
		[Test][ExpectedException(typeof(FormatException))]
		public void GetIntValue_InvalidFormat()
		{
			// "twelve" is words, not digits, so parsing it as a number must fail.
			cm.SetValue(NAMESPACE, PROPERTY, "twelve");
			cm.GetIntValue(NAMESPACE, PROPERTY);
		}
		#endregion
		#region GetDoubleValue
		/// <summary>
		/// The double getter is checked the same way as the int getter, including the same
		/// unparsable text.
		/// </summary>
		[Test][ExpectedException(typeof(ArgumentNullException))]
		public void GetDoubleValue_NullNamespace()
		{
			cm.GetDoubleValue(null, PROPERTY);
		}

		[Test][ExpectedException(typeof(ArgumentNullException))]
		public void GetDoubleValue_NullProperty()
		{
			cm.GetDoubleValue(NAMESPACE, null);
		}

		[Test][ExpectedException(typeof(ArgumentException))]
		public void GetDoubleValue_EmptyNamespace()
		{
			cm.GetDoubleValue("", PROPERTY);
		}

		[Test][ExpectedException(typeof(ArgumentException))]
		public void GetDoubleValue_EmptyProperty()
		{
			cm.GetDoubleValue(NAMESPACE, "");
		}

		/// <summary>
		/// "twelve" is not a valid double either, so FormatException is expected here as well.
		/// </summary>
		[Test][ExpectedException(typeof(FormatException))]
		public void GetDoubleValue_InvalidFormat()
		{
			cm.SetValue(NAMESPACE, PROPERTY, "twelve");
			cm.GetDoubleValue(NAMESPACE, PROPERTY);
		}
		#endregion

		#region GetIntValues
		/// <summary>
		/// The int list getter has the same argument rules as the single-value int getter.
		/// </summary>
		[Test][ExpectedException(typeof(ArgumentNullException))]
		public void GetIntValues_NullNamespace()
		{
			cm.GetIntValues(null, PROPERTY);
		}

		[Test][ExpectedException(typeof(ArgumentNullException))]
		public void GetIntValues_NullProperty()
		{
			cm.GetIntValues(NAMESPACE, null);
		}

		[Test][ExpectedException(typeof(ArgumentException))]
		public void GetIntValues_EmptyNamespace()
		{
			cm.GetIntValues("", PROPERTY);
		}

		[Test][ExpectedException(typeof(ArgumentException))]
		public void GetIntValues_EmptyProperty()
		{
			cm.GetIntValues(NAMESPACE, "");
		}

		/// <summary>
		/// Even with a single stored value, the list getter must raise FormatException when that
		/// value does not parse as an int.
		/// </summary>
		[Test][ExpectedException(typeof(FormatException))]
		public void GetIntValues_InvalidFormat()
		{
			cm.SetValue(NAMESPACE, PROPERTY, "twelve");
			cm.GetIntValues(NAMESPACE, PROPERTY);
		}
		#endregion
		#region GetDoubleValues
		/// <summary>
		/// The double list getter completes the set and follows the same five cases as the other
		/// numeric getters.
		/// </summary>
		[Test][ExpectedException(typeof(ArgumentNullException))]
		public void GetDoubleValues_NullNamespace()
		{
			cm.GetDoubleValues(null, PROPERTY);
		}

		[Test][ExpectedException(typeof(ArgumentNullException))]
		public void GetDoubleValues_NullProperty()
		{
			cm.GetDoubleValues(NAMESPACE, null);
		}

		[Test][ExpectedException(typeof(ArgumentException))]
		public void GetDoubleValues_EmptyNamespace()
		{
			cm.GetDoubleValues("", PROPERTY);
		}

		[Test][ExpectedException(typeof(ArgumentException))]
		public void GetDoubleValues_EmptyProperty()
		{
			cm.GetDoubleValues(NAMESPACE, "");
		}

		/// <summary>
		/// The stored text is written just before the call, so this test does not depend on any
		/// earlier SetValue.
		/// </summary>
		[Test][ExpectedException(typeof(FormatException))]
		public void GetDoubleValues_InvalidFormat()
		{
			cm.SetValue(NAMESPACE, PROPERTY, "twelve");
			cm.GetDoubleValues(NAMESPACE, PROPERTY);
		}
		#endregion


	}
}
