using NUnit.Framework;

namespace ZaltaTix.Util.ConfigurationManager.UnitTests
{
    /// <summary>
    /// Tests the answers an error callback gives to a namespace clash: failure_tests5.xml holds the
    /// namespace of failure_tests.xml, with "new" where the other has "old".
    /// </summary>
    [TestFixture]
    public class NamespaceClashTestCase
    {
        private ConfigManager cm = null;

        [SetUp]
        public void SetUp()
        {
            cm = ConfigManager.GetInstance();
            cm.LoadFile("../../test_files/failure_tests.xml");
        }

        [TearDown]
        public void TearDown()
        {
            cm.Clear();
        }

        [Test]
        public void TestKeepOld()
        {
            ConfigFile file = cm.LoadFile("../../test_files/failure_tests5.xml", new TestErrorCallback2());
            Assert.AreEqual(0, file.Namespaces.Length);
            Assert.AreEqual(3, cm.Namespaces.Length);
            Assert.AreEqual("old", cm.GetValue("FailureTests", "name"));
        }

        [Test]
        public void TestReplaceOld()
        {
            cm.LoadFile("../../test_files/failure_tests5.xml", new TestErrorCallback1());
            Assert.AreEqual(0, cm.GetConfigFile("../../test_files/failure_tests.xml").Namespaces.Length);
            Assert.AreEqual(3, cm.Namespaces.Length);
            Assert.AreEqual("new", cm.GetValue("FailureTests", "name"));
        }

        [Test]
        [ExpectedException(typeof(MergeException))]
        public void TestMerge()
        {
            cm.LoadFile("../../test_files/failure_tests5.xml", new TestErrorCallback3());
            Assert.AreEqual(3, cm.Namespaces.Length);
            Assert.AreEqual(new string[] {"old", "new"}, cm.GetValues("FailureTests", "name"));
            // the file loaded first holds the merged namespace too
            cm.SaveFile("../../test_files/failure_tests.xml");
        }
    }
}
