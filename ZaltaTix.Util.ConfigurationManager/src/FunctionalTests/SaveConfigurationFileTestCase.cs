/*
 * Round-trips a changed value through a saved copy of test.ini, once in ini form and once in xml
 * form. Each test loads test.ini, changes section1/prop1 in memory and writes the result to a temp
 * file with SaveFileTo. It then unloads the source, reloads the temp file and checks that the new
 * value survived. A second SaveFile and reload repeat the check on the temp file itself. Both
 * tests start by expecting "value1" from test.ini, so changes are saved only to the temp files,
 * which TearDown deletes.
 */
using System;
using NUnit.Framework;
using ZaltaTix.Util.ConfigurationManager;
using System.IO;

namespace ZaltaTix.Util.ConfigurationManager.FunctionalTests
{
	/// <summary>
	/// Test save configuration file.
	/// </summary>
	[TestFixture]
	public class SaveConfigurationFileTestCase
	{
		private ConfigManager cm = null;

		[SetUp]
		public void SetUp()
		{
			cm = ConfigManager.GetInstance();
		}

		[TearDown]
		public void TearDown()
		{
			// TearDown runs after each test even when it fails, so no test starts with a temp file
			// left over from an earlier one.
			File.Delete(@"../../test_files/testtemp.ini");
			File.Delete(@"../../test_files/testtemp.xml");
		}

		/// <summary>
		/// Save to "testtemp.ini" file.
		/// </summary>
		[Test]
		public void TestSaveToIni()
		{
			Assertion.AssertNotNull(cm);

			ConfigFile file = cm.LoadFile(@"../../test_files/test.ini");
			string value = cm.GetValue("section1", "prop1");
			Assertion.Assert(value != null && value.Equals("value1"));

			// After SetValue, GetValues is expected to return exactly one entry, the new value.
			Assertion.Assert(cm.SetValue("section1", "prop1", "newvalue"));
			value = cm.GetValue("section1", "prop1");
			Assertion.Assert(value != null && value.Equals("newvalue"));

			string[] values = cm.GetValues("section1", "prop1");
			Assertion.Assert(values != null && values.Length == 1);
			Assertion.Assert(values[0].Equals("newvalue"));

			// Writes the changed in-memory content to testtemp.ini, while test.ini on disk keeps
			// "value1".
			cm.SaveFileTo(@"../../test_files/test.ini", @"../../test_files/testtemp.ini");
			cm.RemoveFile(@"../../test_files/test.ini");
			// Once RemoveFile has run the key is gone, which proves that the later reads come from
			// the saved file and not from memory.
			Assertion.AssertNull(cm.GetValue("section1", "prop1"));

			file = cm.LoadFile(@"../../test_files/testtemp.ini");
			value = cm.GetValue("section1", "prop1");
			Assertion.Assert(value != null && value.Equals("newvalue"));
			values = cm.GetValues("section1", "prop1");
			Assertion.Assert(values != null && values.Length == 1);
			Assertion.Assert(values[0].Equals("newvalue"));

			// SaveFile writes testtemp.ini back to its own path before the file is unloaded and
			// reloaded.
			cm.SaveFile(@"../../test_files/testtemp.ini");
			cm.RemoveFile(@"../../test_files/testtemp.ini");
			Assertion.AssertNull(cm.GetValue("section1", "prop1"));

			// ReloadFile is called on a file the manager no longer holds; the xml test uses
			// LoadFile at this step.
			cm.ReloadFile(@"../../test_files/testtemp.ini");
			value = cm.GetValue("section1", "prop1");
			Assertion.Assert(value != null && value.Equals("newvalue"));
			values = cm.GetValues("section1", "prop1");
			Assertion.Assert(values != null && values.Length == 1);
			Assertion.Assert(values[0].Equals("newvalue"));

			cm.RemoveFile(@"../../test_files/testtemp.ini");
		}

		/// <summary>
		/// Save to "testtemp.xml" file.
		/// </summary>
		[Test]
		public void TestSaveToXml()
		{
			Assertion.AssertNotNull(cm);

			ConfigFile file = cm.LoadFile(@"../../test_files/test.ini");
			string value = cm.GetValue("section1", "prop1");
			Assertion.Assert(value != null && value.Equals("value1"));

			Assertion.Assert(cm.SetValue("section1", "prop1", "newvalue"));
			value = cm.GetValue("section1", "prop1");
			Assertion.Assert(value != null && value.Equals("newvalue"));

			string[] values = cm.GetValues("section1", "prop1");
			Assertion.Assert(values != null && values.Length == 1);
			Assertion.Assert(values[0].Equals("newvalue"));

			// Only the target's extension differs from the ini test, and the reload below expects
			// the same section and value from the xml file.
			cm.SaveFileTo(@"../../test_files/test.ini", @"../../test_files/testtemp.xml");
			cm.RemoveFile(@"../../test_files/test.ini");
			Assertion.AssertNull(cm.GetValue("section1", "prop1"));

			file = cm.LoadFile(@"../../test_files/testtemp.xml");
			value = cm.GetValue("section1", "prop1");
			Assertion.Assert(value != null && value.Equals("newvalue"));
			values = cm.GetValues("section1", "prop1");
			Assertion.Assert(values != null && values.Length == 1);
			Assertion.Assert(values[0].Equals("newvalue"));

			cm.SaveFile(@"../../test_files/testtemp.xml");
			cm.RemoveFile(@"../../test_files/testtemp.xml");
			Assertion.AssertNull(cm.GetValue("section1", "prop1"));

			file = cm.LoadFile(@"../../test_files/testtemp.xml");
			value = cm.GetValue("section1", "prop1");
			Assertion.Assert(value != null && value.Equals("newvalue"));
			values = cm.GetValues("section1", "prop1");
			Assertion.Assert(values != null && values.Length == 1);
			Assertion.Assert(values[0].Equals("newvalue"));

			cm.RemoveFile(@"../../test_files/testtemp.xml");
		}
	}
}
