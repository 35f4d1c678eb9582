/*
 * Exercises ConfigFile objects returned by the shared ConfigManager: namespace names and counts
 * read from INI and XML files, reloading a file over in-memory edits, and saving edits to a second
 * path. Every test starts from the instance returned by GetInstance and removes each file it
 * loads. TearDown clears the manager and deletes the file the save test writes, so no test sees
 * another's state. The paths are resolved against the process working directory.
 */
using System.IO;

using NUnit.Framework;

namespace ZaltaTix.Util.ConfigurationManager.UnitTests {
    /// <summary>
    /// Unit test case for the ConfigFile class.
    /// </summary>
    [TestFixture]
    public class ConfigFileUnitTestCase {
        /// <summary>
        /// Reassigned before each test, but GetInstance hands back the shared manager, so the
        /// fixture relies on TearDown rather than a fresh object to reset state.
        /// </summary>
        private ConfigManager cm = null;

        [SetUp]
        public void SetUp() {
            cm = ConfigManager.GetInstance();    
        }

        [TearDown]
        public void TearDown() {
            // File.Delete does not throw when the file is absent, so this step is harmless after
            // tests that never write newtest.ini.
            File.Delete(@"../../test_files/newtest.ini");
            cm.Clear();
        }

        [Test]
        public void TestNamespaces() {
            Assertion.AssertNotNull(cm);
            
            ConfigFile ret = cm.LoadFile(@"../../test_files/test.ini");

            Assertion.AssertNotNull(ret);
            Assertion.AssertEquals(2, ret.Namespaces.Length);
            Assertion.AssertEquals("section1", ret.Namespaces[0].Name);

            cm.RemoveFile(@"../../test_files/test.ini");

            ret = cm.LoadFile(@"../../test_files/test3.xml");

            Assertion.AssertNotNull(ret);
            Assertion.AssertEquals(1, ret.Namespaces.Length);
            Assertion.AssertEquals("ZaltaTix.Util.ConfigurationManager.FunctionalTests3", ret.Namespaces[0].Name);

            cm.RemoveFile(@"../../test_files/test3.xml");

            // The second argument is expected to replace the namespace name read from the file, so
            // the single namespace comes back as "override" instead of the name asserted above.
            ret = cm.LoadFile(@"../../test_files/test3.xml", "override");

            Assertion.AssertNotNull(ret);
            Assertion.AssertEquals(1, ret.Namespaces.Length);
            Assertion.AssertEquals("override", ret.Namespaces[0].Name);

            cm.RemoveFile(@"../../test_files/test3.xml");
        }
                
        [Test]
        public void TestReload() {
            Assertion.AssertNotNull(cm);
            
            ConfigFile cf = cm.LoadFile(@"../../test_files/test.ini");
            
            Assertion.AssertNotNull(cf);

            cm.SetValue("section1", "prop2", "newvalue");
            Assertion.AssertEquals("newvalue", cm.GetValue("section1", "prop2"));

            // Reloading is expected to discard the SetValue change and restore "value1" from disk,
            // so SetValue alters only the loaded copy and not the file.
            cm.ReloadFile(@"../../test_files/test.ini");
            Assertion.AssertEquals("value1", cm.GetValue("section1", "prop2"));

            cm.RemoveFile(@"../../test_files/test.ini");
        }

        [Test]
        public void TestSaveTo() {
            Assertion.AssertNotNull(cm);
            
            ConfigFile cf = cm.LoadFile(@"../../test_files/test.ini");
            
            Assertion.AssertNotNull(cf);

            cm.SetValue("section1", "prop2", "newvalue");
            Assertion.AssertEquals("newvalue", cm.GetValue("section1", "prop2"));

            cm.SaveFileTo(@"../../test_files/test.ini", @"../../test_files/newtest.ini");
            // test.ini is dropped before newtest.ini is loaded, so the section1 value read next
            // can come only from the saved copy.
            cm.RemoveFile(@"../../test_files/test.ini");
            cf = cm.LoadFile(@"../../test_files/newtest.ini");
            Assertion.AssertEquals("newvalue", cm.GetValue("section1", "prop2"));
            cm.RemoveFile(@"../../test_files/newtest.ini");

            // Loading the original again checks that SaveFileTo left test.ini unchanged on disk.
            cf = cm.LoadFile(@"../../test_files/test.ini");
            Assertion.AssertEquals("value1", cm.GetValue("section1", "prop2"));

            cm.RemoveFile(@"../../test_files/test.ini");
        }
    }
}
