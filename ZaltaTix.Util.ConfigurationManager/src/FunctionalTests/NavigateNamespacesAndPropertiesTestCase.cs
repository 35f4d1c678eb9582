/*
 * Checks that a ConfigManager exposes its configuration as namespaces and properties, both through
 * a loaded ConfigFile and through the manager itself. Each test gets the manager from
 * ConfigManager.GetInstance in SetUp. The manager-level tests expect it to already hold exactly
 * two namespaces, FunctionalTests1 and FunctionalTests2, where FunctionalTests1 has a single
 * property p1 with two values. The one test that loads test.ini removes it again at the end, so
 * its sections are not left in the manager for the other tests.
 */
using System;
using NUnit.Framework;
using ZaltaTix.Util.ConfigurationManager;

namespace ZaltaTix.Util.ConfigurationManager.FunctionalTests
{
	/// <summary>
	/// Test Namespaces and Properties navigation.
	/// </summary>
	[TestFixture]
	public class NavigateNamespacesAndPropertiesTestCase
	{
		/// <summary>
		/// This is set again before every test, but TearDown does nothing, so any state kept by the
		/// manager carries over from one test to the next.
		/// </summary>
		private ConfigManager cm = null;

		[SetUp]
		public void SetUp()
		{
			cm = ConfigManager.GetInstance();
		}

		[TearDown]
		public void TearDown()
		{
		}

		/// <summary>
		/// Test ConfigFile.Namespaces
		/// </summary>
		[Test]
		public void TestConfigFileNamespaces()
		{
			Assertion.AssertNotNull(cm);

			// The path is relative to the working directory of the test run.
			ConfigFile file = cm.LoadFile(@"../../test_files/test.ini");
			Namespace[] nsArray = file.Namespaces;

			Assertion.AssertNotNull(nsArray);
			// test.ini is expected to hold exactly two sections, returned in file order: section1,
			// then section2.
			Assertion.Assert(nsArray.Length == 2);
			Assertion.AssertNotNull(nsArray[0]);
			Assertion.AssertNotNull(nsArray[1]);
			Assertion.Assert(nsArray[0].Name.Equals("section1"));
			Assertion.Assert(nsArray[1].Name.Equals("section2"));

			// Unloads test.ini so that section1 and section2 are not counted among the manager's
			// namespaces in TestConfigManagerNamespaces.
			cm.RemoveFile(@"../../test_files/test.ini");
		}

		/// <summary>
		/// Test ConfigManager.Namespaces
		/// </summary>
		[Test]
		public void TestConfigManagerNamespaces()
		{
			Assertion.AssertNotNull(cm);

			Namespace[] nsArray = cm.Namespaces;

			Assertion.AssertNotNull(nsArray);
			// This passes only while no other file, such as test.ini, remains loaded in the
			// manager.
			Assertion.Assert(nsArray.Length == 2);
			Assertion.AssertNotNull(nsArray[0]);
			Assertion.AssertNotNull(nsArray[1]);
			Assertion.Assert(nsArray[0].Name.Equals("ZaltaTix.Util.ConfigurationManager.FunctionalTests1"));
			Assertion.Assert(nsArray[1].Name.Equals("ZaltaTix.Util.ConfigurationManager.FunctionalTests2"));
		}

		/// <summary>
		/// Test ConfigManager.GetNamespace
		/// </summary>
		[Test]
		public void TestConfigManagerGetNamespace()
		{
			Assertion.AssertNotNull(cm);

			Namespace ns1 = cm.GetNamespace("ZaltaTix.Util.ConfigurationManager.FunctionalTests1");
			Namespace ns2 = cm.GetNamespace("ZaltaTix.Util.ConfigurationManager.FunctionalTests2");

			Assertion.AssertNotNull(ns1);
			Assertion.AssertNotNull(ns2);
			Assertion.Assert(ns1.Name.Equals("ZaltaTix.Util.ConfigurationManager.FunctionalTests1"));
			Assertion.Assert(ns2.Name.Equals("ZaltaTix.Util.ConfigurationManager.FunctionalTests2"));
		}

		/// <summary>
		/// Test ConfigManager.GetProperty
		/// </summary>
		[Test]
		public void TestConfigManagerGetProperty()
		{
			Assertion.AssertNotNull(cm);

			Property prop1 = cm.GetProperty("ZaltaTix.Util.ConfigurationManager.FunctionalTests1", "p1");

			Assertion.AssertNotNull(prop1);
			Assertion.Assert(prop1.Name.Equals("p1"));
			Assertion.Assert(prop1.Value.Equals("v1"));
		}

		/// <summary>
		/// Test Namespace.Properties
		/// </summary>
		[Test]
		public void TestNamespaceProperties()
		{
			Assertion.AssertNotNull(cm);

			Namespace ns1 = cm.GetNamespace("ZaltaTix.Util.ConfigurationManager.FunctionalTests1");
			Assertion.AssertNotNull(ns1);

			Property[] propArray = ns1.Properties;
			Assertion.AssertNotNull(propArray);
			// FunctionalTests1 holds p1 and no other property.
			Assertion.Assert(propArray.Length == 1);
			Assertion.AssertNotNull(propArray[0]);
			Assertion.Assert(propArray[0].Value.Equals("v1"));
		}

		/// <summary>
		/// Test Namespace.GetProperty
		/// </summary>
		[Test]
		public void TestNamespaceGetProperty()
		{
			Assertion.AssertNotNull(cm);

			Namespace ns1 = cm.GetNamespace("ZaltaTix.Util.ConfigurationManager.FunctionalTests1");
			Assertion.AssertNotNull(ns1);

			Property prop1 = ns1.GetProperty("p1");
			Assertion.AssertNotNull(prop1);
			Assertion.Assert(prop1.Value.Equals("v1"));
		}

		/// <summary>
		/// Test Property.Name, Value and Values
		/// </summary>
		[Test]
		public void TestPropertyNameAndValue()
		{
			Assertion.AssertNotNull(cm);

			Property prop1 = cm.GetProperty("ZaltaTix.Util.ConfigurationManager.FunctionalTests1", "p1");
			Assertion.AssertNotNull(prop1);
			Assertion.Assert(prop1.Name.Equals("p1"));
			Assertion.Assert(prop1.Value.Equals("v1"));
			// p1 has two values, and Value is expected to be the first of them, "v1".
			Assertion.Assert(prop1.Values.Length == 2);
			Assertion.Assert(prop1.Values[0].Equals("v1"));
		}
	}
}
