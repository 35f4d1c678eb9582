using System;
using NUnit.Framework;

namespace ZaltaTix.Util.ConfigurationManager.FunctionalTests 
{
  /// <summary>
  /// The functional tests for the ConfigManager comp. Tests the getting property values
  /// functionality.
  /// </summary>
  [TestFixture]
  public class GetPropertiesValuesTestCase 
  {


    /// <summary>
    /// The ConfigManager.
    /// </summary>
    private ConfigManager cm = null;

    /// <summary>
    /// Sets up the unit test. The instance of ConfigManager is obtained
    /// before each unit test case. 
    /// </summary>
    [SetUp]public void SetUp() {
      // The shared instance keeps whatever other fixtures left loaded, since nothing here clears
      // it.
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
    /// Tests ConfigManager.GetValue to work properly. The value is passed back as a String
    /// for the first value of the Properties.
    /// </p>
    /// <p>
    /// Check that the the property value is not null and that it is the first property value.
    /// </p> 
    /// </summary>
    [Test]public void TestGetValue() {
      Assertion.AssertNotNull(cm);
      ConfigFile cf = cm.LoadFile("../../test_files/test.ini");
	  // GetValue returns only the first value, so a property with three values still gives value1.
	  String val = cm.GetValue("section1", "prop1");
      Assertion.AssertNotNull(val);
      Assertion.Assert(val.Equals("value1"));
      // prop2 holds two values, but the single-value read sees just the first.
      val = cm.GetValue("section1", "prop2");
      Assertion.AssertNotNull(val);
      Assertion.Assert(val.Equals("value1"));
      val = cm.GetValue("section1", "prop3");
      Assertion.AssertNotNull(val);
      Assertion.Assert(val.Equals("value1"));
      val = cm.GetValue("section2", "prop1");
      Assertion.AssertNotNull(val);
      Assertion.Assert(val.Equals("value1"));
      val = cm.GetValue("section2", "prop2");
      Assertion.AssertNotNull(val);
      Assertion.Assert(val.Equals("value1"));
      val = cm.GetValue("section2", "prop3");
      Assertion.AssertNotNull(val);
      Assertion.Assert(val.Equals("value1"));
      // The file is removed so the other fixtures can load test.ini again without a clash.
      cm.RemoveFile("../../test_files/test.ini");
    }

    /// <summary>
    /// <p>
    /// Tests ConfigManager.GetValues to work properly. The values are passed back as a String[]
    /// for all of the Values of the the Properties.
    /// </p>
    /// <p>
    /// Check that the the property value is not null and the that it is correct for each Property.
    /// </p> 
    /// </summary>
    [Test]public void TestGetValues() {
      Assertion.AssertNotNull(cm);
      ConfigFile cf = cm.LoadFile("../../test_files/test.ini");
	  // In test.ini, propN in each section holds N values, value1 through valueN, in file order.
	  String[] vals = cm.GetValues("section1", "prop1");
      Assertion.AssertNotNull(vals);
      Assertion.Assert(vals.Length == 1);
      Assertion.Assert(vals[0].Equals("value1"));
      vals = cm.GetValues("section1", "prop2");
      Assertion.AssertNotNull(vals);
      // A multi-value property must keep its two entries in file order.
      Assertion.Assert(vals.Length == 2);
      Assertion.Assert(vals[0].Equals("value1") && vals[1].Equals("value2"));
      vals = cm.GetValues("section1", "prop3");
      Assertion.AssertNotNull(vals);
      Assertion.Assert(vals.Length == 3);
      Assertion.Assert(vals[0].Equals("value1") && 
		vals[1].Equals("value2") && vals[2].Equals("value3"));
      // section2 repeats section1's layout, so each section's properties are read independently.
      vals = cm.GetValues("section2", "prop1");
      Assertion.AssertNotNull(vals);
      Assertion.Assert(vals.Length == 1);
      Assertion.Assert(vals[0].Equals("value1"));
      vals = cm.GetValues("section2", "prop2");
      Assertion.AssertNotNull(vals);
      Assertion.Assert(vals.Length == 2);
      Assertion.Assert(vals[0].Equals("value1") && vals[1].Equals("value2"));
      vals = cm.GetValues("section2", "prop3");
      Assertion.AssertNotNull(vals);
      Assertion.Assert(vals.Length == 3);
      Assertion.Assert(vals[0].Equals("value1") && 
		vals[1].Equals("value2") && vals[2].Equals("value3"));
      cm.RemoveFile("../../test_files/test.ini");
    }

  }
}
