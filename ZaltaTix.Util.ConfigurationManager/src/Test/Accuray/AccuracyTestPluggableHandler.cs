using NUnit.Framework;
namespace ZaltaTix.Util.ConfigurationManager.Test.Accuray
{
	/// <summary>
	/// AccuracyTestPluggableHandler.
	/// </summary>
	/// <version>1.0</version>
	[TestFixture]
	public class AccuracyTestPluggableHandler
	{
		/// <summary>
		/// Config file path.
		/// </summary>
		private const string mxmlConfigFile = "../../test_files/accuracy/accuracy.mxml";
		/// <summary>
		/// These paths are relative to the working directory.
		/// </summary>
		private const string xmlConfigFile = "../../test_files/accuracy/accuracy.xml";

		/// <summary>
		/// Represents the ConfigManager used.
		/// </summary>
		private ConfigManager cm = null;

		/// <summary>
		/// Setups the TestEnvironment.
		/// </summary>
		[SetUp]
		public void SetUp()
		{
			// The ConfigManager instance is shared. Files are loaded only when they are missing,
			// and TearDown removes them, so each test reads them fresh from disk.
			cm = ConfigManager.GetInstance();
			if (cm.GetConfigFile(xmlConfigFile)==null)
			{
			    cm.LoadFile(xmlConfigFile);
			}
			if (cm.GetConfigFile(mxmlConfigFile)==null)
			{
				cm.LoadFile(mxmlConfigFile);
			}
		}

		/// <summary>
		/// Releases the resources.
		/// </summary>
		[TearDown]
		public void TearDown()
		{
			cm.RemoveFile(xmlConfigFile);
			cm.RemoveFile(mxmlConfigFile);
		}

        /// <summary>
        /// Tests one. Initially no namespaces exist in the DummyHandler based file.
        /// </summary>
        [Test]
		public void TestPluggableDataHandler1()
		{
		    ConfigFile file = cm.GetConfigFile(mxmlConfigFile);
			Namespace[] namespaces = file.Namespaces;
			// This depends on the mxml description producing a handler that loads no namespaces at
			// first.
			Assert.AreEqual(0, namespaces.Length, "Initaily no namespaces exist in DummyDataHandler");
		}

        /// <summary>
        /// TestPluggableDataHandler2.
        /// The namespaces of the xml config file are saved into the MXML file and reloaded.
        /// </summary>
        [Test]
		public void TestPluggableDataHandler2()
		{
		    Namespace[] namespaces = cm.GetConfigFile(mxmlConfigFile).Namespaces;
			Assert.AreEqual(0, namespaces.Length, "Initaily no namespaces exist in DummyDataHandler");
			namespaces = cm.GetConfigFile(xmlConfigFile).Namespaces;
			Assert.AreEqual(3, namespaces.Length, "There are 3 namespaces in the xml config file.");
			// This writes the xml file's namespaces through the handler named by the mxml
			// description.
			cm.SaveFileTo(xmlConfigFile, mxmlConfigFile);
			cm.RemoveFile(xmlConfigFile);
			// After the reload, the count of three must come from what the handler saved.
			cm.ReloadFile(mxmlConfigFile);
			namespaces = cm.GetConfigFile(mxmlConfigFile).Namespaces;
			Assert.AreEqual(3, namespaces.Length, "There are 3 namespaces in the xml config file.");
		}
	}
}
