using System;
using NUnit.Framework;

namespace ZaltaTix.Util.ConfigurationManager.FunctionalTests 
{
  /// <summary>
  /// The functional tests for the ConfigManager comp.
  /// </summary>
  [TestFixture]
  public class LoadConfigurationFileTestCase 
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
      // The instance is expected to load a default configuration when first created, which
      // TestInstantiation checks.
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
    /// Tests ConfigManager to be intantiated properly. The namespaces should be instantiated from the 
    /// default configuration.</p>
    /// <p>
    /// Check the number of namespaces returned.
    /// </p>
    /// <p>
    /// Check for the existance of each namespace.
    /// </p> 
    /// </summary>
    [Test]public void TestInstantiation() {
      Assertion.AssertNotNull(cm);
      Namespace[] ns = cm.Namespaces;
      Assertion.AssertNotNull(ns);
      // Exactly two namespaces are expected, so this only holds when no other test has left a file
      // loaded. Fixtures that Clear or remove their files are needed for it to pass regardless of
      // test order.
      Assertion.Assert(ns.Length == 2);
      Assertion.AssertNotNull(cm.GetNamespace("ZaltaTix.Util.ConfigurationManager.FunctionalTests1"));
      Assertion.AssertNotNull(cm.GetNamespace("ZaltaTix.Util.ConfigurationManager.FunctionalTests2"));
    } 

    /// <summary>
    /// <p>
    /// Tests ConfigManager loads an XML configuration file properly using LoadFile. 
    /// The default namespace is used.
    /// </p>
    /// <p>
    /// Check the number of namespaces in the returned config file.
    /// </p>
    /// <p>
    /// Check for the existance of the test namespace.
    /// </p>
    /// 
    /// <p>
    /// Check if the values of the properties are read properly.
    /// </p>
    /// 
    /// </summary>
    [TestAttribute]public void TestLoadingXml() {
      Assertion.AssertNotNull(cm);
      // cf.Namespaces lists only this file's namespaces, while cm.GetNamespace searches everything
      // loaded.
      ConfigFile cf = cm.LoadFile("../../test_files/test3.xml");
      Namespace[] ns = cf.Namespaces;
      Assertion.AssertNotNull(ns);
      Assertion.Assert(ns.Length == 1);
      Assertion.AssertNotNull(cm.GetNamespace("ZaltaTix.Util.ConfigurationManager.FunctionalTests3"));
      // In XML the namespace name is the full dotted name, unlike INI, where the section name is
      // used.
      String[] vals = cm.GetValues("ZaltaTix.Util.ConfigurationManager.FunctionalTests3", "p1");
      Assertion.AssertNotNull(vals);
      Assertion.Assert(vals.Length == 2);
      Assertion.Assert(vals[0].Equals("v1") && vals[1].Equals("v2"));
	  // Removing the file keeps the namespace count that TestInstantiation checks.
	  cm.RemoveFile("../../test_files/test3.xml");
    }

    /// <summary>
    /// <p> 
    /// Test ConfigManager loads an INI configuration file properly using LoadFile. 
    /// The Namespaces are extracted from the file.
    /// </p>
    /// <p>
    /// Check the number of namespaces in the returned config file.
    /// </p>
    /// <p>
    /// Check for the existance of the test namespaces.
    /// </p>
    /// 
    /// <p>
    /// Check if the values of the properties are read properly.
    /// </p>
    /// 
    /// </summary>
    [TestAttribute]public void TestLoadingIni() {
      Assertion.AssertNotNull(cm);
      // For an INI file, each section becomes a namespace, so test.ini gives two.
      ConfigFile cf = cm.LoadFile("../../test_files/test.ini");
      Namespace[] ns = cf.Namespaces;
      Assertion.AssertNotNull(ns);
      Assertion.Assert(ns.Length == 2);
      Assertion.AssertNotNull(cm.GetNamespace("section1"));
      Assertion.AssertNotNull(cm.GetNamespace("section2"));
      // Multiple values for one INI property come back as separate elements in file order.
      String[] vals
        = cm.GetValues("section1","prop1");
      Assertion.AssertNotNull(vals);
      Assertion.Assert(vals.Length == 1);
      Assertion.Assert(vals[0].Equals("value1"));
      vals
        = cm.GetValues("section1","prop2");
      Assertion.AssertNotNull(vals);
      Assertion.Assert(vals.Length == 2);
      Assertion.Assert(vals[0].Equals("value1") && vals[1].Equals("value2"));
      vals
        = cm.GetValues("section1", "prop3");
      Assertion.AssertNotNull(vals);
      Assertion.Assert(vals.Length == 3);
      Assertion.Assert(vals[0].Equals("value1") && 
		vals[1].Equals("value2") && vals[2].Equals("value3"));
      vals
        = cm.GetValues("section2", "prop1");
      Assertion.AssertNotNull(vals);
      Assertion.Assert(vals.Length == 1);
      Assertion.Assert(vals[0].Equals("value1"));
      vals
        = cm.GetValues("section2", "prop2");
      Assertion.AssertNotNull(vals);
      Assertion.Assert(vals.Length == 2);
      Assertion.Assert(vals[0].Equals("value1") && vals[1].Equals("value2"));
      vals
        = cm.GetValues("section2","prop3");
      Assertion.AssertNotNull(vals);
      Assertion.Assert(vals.Length == 3);
      Assertion.Assert(vals[0].Equals("value1") && 
		vals[1].Equals("value2") && vals[2].Equals("value3"));
      cm.RemoveFile("../../test_files/test.ini");
    }

    
  }

}
