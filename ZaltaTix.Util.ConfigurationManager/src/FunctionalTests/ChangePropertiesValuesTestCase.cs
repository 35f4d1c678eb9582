using System;
using NUnit.Framework;


namespace ZaltaTix.Util.ConfigurationManager.FunctionalTests 
{
  /// <summary>
  /// The functional tests for the ConfigManager comp.Tests the changing value functionality.
  /// </summary>
  [TestFixture]
  public class ChangePropertiesValuesTestCase {


    /// <summary>
    /// The ConfigManager.
    /// </summary>
    private ConfigManager cm = null;

    /// <summary>
    /// Sets up the unit test. The instance of ConfigManager is obtained
    /// before each unit test case. 
    /// </summary>
    [SetUp]public void SetUp() {
      // There is no Clear in TearDown, so each test must remove the file it loaded itself, or the
      // next LoadFile of the same file may clash.
      cm = ConfigManager.GetInstance();
    }

    /// <summary>
    /// Tears down the unit test. Nothing is done
    /// after each unit test case.
    /// </summary>
    [TearDown]public void TearDown() {
    }

    /// <summary>
    /// <p>
    /// Tests ConfigManager.SetValue to work properly. The PropertyValue is verified using the 
    /// GetValue method. To verify the updated property value, GetValues is used.
    /// </p>
    /// <p>
    /// Check the number of value elements returned.
    /// </p>
    /// <p>
    /// These three methods should be tested together because they depend on one 
    /// another to accomplish a unit test.
    /// </p> 
    /// </summary>
    [Test]public void TestSetValue() {
	  Assertion.AssertNotNull(cm);
      // The fixture expects section1.prop1 in test.ini to start with the single value value1.
      ConfigFile cf = cm.LoadFile("../../test_files/test.ini");
      String val = cm.GetValue("section1", "prop1");
      Assertion.Assert(val != null && val.Equals("value1"));
      // SetValue replaces the whole value list, so GetValues afterwards returns exactly one
      // element.
      Assertion.Assert(cm.SetValue("section1", "prop1", "newvalue"));
      val = cm.GetValue("section1", "prop1");
      Assertion.Assert(val != null && val.Equals("newvalue"));
      String[] vals
        = cm.GetValues("section1", "prop1");
      Assertion.Assert(vals != null && vals.Length == 1);
      Assertion.Assert(vals[0].Equals("newvalue"));
	  // If an assertion above fails, this line is skipped, the file stays loaded in the shared
	  // manager, and later tests that load test.ini may fail.
	  cm.RemoveFile("../../test_files/test.ini");
    }

    /// <summary>
    /// <p>
    /// Tests ConfigManager.SetValues to work properly. The Property Values are verified using
    /// GetValues. 
    /// </p>
    /// <p>
    /// To verify the updated property value, GetValues is used.
    /// </p>
    /// <p>
    /// Check the number of value elements returned.
    /// </p>
    /// <p>
    /// These three methods should be tested together because they depend on one 
    /// another to accomplish a unit test.
    /// </p> 
    /// </summary>
    [Test]public void TestSetValues() {
	  Assertion.AssertNotNull(cm);
      ConfigFile cf = cm.LoadFile("../../test_files/test.ini");
      String[] vals = cm.GetValues("section1", "prop1");
      Assertion.Assert(vals != null && vals.Length == 1);
      Assertion.Assert(vals[0].Equals("value1"));
      // SetValues keeps the order of the array, as the index checks below depend on.
      Assertion.Assert(cm.SetValues("section1", "prop1", new String[] {"newvalue1", "newvalue2"}));
      vals = cm.GetValues("section1", "prop1");
      Assertion.Assert(vals != null && vals.Length == 2);
      Assertion.Assert(vals[0].Equals("newvalue1") && vals[1].Equals("newvalue2"));
      cm.RemoveFile("../../test_files/test.ini");

    }

  }
}
