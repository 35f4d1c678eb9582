using System;
using NUnit.Framework;

namespace ZaltaTix.Util.ConfigurationManager.FailureTests
{
	/// <summary>
	/// Test fixture for the ConfigManager class.
	/// </summary>
	[TestFixture()]
	public class ConfigManagerTests
	{
		/// <summary>
		/// The instance comes from the shared ConfigManager.GetInstance, so state loaded by one
		/// test stays visible to the next until TearDown calls Clear.
		/// </summary>
		ConfigManager manager = null;
		/// <summary>
		/// The path is relative to the working directory, so the tests only find their files when
		/// run from the build output folder two levels below the project.
		/// </summary>
		readonly string TEST_PREFIX = "../../test_files/";
		/// <summary>
		/// This name carries no TEST_PREFIX, so it is resolved against the working directory, where
		/// it must not exist for the IOException tests to pass.
		/// </summary>
		readonly string TEST_INVALID_FILENAME = "not_here.ini";

		/// <summary>
		/// SetUp before each test.
		/// </summary>
		[SetUp()]
		protected void SetUp()
		{
			// Every test starts with failure_tests.xml already loaded, and the clash tests below
			// depend on that.
			manager = ConfigManager.GetInstance();
			// If this load throws, NUnit reports an error for every test in the fixture, not just
			// the one under test.
			manager.LoadFile(TEST_PREFIX + "failure_tests.xml");
		} 

		#region Test comn.zaltatix.util.config.ConfigManager.LoadFile(String) and comn.zaltatix.util.config.ConfigManager.ReloadFile(String) failure

		/// <summary>
		/// failing test for comn.zaltatix.util.config.ConfigManager.LoadFile(String).
		/// pass a null.
		/// expect NullReferenceException.
		/// </summary>
		[Test()]
		[ExpectedException(typeof(NullReferenceException))]
		public void LoadFileStringNull()
		{
			// The expected exception is a NullReferenceException rather than an
			// ArgumentNullException, so the manager is relied on to dereference the path without
			// checking it first.
			manager.LoadFile(null as String);
		}

		/// <summary>
		/// failing test for comn.zaltatix.util.config.ConfigManager.ReloadFile(String).
		/// pass a null.
		/// expect NullReferenceException.
		/// </summary>
		[Test()]
		[ExpectedException(typeof(NullReferenceException))]
		public void ReloadFileStringNull()
		{
			manager.ReloadFile(null as String);
		}

		/// <summary>
		/// failing test for comn.zaltatix.util.config.ConfigManager.LoadFile(String).
		/// pass a invalid filename.
		/// expect IOException.
		/// </summary>
		[Test()]
		public void LoadFileStringInvalidFilename()
		{
			// A try/catch is used in place of ExpectedException because IOException has
			// subclasses, and catching it here accepts any of them.
			try
			{
				manager.LoadFile(TEST_INVALID_FILENAME);
				// This Assert.Fail sits inside the try, so its AssertionException is caught by the
				// general catch below, which then fails again. The test still fails, just with a
				// less specific message.
				Assert.Fail(); // shouldn't come here
			}
			catch (System.IO.IOException)
			{
				// OK
			}
			catch (Exception)
			{
				// Any exception other than an IOException means the manager failed in a way the
				// contract does not allow.
				Assert.Fail(); // error on the type
			}
		}

		/// <summary>
		/// failing test for comn.zaltatix.util.config.ConfigManager.ReloadFile(String).
		/// pass a invalid filename.
		/// expect IOException.
		/// </summary>
		[Test()]
		public void ReloadFileStringInvalidFilename()
		{
			try
			{
				manager.ReloadFile(TEST_INVALID_FILENAME);
				Assert.Fail(); // shouldn't come here
			}
			catch (System.IO.IOException)
			{
				// OK
			}
			catch (Exception)
			{
				Assert.Fail(); // error on the type
			}
		}
		#endregion

		#region Test comn.zaltatix.util.config.ConfigManager.LoadFile(String, String) failure

		/// <summary>
		/// failing test for comn.zaltatix.util.config.ConfigManager.LoadFile(String, String).
		/// pass a invalid filename.
		/// expect IOException.
		/// </summary>
		[Test()]
		public void LoadFileStringStringInvalidFilename()
		{
			try
			{
				manager.LoadFile(TEST_INVALID_FILENAME, "test");
				Assert.Fail(); // shouldn't come here
			}
			catch (System.IO.IOException)
			{
				// OK
			}
			catch (Exception)
			{
				Assert.Fail(); // error on the type
			}
		}

		/// <summary>
		/// failing test for comn.zaltatix.util.config.ConfigManager.LoadFile(String, String).
		/// pass a null.
		/// expect NullReferenceException.
		/// </summary>
		[Test()]
		[ExpectedException(typeof(NullReferenceException))]
		public void LoadFileStringStringFirstNull()
		{
			// The cast picks the (string, string) overload, since a bare null would be ambiguous
			// between the two-argument overloads.
			manager.LoadFile((string) null, "test");
		}

		/// <summary>
		/// failing test for comn.zaltatix.util.config.ConfigManager.LoadFile(String, String).
		/// pass a null in the second line which allows null input.
		/// expect IOException.
		/// </summary>
		[Test()]
		public void LoadFileStringStringSecondNull()
		{
			try
			{
				// A null second argument is accepted, so the failure must come only from the
				// missing file.
				manager.LoadFile(TEST_INVALID_FILENAME, null as String);
				Assert.Fail(); // shouldn't come here
			}
			catch (System.IO.IOException)
			{
				// OK
			}
			catch (Exception)
			{
				Assert.Fail(); // error on the type
			}
		}

		#endregion

		#region Test comn.zaltatix.util.config.ConfigManager.LoadFile(String, ErrorCallback) failure
		/// <summary>
		/// failing test for comn.zaltatix.util.config.ConfigManager.LoadFile(String, ErrorCallback).
		/// pass a null.
		/// expect NullReferenceException.
		/// </summary>
		[Test()]
		[ExpectedException(typeof(NullReferenceException))]
		public void LoadFileStringErrorCallbackFirstNull()
		{
			// The cast chooses the ErrorCallback overload over the (string, string) one.
			manager.LoadFile(null as String, new DefaultErrorCallback());
		}

		/// <summary>
		/// failing test for comn.zaltatix.util.config.ConfigManager.LoadFile(String, ErrorCallback).
		/// pass a invalid filename with default error callback.
		/// expect IOException.
		/// </summary>
		[Test()]
		public void LoadFileStringErrorCallbackFirstInvalid()
		{
			try
			{
				manager.LoadFile(TEST_INVALID_FILENAME, new DefaultErrorCallback());
				Assert.Fail(); // shouldn't come here
			}
			catch (System.IO.IOException)
			{
				// OK
			}
			catch (Exception)
			{
				Assert.Fail(); // error on the type
			}
		}

		/// <summary>
		/// failing test for comn.zaltatix.util.config.ConfigManager.LoadFile(String, ErrorCallback).
		/// pass a invalid filename with null error callback.
		/// expect IOException.
		/// </summary>
		[Test()]
		public void LoadFileStringErrorCallbackSecondNull()
		{
			try
			{
				// A null callback is allowed, so only the missing file may cause the failure.
				manager.LoadFile(TEST_INVALID_FILENAME, null as ErrorCallback);
				Assert.Fail(); // shouldn't come here
			}
			catch (System.IO.IOException)
			{
				// OK
			}
			catch (Exception)
			{
				Assert.Fail(); // error on the type
			}
		}

		#endregion

		#region Test comn.zaltatix.util.config.ConfigManager.LoadFile(String, String, ErrorCallback) failure

		/// <summary>
		/// failing test for comn.zaltatix.util.config.ConfigManager.LoadFile(String, String, ErrorCallback).
		/// pass a null in the first line.
		/// expect NullReferenceException.
		/// </summary>
		[Test()]
		[ExpectedException(typeof(NullReferenceException))]
		public void LoadFileStringStringErrorCallbackFirstNull()
		{
			manager.LoadFile(null as String, "test", new DefaultErrorCallback());
		}

		/// <summary>
		/// failing test for comn.zaltatix.util.config.ConfigManager.LoadFile(String, String, ErrorCallback).
		/// pass a null in the second line.
		/// expect IOException.
		/// </summary>
		[Test()]
		public void LoadFileStringStringErrorCallbackSecondNull()
		{
			try
			{
				manager.LoadFile(TEST_INVALID_FILENAME, null, new DefaultErrorCallback());
				Assert.Fail(); // shouldn't come here
			}
			catch (System.IO.IOException)
			{
				// OK
			}
			catch (Exception)
			{
				Assert.Fail(); // error on the type
			}
		}

		/// <summary>
		/// failing test for comn.zaltatix.util.config.ConfigManager.LoadFile(String, String, ErrorCallback).
		/// pass a null in the third line which allows null.
		/// expect IOException for reading not_here.ini.
		/// </summary>
		[Test()]
		public void LoadFileStringStringErrorCallbackThirdNull()
		{
			try
			{
				// The cast is needed because a null third argument could match either
				// three-argument overload.
				manager.LoadFile(TEST_INVALID_FILENAME, "test", null as ErrorCallback);
				Assert.Fail(); // shouldn't come here
			}
			catch (System.IO.IOException)
			{
				// OK
			}
			catch (Exception)
			{
				Assert.Fail(); // error on the type
			}
		}

		/// <summary>
		/// failing test for comn.zaltatix.util.config.ConfigManager.LoadFile(String, String, ErrorCallback).
		/// pass a invalid filename with default error callback.
		/// expect IOException.
		/// </summary>
		[Test()]
		public void LoadFileStringStringErrorCallbackFirstInvalid()
		{
			try
			{
				manager.LoadFile(TEST_INVALID_FILENAME, "test", new DefaultErrorCallback());
				Assert.Fail(); // shouldn't come here
			}
			catch (System.IO.IOException)
			{
				// OK
			}
			catch (Exception)
			{
				Assert.Fail(); // error on the type
			}
		}

		#endregion

		#region Test comn.zaltatix.util.config.ConfigManager.LoadFile(String) NamespaceClashException
		/// <summary>
		/// failing test for comn.zaltatix.util.config.ConfigManager.LoadFile(String).
		/// file contains same name space but no property collision.
		/// expect NamespaceClashException.
		/// </summary>
		[Test()]
		[ExpectedException(typeof(NamespaceClashException))]
		public void LoadFileStringNamespaceClashException()
		{
			// The same file was already loaded in SetUp, so this second load repeats its
			// namespaces and must raise the clash.
			manager.LoadFile(TEST_PREFIX + "failure_tests.xml");
		}
		#endregion

		#region Test comn.zaltatix.util.config.ConfigManager.LoadFile(String, String) NamespaceClashException
		/// <summary>
		/// failing test for comn.zaltatix.util.config.ConfigManager.LoadFile(String, String).
		/// file contains same name space but no property collision.
		/// expect NamespaceClashException.
		/// </summary>
		[Test()]
		[ExpectedException(typeof(NamespaceClashException))]
		public void LoadFileStringStringNamespaceClashException()
		{
			// Loading with an explicit namespace name still clashes with the namespaces loaded in
			// SetUp.
			manager.LoadFile(TEST_PREFIX + "failure_tests.xml", "FailureTests");
		}
		#endregion

		#region Test comn.zaltatix.util.config.ConfigManager.LoadFile(String, String, ErrorCallback) NamespaceClashException
		/// <summary>
		/// failing test for comn.zaltatix.util.config.ConfigManager.LoadFile(String, String, ErrorCallback).
		/// file contains same name space but no property collision.
		/// expect NamespaceClashException.
		/// </summary>
		[Test()]
		[ExpectedException(typeof(NamespaceClashException))]
		public void LoadFileStringStringErrorCallbackNamespaceClashException()
		{
			manager.LoadFile(TEST_PREFIX + "failure_tests.xml", "FailureTests", new DefaultErrorCallback());
		}
		#endregion

		#region Test comn.zaltatix.util.config.ConfigManager.LoadFile(String, ErrorCallback) NamespaceClashException
		/// <summary>
		/// failing test for comn.zaltatix.util.config.ConfigManager.LoadFile(String, ErrorCallback).
		/// file contains same name space but no property collision.
		/// expect NamespaceClashException.
		/// </summary>
		[Test()]
		[ExpectedException(typeof(NamespaceClashException))]
		public void LoadFileStringErrorCallbackNamespaceClashException()
		{
			manager.LoadFile(TEST_PREFIX + "failure_tests.xml", new DefaultErrorCallback());
		}
		#endregion

		#region Test comn.zaltatix.util.config.ConfigManager.LoadFile(String) PropertyClashException
		/// <summary>
		/// failing test for comn.zaltatix.util.config.ConfigManager.LoadFile(String).
		/// file contains a property collision.
		/// expect PropertyClashException.
		/// </summary>
		[Test()]
		[ExpectedException(typeof(PropertyClashException))]
		public void LoadFileStringPropertyClashException()
		{
			// failure_tests2.xml is expected to repeat a property already loaded in SetUp, so the
			// property clash is raised instead of a namespace clash.
			manager.LoadFile(TEST_PREFIX + "failure_tests2.xml");
		}
		#endregion

		#region Test comn.zaltatix.util.config.ConfigManager.ReloadFile(String) PropertyClashException
		/// <summary>
		/// failing test for comn.zaltatix.util.config.ConfigManager.ReloadFile(String).
		/// file contains a property collision.
		/// expect PropertyClashException.
		/// </summary>
		[Test()]
		[ExpectedException(typeof(PropertyClashException))]
		public void ReloadFileStringPropertyClashException()
		{
			// ReloadFile is expected to check the file for clashes against the other loaded files
			// in the same way LoadFile does.
			manager.ReloadFile(TEST_PREFIX + "failure_tests2.xml");
		}
		#endregion

		#region Test comn.zaltatix.util.config.ConfigManager.LoadFile(String, String) PropertyClashException
		/// <summary>
		/// failing test for comn.zaltatix.util.config.ConfigManager.LoadFile(String, String).
		/// file contains a property collision.
		/// expect PropertyClashException.
		/// </summary>
		[Test()]
		[ExpectedException(typeof(PropertyClashException))]
		public void LoadFileStringStringPropertyClashException()
		{
			manager.LoadFile(TEST_PREFIX + "failure_tests2.xml", "FailureTests");
		}
		#endregion

		#region Test comn.zaltatix.util.config.ConfigManager.LoadFile(String, String, ErrorCallback) PropertyClashException
		/// <summary>
		/// failing test for comn.zaltatix.util.config.ConfigManager.LoadFile(String, String, ErrorCallback).
		/// file contains a property collision.
		/// expect PropertyClashException.
		/// </summary>
		[Test()]
		[ExpectedException(typeof(PropertyClashException))]
		public void LoadFileStringStringErrorCallbackPropertyClashException()
		{
			manager.LoadFile(TEST_PREFIX + "failure_tests2.xml", "FailureTests", new DefaultErrorCallback());
		}
		#endregion

		#region Test comn.zaltatix.util.config.ConfigManager.LoadFile(String, ErrorCallback) PropertyClashException
		/// <summary>
		/// failing test for comn.zaltatix.util.config.ConfigManager.LoadFile(String, ErrorCallback).
		/// file contains a property collision.
		/// expect PropertyClashException.
		/// </summary>
		[Test()]
		[ExpectedException(typeof(PropertyClashException))]
		public void LoadFileStringErrorCallbackPropertyClashException()
		{
			manager.LoadFile(TEST_PREFIX + "failure_tests2.xml", new DefaultErrorCallback());
		}
		#endregion

		#region Test comn.zaltatix.util.config.ConfigManager.LoadFile(String) InvalidConfigFileException for .xml
		/// <summary>
		/// failing test for comn.zaltatix.util.config.ConfigManager.LoadFile(String).
		/// a invalid .xml file.
		/// expect InvalidConfigFileException.
		/// </summary>
		[Test()]
		[ExpectedException(typeof(InvalidConfigFileException))]
		public void LoadFileStringInvalidConfigFileException()
		{
			// The failure comes from the .xml extension with malformed content, not from a clash
			// with the SetUp file.
			manager.LoadFile(TEST_PREFIX + "failure_tests3.xml");
		}
		#endregion

		#region Test comn.zaltatix.util.config.ConfigManager.ReloadFile(String) InvalidConfigFileException for .xml
		/// <summary>
		/// failing test for comn.zaltatix.util.config.ConfigManager.ReloadFile(String).
		/// a invalid .xml file.
		/// expect InvalidConfigFileException.
		/// </summary>
		[Test()]
		[ExpectedException(typeof(InvalidConfigFileException))]
		public void ReloadFileStringInvalidConfigFileException()
		{
			manager.ReloadFile(TEST_PREFIX + "failure_tests3.xml");
		}
		#endregion
		
		#region Test comn.zaltatix.util.config.ConfigManager.LoadFile(String, String) InvalidConfigFileException for .xml
		/// <summary>
		/// failing test for comn.zaltatix.util.config.ConfigManager.LoadFile(String,String).
		/// a invalid .xml file.
		/// expect InvalidConfigFileException.
		/// </summary>
		[Test()]
		[ExpectedException(typeof(InvalidConfigFileException))]
		public void LoadFileStringStringInvalidConfigFileException()
		{
			manager.LoadFile(TEST_PREFIX + "failure_tests3.xml", "FailureTests");
		}
		#endregion

		#region Test comn.zaltatix.util.config.ConfigManager.LoadFile(String, String, ErrorCallback) InvalidConfigFileException for .xml
		/// <summary>
		/// failing test for comn.zaltatix.util.config.ConfigManager.LoadFile(String,String,ErrorCallback).
		/// a invalid .xml file.
		/// expect InvalidConfigFileException.
		/// </summary>
		[Test()]
		[ExpectedException(typeof(InvalidConfigFileException))]
		public void LoadFileStringStringErrorCallbackInvalidConfigFileException()
		{
			manager.LoadFile(TEST_PREFIX + "failure_tests3.xml", "FailureTests", new DefaultErrorCallback());
		}
		#endregion

		#region Test comn.zaltatix.util.config.ConfigManager.LoadFile(String, ErrorCallback) InvalidConfigFileException for .xml
		/// <summary>
		/// failing test for comn.zaltatix.util.config.ConfigManager.LoadFile(String,ErrorCallback).
		/// a invalid .xml file.
		/// expect InvalidConfigFileException.
		/// </summary>
		[Test()]
		[ExpectedException(typeof(InvalidConfigFileException))]
		public void LoadFileStringErrorCallbackInvalidConfigFileException()
		{
			manager.LoadFile(TEST_PREFIX + "failure_tests3.xml", new DefaultErrorCallback());
		}
		#endregion

		#region Test comn.zaltatix.util.config.ConfigManager.LoadFile(String) InvalidConfigFileException for .ini
		/// <summary>
		/// failing test for comn.zaltatix.util.config.ConfigManager.LoadFile(String).
		/// a invalid .ini file.
		/// expect InvalidConfigFileException.
		/// </summary>
		[Test()]
		[ExpectedException(typeof(InvalidConfigFileException))]
		public void LoadFileStringInvalidIniConfigFileException()
		{
			// The .ini parser must report malformed content with the same exception type as the
			// XML parser.
			manager.LoadFile(TEST_PREFIX + "failure_tests3.ini");
		}
		#endregion

		#region Test comn.zaltatix.util.config.ConfigManager.ReloadFile(String) InvalidConfigFileException for .ini
		/// <summary>
		/// failing test for comn.zaltatix.util.config.ConfigManager.ReloadFile(String).
		/// a invalid .ini file.
		/// expect InvalidConfigFileException.
		/// </summary>
		[Test()]
		[ExpectedException(typeof(InvalidConfigFileException))]
		public void ReloadFileStringInvalidIniConfigFileException()
		{
			manager.ReloadFile(TEST_PREFIX + "failure_tests3.ini");
		}
		#endregion

		#region Test comn.zaltatix.util.config.ConfigManager.LoadFile(String, String) InvalidConfigFileException for .ini
		/// <summary>
		/// failing test for comn.zaltatix.util.config.ConfigManager.LoadFile(String, String).
		/// a invalid .ini file.
		/// expect InvalidConfigFileException.
		/// </summary>
		[Test()]
		[ExpectedException(typeof(InvalidConfigFileException))]
		public void LoadFileStringStringInvalidIniConfigFileException()
		{
			manager.LoadFile(TEST_PREFIX + "failure_tests3.ini", "FailureTests");
		}
		#endregion

		#region Test comn.zaltatix.util.config.ConfigManager.LoadFile(String, String, ErrorCallback) InvalidConfigFileException for .ini
		/// <summary>
		/// failing test for comn.zaltatix.util.config.ConfigManager.LoadFile(String, String, ErrorCallback).
		/// a invalid .ini file.
		/// expect InvalidConfigFileException.
		/// </summary>
		[Test()]
		[ExpectedException(typeof(InvalidConfigFileException))]
		public void LoadFileStringStringErrorCallbackInvalidIniConfigFileException()
		{
			manager.LoadFile(TEST_PREFIX + "failure_tests3.ini", "FailureTests", new DefaultErrorCallback());
		}
		#endregion

		#region Test comn.zaltatix.util.config.ConfigManager.LoadFile(String, ErrorCallback) InvalidConfigFileException for .ini
		/// <summary>
		/// failing test for comn.zaltatix.util.config.ConfigManager.LoadFile(String, ErrorCallback).
		/// a invalid .ini file.
		/// expect InvalidConfigFileException.
		/// </summary>
		[Test()]
		[ExpectedException(typeof(InvalidConfigFileException))]
		public void LoadFileStringErrorCallbackInvalidIniConfigFileException()
		{
			manager.LoadFile(TEST_PREFIX + "failure_tests3.ini", new DefaultErrorCallback());
		}
		#endregion

		#region Test comn.zaltatix.util.config.ConfigManager.LoadFile(String) UnknownFormatException for .tmp
		/// <summary>
		/// failing test for comn.zaltatix.util.config.ConfigManager.LoadFile(String).
		/// a .tmp file of unknown format.
		/// expect UnknownFormatException.
		/// </summary>
		[Test()]
		[ExpectedException(typeof(UnknownFormatException))]
		public void LoadFileStringUnknownFormatException()
		{
			// Any extension other than .xml or .ini is expected to be rejected before the content
			// is read.
			manager.LoadFile(TEST_PREFIX + "failure_tests4.tmp");
		}
		#endregion

		#region Test comn.zaltatix.util.config.ConfigManager.ReloadFile(String) UnknownFormatException for .tmp
		/// <summary>
		/// failing test for comn.zaltatix.util.config.ConfigManager.ReloadFile(String).
		/// a .tmp file of unknown format.
		/// expect UnknownFormatException.
		/// </summary>
		[Test()]
		[ExpectedException(typeof(UnknownFormatException))]
		public void ReloadFileStringUnknownFormatException()
		{
			manager.ReloadFile(TEST_PREFIX + "failure_tests4.tmp");
		}
		#endregion

		#region Test comn.zaltatix.util.config.ConfigManager.LoadFile(String, String) UnknownFormatException for .tmp
		/// <summary>
		/// failing test for comn.zaltatix.util.config.ConfigManager.LoadFile(String, String).
		/// a .tmp file of unknown format.
		/// expect UnknownFormatException.
		/// </summary>
		[Test()]
		[ExpectedException(typeof(UnknownFormatException))]
		public void LoadFileStringStringUnknownFormatException()
		{
			manager.LoadFile(TEST_PREFIX + "failure_tests4.tmp", "FailureTests");
		}
		#endregion

		#region Test comn.zaltatix.util.config.ConfigManager.LoadFile(String, String, ErrorCallback) UnknownFormatException for .tmp
		/// <summary>
		/// failing test for comn.zaltatix.util.config.ConfigManager.LoadFile(String, String, ErrorCallback).
		/// a .tmp file of unknown format.
		/// expect UnknownFormatException.
		/// </summary>
		[Test()]
		[ExpectedException(typeof(UnknownFormatException))]
		public void LoadFileStringStringErrorCallbackUnknownFormatException()
		{
			manager.LoadFile(TEST_PREFIX + "failure_tests4.tmp", "FailureTests", new DefaultErrorCallback());
		}
		#endregion

		#region Test comn.zaltatix.util.config.ConfigManager.LoadFile(String, ErrorCallback) UnknownFormatException for .tmp
		/// <summary>
		/// failing test for comn.zaltatix.util.config.ConfigManager.LoadFile(String, ErrorCallback).
		/// a .tmp file of unknown format.
		/// expect UnknownFormatException.
		/// </summary>
		[Test()]
		[ExpectedException(typeof(UnknownFormatException))]
		public void LoadFileStringErrorCallbackUnknownFormatException()
		{
			manager.LoadFile(TEST_PREFIX + "failure_tests4.tmp", new DefaultErrorCallback());
		}
		#endregion
		
		#region Test comn.zaltatix.util.config.ConfigManager.ReloadFile(String) MergeException

		/// <summary>
		/// failing test for comn.zaltatix.util.config.ConfigManager.ReloadFile(String).
		/// expect MergeException.
		/// </summary>
		[Test()]
		[ExpectedException(typeof(MergeException))]
		public void ReloadFileStringMergeException()
		{
			// MyErrorCallback answers every collision with Merge, so this load succeeds where the
			// loads in the clash tests above threw.
			manager.LoadFile(TEST_PREFIX + "failure_tests5.xml", new MyErrorCallback());
			// Reloading a file that was merged into existing namespaces is expected to throw a
			// MergeException. The RemoveFile after it never runs, and TearDown's Clear cleans up
			// instead.
			manager.ReloadFile(TEST_PREFIX + "failure_tests5.xml" );
			manager.RemoveFile(TEST_PREFIX + "failure_tests5.xml" );
		}
		#endregion

		#region Test comn.zaltatix.util.config.ConfigManager.SaveFileTo(String) MergeException

		/// <summary>
		/// failing test for comn.zaltatix.util.config.ConfigManager.SaveFileTo(String).
		/// expect MergeException.
		/// </summary>
		[Test()]
		[ExpectedException(typeof(MergeException))]
		public void SaveFileStringMergeException()
		{
			// Merging with the namespaces from SetUp leaves this file's content mixed with another
			// file's.
			manager.LoadFile(TEST_PREFIX + "failure_tests5.xml", new MyErrorCallback());
			// Saving a merged file is expected to fail, so the copy is never written and the
			// Delete and RemoveFile calls are never reached.
			manager.SaveFileTo(TEST_PREFIX + "failure_tests5.xml", TEST_PREFIX + "failure_tests5_.xml" );
			System.IO.File.Delete(TEST_PREFIX + "failure_tests5_.xml");
			manager.RemoveFile(TEST_PREFIX + "failure_tests5.xml" );
		}
		#endregion

		/// <summary>
		/// TearDown after each test.
		/// </summary>
		[TearDown()]
		protected void TearDown()
		{
			// Clear resets the shared manager so the SetUp load in the next test does not clash
			// with data from this one.
			manager.Clear();
		}
	} // end of class
	/// <summary>
	/// The class is Serializable, which suggests the manager may store the callback by serializing
	/// it.
	/// </summary>
	[Serializable]
	public class MyErrorCallback : ErrorCallback
	{
		/// <summary>
		/// Answering Merge for every namespace collision lets the merge tests load files that would
		/// otherwise clash.
		/// </summary>
		public ErrorAction NamespaceCollision(Namespace oldNamespace, Namespace newNamespace)
		{
			return ErrorAction.Merge;
		}

		/// <summary>
		/// Merge is also returned for property collisions, so no clash exception is thrown during
		/// the load.
		/// </summary>
		public ErrorAction PropertyCollision(Namespace ns, Property oldProperty, Property newProperty)
		{
			return ErrorAction.Merge;
		}

		/// <summary>
		/// Returning true for every critical error is part of the contract the merge tests rely on.
		/// </summary>
		public bool CriticalError(Exception exception)
		{
			return true;
		}
	}
} // end of namespace
