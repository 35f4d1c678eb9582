using System.IO;
using NUnit.Framework;

namespace ZaltaTix.Util.ConfigurationManager.FailureTests
{
    /// <summary>
    /// Tests that a file whose load fails is released again: failure_tests2.xml repeats a property
    /// and failure_tests3.xml is not well formed.
    /// </summary>
    [TestFixture]
    public class FailedLoadTestCase
    {
        private const string PREFIX = "../../test_files/";

        [Test]
        public void TestFailedLoadReleasesFile()
        {
            ConfigManager cm = ConfigManager.GetInstance();
            try
            {
                cm.LoadFile(PREFIX + "failure_tests2.xml");
                Assert.Fail("PropertyClashException expected");
            }
            catch (PropertyClashException) {}
            try
            {
                cm.LoadFile(PREFIX + "failure_tests3.xml");
                Assert.Fail("InvalidConfigFileException expected");
            }
            catch (InvalidConfigFileException) {}

            // a file still open in this process cannot be opened for writing with no sharing
            new FileStream(PREFIX + "failure_tests2.xml", FileMode.Open, FileAccess.Write, FileShare.None).Close();
            new FileStream(PREFIX + "failure_tests3.xml", FileMode.Open, FileAccess.Write, FileShare.None).Close();
        }
    }
}
