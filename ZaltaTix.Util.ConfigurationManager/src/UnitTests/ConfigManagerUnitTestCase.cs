/*
 * Checks ConfigManager lookups and edits against test.ini and test3.xml: namespace and file counts
 * across the whole manager, getting a file, namespace or property by name, the indexer, and
 * reading and replacing values. The manager is the shared instance from GetInstance. TearDown
 * calls Clear, and each test removes the files it loads. The counts asserted are manager-wide, so
 * they include files and namespaces the manager holds besides the one just loaded. For example,
 * test.ini alone has 2 namespaces, yet cm.Namespaces is expected to be 4.
 */
using NUnit.Framework;

namespace ZaltaTix.Util.ConfigurationManager.UnitTests {
    /// <summary>
    /// Unit test case for the ConfigManager class.
    /// </summary>
    [TestFixture]
    public class ConfigManagerUnitTestCase {
        private ConfigManager cm = null;

        [SetUp]
        public void SetUp() {
            cm = ConfigManager.GetInstance();
        }

        [TearDown]
        public void TearDown() {
            cm.Clear();
        }

        [Test]
        public void TestNamespaces() {
            Assertion.AssertNotNull(cm);
            
            ConfigFile ret = cm.LoadFile(@"../../test_files/test.ini");
            Assertion.AssertNotNull(ret);
            // The manager-wide count is test.ini's two sections plus two namespaces held elsewhere
            // in the manager.
            Assertion.AssertEquals(4, cm.Namespaces.Length);
           
            cm.RemoveFile(@"../../test_files/test.ini");

            ret = cm.LoadFile(@"../../test_files/test3.xml");

            Assertion.AssertNotNull(ret);
            // test3.xml contributes one namespace, so 3 matches the same two other namespaces
            // counted alongside test.ini.
            Assertion.AssertEquals(3, cm.Namespaces.Length);
            
            cm.RemoveFile(@"../../test_files/test3.xml");

            ret = cm.LoadFile(@"../../test_files/test3.xml", "override");

            Assertion.AssertNotNull(ret);
            // Renaming the namespace with "override" leaves the count at 3; only the name of the
            // loaded namespace differs.
            Assertion.AssertEquals(3, cm.Namespaces.Length);
            
            cm.RemoveFile(@"../../test_files/test3.xml");
        }
        
        [Test]
        public void TestConfigFiles() {
            Assertion.AssertNotNull(cm);
            
            ConfigFile ret = cm.LoadFile(@"../../test_files/test.ini");
            Assertion.AssertNotNull(ret);
            // Two files are expected to be registered besides test.ini, so loading it makes 3 and
            // removing it brings the count back to 2.
            Assertion.AssertEquals(3, cm.ConfigFiles.Length);
           
            cm.RemoveFile(@"../../test_files/test.ini");
            Assertion.AssertEquals(2, cm.ConfigFiles.Length);

            ret = cm.LoadFile(@"../../test_files/test3.xml");

            Assertion.AssertNotNull(ret);
            Assertion.AssertEquals(3, cm.ConfigFiles.Length);
            
            cm.RemoveFile(@"../../test_files/test3.xml");

            ret = cm.LoadFile(@"../../test_files/test3.xml", "override");

            Assertion.AssertNotNull(ret);
            Assertion.AssertEquals(3, cm.ConfigFiles.Length);
            
            cm.RemoveFile(@"../../test_files/test3.xml");

            // RemoveFile is expected to undo the override load as well, even though that file was
            // loaded under a different namespace name.
            Assertion.AssertEquals(2, cm.ConfigFiles.Length);
        }

        [Test]
        public void TestGetConfigFile() {
            Assertion.AssertNotNull(cm);

            ConfigFile cf = cm.LoadFile(@"../../test_files/test.ini");
            Assertion.AssertNotNull(cf);

            // GetConfigFile is expected to return the object for the same path, compared here by
            // namespace count.
            Assertion.AssertEquals(cf.Namespaces.Length, 
                                   cm.GetConfigFile(@"../../test_files/test.ini").Namespaces.Length);

            cm.RemoveFile(@"../../test_files/test.ini");
            
            // test1.xml is never loaded by this test yet is expected to be found with one
            // namespace, so it is among the files the manager holds outside these tests' loads.
            Assertion.AssertEquals(1, cm.GetConfigFile(@"../../test_files/test1.xml").Namespaces.Length);
        }

        [Test]
        public void TestGetNamespace() {
            Assertion.AssertNotNull(cm);

            ConfigFile cf = cm.LoadFile(@"../../test_files/test.ini");
            Assertion.AssertNotNull(cf);

            Assertion.AssertNotNull(cm.GetNamespace("section1"));
            Assertion.AssertEquals("section1", cm.GetNamespace("section1").Name);
            Assertion.AssertEquals(3, cm.GetNamespace("section1").Properties.Length);

            cm.RemoveFile(@"../../test_files/test.ini");
        }

        [Test]
        public void TestIndexer() {
            Assertion.AssertNotNull(cm);

            ConfigFile cf = cm.LoadFile(@"../../test_files/test.ini");
            Assertion.AssertNotNull(cf);

            // The indexer is expected to behave like GetNamespace, giving the same name and the
            // same three properties.
            Assertion.AssertNotNull(cm["section1"]);
            Assertion.AssertEquals("section1", cm["section1"].Name);
            Assertion.AssertEquals(3, cm["section1"].Properties.Length);

            cm.RemoveFile(@"../../test_files/test.ini");
        }

        [Test]
        public void TestGetProperty() {
            Assertion.AssertNotNull(cm);

            ConfigFile cf = cm.LoadFile(@"../../test_files/test.ini");
            Assertion.AssertNotNull(cf);

            Assertion.AssertNotNull(cm.GetProperty("section1", "prop1"));
            Assertion.AssertEquals("prop1", cm.GetProperty("section1", "prop1").Name);
            // In the test file prop1 has one value, section1's prop3 has three and section2's
            // prop2 has two; Values exposes every entry.
            Assertion.AssertEquals(1, cm.GetProperty("section1", "prop1").Values.Length);
            Assertion.AssertEquals(3, cm.GetProperty("section1", "prop3").Values.Length);
            Assertion.AssertEquals(2, cm.GetProperty("section2", "prop2").Values.Length);

            cm.RemoveFile(@"../../test_files/test.ini");
        }

        [Test]
        public void TestGetValue() {
            Assertion.AssertNotNull(cm);

            ConfigFile cf = cm.LoadFile(@"../../test_files/test.ini");
            Assertion.AssertNotNull(cf);

            Assertion.AssertNotNull(cm.GetValue("section1", "prop1"));
            Assertion.AssertEquals("value1", cm.GetValue("section1", "prop1"));
            // GetValue returns the first of several values: section1's prop3 holds three values
            // but yields "value1".
            Assertion.AssertEquals("value1", cm.GetValue("section1", "prop3"));
            Assertion.AssertEquals("value1", cm.GetValue("section2", "prop2"));
            Assertion.AssertEquals("value1", cm.GetValue("section2", "prop3"));

            cm.RemoveFile(@"../../test_files/test.ini");
        }

        [Test]
        public void TestGetValues() {
            Assertion.AssertNotNull(cm);

            ConfigFile cf = cm.LoadFile(@"../../test_files/test.ini");
            Assertion.AssertNotNull(cf);

            Assertion.AssertNotNull(cm.GetValues("section1", "prop1"));
            Assertion.AssertEquals(1, cm.GetValues("section1", "prop1").Length);
            Assertion.AssertEquals(3, cm.GetValues("section1", "prop3").Length);
            Assertion.AssertEquals(2, cm.GetValues("section2", "prop2").Length);
            Assertion.AssertEquals(3, cm.GetValues("section2", "prop3").Length);

            // Indexing into GetValues shows that order is kept: element 1 of section2 prop2 is
            // "value2", and element 2 of section1 prop3 is "value3".
            Assertion.AssertEquals("value2", cm.GetValues("section2", "prop2")[1]);
            Assertion.AssertEquals("value3", cm.GetValues("section1", "prop3")[2]);
            Assertion.AssertEquals("value1", cm.GetValues("section2", "prop3")[0]);
            
            cm.RemoveFile(@"../../test_files/test.ini");
        }

        [Test]
        public void TestSetValue() {
            Assertion.AssertNotNull(cm);

            ConfigFile cf = cm.LoadFile(@"../../test_files/test.ini");
            Assertion.AssertNotNull(cf);

            Assertion.AssertNotNull(cm.GetValue("section1", "prop1"));
            Assertion.AssertEquals("value1", cm.GetValue("section1", "prop3"));
            Assertion.AssertEquals(3, cm.GetValues("section1", "prop3").Length);

            // SetValue replaces the whole list rather than the first entry, so prop3 drops from
            // three values to one.
            cm.SetValue("section1", "prop3", "newvalue");

            Assertion.AssertEquals("newvalue", cm.GetValue("section1", "prop3"));
            Assertion.AssertEquals(1, cm.GetValues("section1", "prop3").Length);

            cm.RemoveFile(@"../../test_files/test.ini");
        }

        [Test]
        public void TestSetValues() {
            Assertion.AssertNotNull(cm);

            ConfigFile cf = cm.LoadFile(@"../../test_files/test.ini");
            Assertion.AssertNotNull(cf);

            Assertion.AssertNotNull(cm.GetValue("section1", "prop1"));
            Assertion.AssertEquals("value1", cm.GetValue("section1", "prop3"));
            Assertion.AssertEquals(3, cm.GetValues("section1", "prop3").Length);

            // SetValues replaces the list with exactly the given array; GetValue then returns its
            // first element, "newvalue1", and the count becomes 2.
            cm.SetValues("section1", "prop3", new string[] {"newvalue1", "newvalue2"});

            Assertion.AssertEquals("newvalue1", cm.GetValue("section1", "prop3"));
            Assertion.AssertEquals(2, cm.GetValues("section1", "prop3").Length);

            cm.RemoveFile(@"../../test_files/test.ini");
        }
    }
}
