/*
 * Covers the later ConfigManager features through NUnit's Assert class. These are loading a file
 * through a pluggable handler, building objects from class and assembly names held in
 * configuration, typed reads that convert stored text to int, double, string or enum values, and
 * custom string converters and parsing preferences. As in the other fixtures, the manager is the
 * shared GetInstance object and is cleared in TearDown. Most typed-read tests use the same
 * namespace from test4.xml.
 */
using System;

using NUnit.Framework;

using System.Runtime.Remoting;
using System.Runtime.Remoting.Lifetime;


namespace ZaltaTix.Util.ConfigurationManager.UnitTests {
    /// <summary>
    /// Unit test case for the ConfigManager class.
    /// </summary>
    [TestFixture]
    public class ConfigManagerUnitTestCaseV2 {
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
        public void TestPluggableHandler() {
            Assert.IsNotNull(cm);

            ConfigFile ret = cm.LoadFile(@"../../test_files/database.mxml");
            Assert.IsNotNull(ret);

            // database.mxml is expected to bring the manager-wide namespace count to 3, and its
            // EmployeeDetails namespace exposes FirstName and LastName.
            Assert.AreEqual(3, cm.Namespaces.Length);
            Namespace ns = cm.GetNamespace("EmployeeDetails");
            Assert.IsNotNull(ns);
            Property p = ns.GetProperty("FirstName");
            Assert.IsNotNull(p);
            Assert.AreEqual("Top", p.Value);

            p = ns.GetProperty("LastName");
            Assert.AreEqual("Coder", p.Value);

            // Writes the loaded state back to the same file; nothing was changed in memory before
            // this save.
            cm.SaveFile(@"../../test_files/database.mxml");
        }

        [Test]
        public void CreateInstance1() {
            Assert.IsNotNull(cm);
            
            cm.LoadFile(@"../../test_files/testclass.xml");
            // The type to build is named by the "Class" property of the TestClass namespace. The
            // explicit cast throws InvalidCastException if the result is not an IServer.
            IServer server = (IServer) cm.CreateInstance(
                "ZaltaTix.Util.ConfigurationManager.UnitTests.TestClass","Class", typeof(IServer));

            Assert.IsNotNull(server);
        }

        [Test]
        public void CreateInstance2() {
            Assert.IsNotNull(cm);
            
            cm.LoadFile(@"../../test_files/testclass.xml");
            // The (short) cast makes the boxed port an Int16 rather than the Int32 a bare literal
            // gives, so the arguments passed are a string and a short.
            IServer server = (IServer) cm.CreateInstance(
                "ZaltaTix.Util.ConfigurationManager.UnitTests.TestClass","Class", 
                new object[] {"smtp.zaltatix.com",(short)25}, typeof(IServer));

            Assert.IsNotNull(server);
        }

        [Test]
        public void CreateInstance3() {
            Assert.IsNotNull(cm);
            
            cm.LoadFile(@"../../test_files/testclass.xml");
            // This overload also names the "Assembly" property and passes typeof(object) as the
            // required type. The result is compared with a default SmtpServer through ToString.
            Assert.AreEqual(new SmtpServer().ToString(), 
                    cm.CreateInstance("ZaltaTix.Util.ConfigurationManager.UnitTests.TestClass","Class", 
                            "Assembly", typeof(object)).ToString());
        }

        [Test]
        public void CreateInstance4() {
            Assert.IsNotNull(cm);
            
            cm.LoadFile(@"../../test_files/testclass.xml");

            // The expected text comes from an SmtpServer built directly from the same host and
            // port. The test passes only when the created object's ToString agrees with it.
            string expectedName = new SmtpServer("smtp.zaltatix.com",(short)25).ToString();
            string actualName = cm.CreateInstance(
                    "ZaltaTix.Util.ConfigurationManager.UnitTests.TestClass","Class", "Assembly", 
                    new object[] {"smtp.zaltatix.com",(short) 25}, typeof(object)).ToString();
            
            Assert.AreEqual(expectedName, actualName);
        }

        [Test]
        public void TestNewGetValue() {
            Assert.IsNotNull(cm);

            ConfigFile ret = cm.LoadFile(@"../../test_files/test4.xml");
            Assert.IsNotNull(ret);
            string root = "ZaltaTix.Util.ConfigurationManager.FunctionalTests4";

            Assert.AreEqual("v3", cm.GetValue(root, "p3", typeof(string)), 
                            "ConfigurationManager.GetValue(ns, property, type) failed.");

            // The same property p4 is read as the string "3", as a boxed int 3 and as a double
            // 3.0, so the type argument decides how the stored text is converted.
            Assert.AreEqual("3", cm.GetValue(root, "p4", typeof(string)), 
                            "ConfigurationManager.GetValue(ns, property, type) failed.");                            
            
            Assert.AreEqual(3, cm.GetValue(root, "p4", typeof(int)), 
                            "ConfigurationManager.GetValue(ns, property, type) failed.");   
                        
            Assert.AreEqual(3, cm.GetIntValue(root, "p4"), 
                            "ConfigurationManager.GetIntValue(ns, property, type) failed.");

            Assert.AreEqual(3.0, cm.GetDoubleValue(root, "p4"), 
                            "ConfigurationManager.GetDoubleValue(ns, property, type) failed.");   
        }

        [Test]
        public void TestNewGetValues() {
            Assert.IsNotNull(cm);

            ConfigFile ret = cm.LoadFile(@"../../test_files/test4.xml");
            Assert.IsNotNull(ret);
            string root = "ZaltaTix.Util.ConfigurationManager.FunctionalTests4";

            // GetValues with a type is expected to return an array of that element type: p2 gives
            // {"1","2"} as strings, {1,2} as ints and {1.0,2.0} as doubles.
            AreEqual(new string[] {"v1","v2"}, 
                     cm.GetValues(root, "p1", typeof(string)), 
                     "ConfigurationManager.GetValue(ns, property, type) failed.");
          
            AreEqual(new string[] {"1","2"}, 
                     cm.GetValues(root, "p2", typeof(string)), 
                     "ConfigurationManager.GetValue(ns, property, type) failed.");                            
            
            AreEqual(new int[] {1,2}, 
                     cm.GetValues(root, "p2", typeof(int)), 
                     "ConfigurationManager.GetValue(ns, property, type) failed.");   

            AreEqual(new int[] {1,2}, 
                     cm.GetIntValues(root, "p2"), 
                     "ConfigurationManager.GetIntValues(ns, property, type) failed.");

            AreEqual(new double[] {1.0,2.0}, 
                     cm.GetDoubleValues(root, "p2"), 
                     "ConfigurationManager.GetDoubleValues(ns, property, type) failed.");
        }

        /// <summary>
        /// Compares arrays of any element type. Lengths are checked first, so a size mismatch fails
        /// before any indexing. Each pair is then read through Array.GetValue, which boxes the
        /// elements so that int[] and double[] entries compare by value.
        /// </summary>
        private void AreEqual(Array a, Array b, string message){
            Assert.AreEqual(a.Length, b.Length, message);

            for(int i = 0; i < a.Length; i++){
                Assert.AreEqual(a.GetValue(i), b.GetValue(i), message);
            }
        }

        /// <summary>
        /// The enum is nested and private, so only this fixture uses it; with default numbering
        /// RED, BLUE and GREEN are 0, 1 and 2.
        /// </summary>
        private enum Color {RED, BLUE, GREEN}
        [Test]
        public void TestGetEnumValue() {
            Assert.IsNotNull(cm);

            ConfigFile ret = cm.LoadFile(@"../../test_files/test4.xml");
            Assert.IsNotNull(ret);
            string root = "ZaltaTix.Util.ConfigurationManager.FunctionalTests4";

            // GetValue with an enum type is expected to turn the stored text into Color.GREEN.
            Color mycolor = (Color) cm.GetValue(root, "mycolor", typeof(Color));
            Assert.IsTrue(mycolor == Color.GREEN);
        }

        [Test]
        public void TestStringConverter() {
            Assert.IsNotNull(cm);

            ConfigFile ret = cm.LoadFile(@"../../test_files/test4.xml");
            Assert.IsNotNull(ret);
            string root = "ZaltaTix.Util.ConfigurationManager.FunctionalTests4";

            IStringConverter converter = new StringConverter1();
            // The same read with an IStringConverter supplied; StringConverter1 is expected to
            // give the same GREEN result.
            Color mycolor = (Color) cm.GetValue(root, "mycolor", typeof(Color), converter);
            Assert.IsTrue(mycolor == Color.GREEN);    
        }

        [Test]
        public void TestParsingPreference() {
            Assert.IsNotNull(cm);

            ConfigFile ret = cm.LoadFile(@"../../test_files/test4.xml");
            Assert.IsNotNull(ret);
            string root = "ZaltaTix.Util.ConfigurationManager.FunctionalTests4";


            IParsingPreference pp = new ParsingPreference();
            // The parsing preference decides the raw text returned. The default one is expected to
            // give "2", equal to GREEN's underlying value, and MyParsingPreference1 gives "GREEN".
            // Both operands are strings, so == compares their contents.
            string color = cm.GetValue(root, "mycolor", pp);
            Assert.IsTrue("2" == color);

            IParsingPreference pp2 = new MyParsingPreference1();
            color = cm.GetValue(root, "mycolor", pp2);
            Assert.IsTrue("GREEN" == color);
        }        
    }
}
