using System;
using NUnit.Framework;
using ZaltaTix.Util.ConfigurationManager;
using System.Threading;

namespace ZaltaTix.Util.ConfigurationManager.StressTests
{
	/// <summary>
	/// Summary description for BenchmarkTests.
	/// </summary>
	[TestFixture]
	public class NewBencmarkTests
	{
		// constant with prefix to test file
		private const string PREFIX = @"../../test_files/stress/";

		// service fields
		private StressTestsUtils tu= null;
		private ConfigManager cm = null;
		/// <summary>
		/// Holds an exception caught on a worker thread. Each test rethrows it so the failure
		/// reaches NUnit on the test thread.
		/// </summary>
		private System.Exception exc = null;
		/// <summary>
		/// Iteration count read by the worker loops. RunInThreads assigns it through its out
		/// parameter.
		/// </summary>
		private int cnt;

		[SetUp]
		public void SetUp()
		{
			// get instance of config manager
			cm = ConfigManager.GetInstance();
			tu = new StressTestsUtils();
			// Label for the rate that StressTestsUtils reports.
			tu.units = " config per sec";
			// a failure of an earlier test's worker is not this test's
			exc = null;
		}
		#region methods for simple load of data from xml
		/// <summary>
		/// Loads a test file
		/// - loading xml file with one namespace
		/// - loop clear
		/// </summary>
		private void RunSimple()
		{
			try
			{
				for (int i = 0; i < cnt; i++)
				{
					// Clearing before each load means every pass loads into an empty manager,
					// instead of meeting namespaces left by the previous pass.
					cm.Clear();
					cm.LoadFile(PREFIX + "stress1.xml");
				}
			}
			catch (System.Exception e)
			{
				exc = e;
			}
		}

		/// <summary>
		/// Test loading of small load of configuration
		/// </summary>
		[Test]
		public void TestSimpleWork()
		{
			ThreadStart starter = new ThreadStart(this.RunSimple);
			tu.RunInThreads("ConfigManager", "simple", 1000, 1, starter, out cnt);
			if (exc != null)
			{
				throw exc;
			}
		}
		/// <summary>
		/// Loads big load file
		/// - loop
		/// - loading xml file with one namespace
		/// </summary>
		private void RunBig()
		{
			try
			{
				for (int i = 0; i < cnt; i++)
				{
					cm.Clear();
					cm.LoadFile(PREFIX + "stressBig.xml");
				}
			}
			catch (System.Exception e)
			{
				exc = e;
			}
		}
		/// <summary>
		/// Test loading of big load of configuration
		/// </summary>
		[Test]
		public void TestBigWork()
		{
			ThreadStart starter = new ThreadStart(this.RunBig);
			tu.RunInThreads("ConfigManager", "simple", 100, 1, starter, out cnt);
			if (exc != null)
			{
				throw exc;
			}
		}
		#endregion
		#region methods for loading first kind data from xml
		/// <summary>
		/// Create instance test body
		/// - read create namespace
		/// - loop, creating of instance
		/// </summary>
		private void RunCreate()
		{
            NewClass o = null;
			try
			{
				// Clear and load run once, outside the loop, so only CreateInstance repeats.
				cm.Clear();
				cm.LoadFile(PREFIX + "stressCreate.xml");
				BaseClass bs = new BaseClass();
                // The type passed is BaseClass, but the result is cast to NewClass. The cast
                // throws InvalidCastException unless the class named under nsCreate/classname is
                // NewClass or derives from it.
                Type t = bs.GetType();
				for (int i = 0; i < cnt; i++)
				{
					o = (NewClass) cm.CreateInstance("nsCreate",
						"classname", t);
				}
				// If cnt is zero, o is still null and this line throws NullReferenceException,
				// which is caught into exc.
				Assert.AreEqual("NewClass", o.name);
			}
			catch (System.Exception e)
			{
				exc = e;
			}
		}
		/// <summary>
		/// Test create instance
		/// </summary>
		[Test]
		public void TestCreate()
		{
			ThreadStart starter = new ThreadStart(this.RunCreate);
			tu.RunInThreads("ConfigManager", "simple", 1000, 1, starter, out cnt);
			if (exc != null)
			{
				throw exc;
			}
		}
		/// <summary>
		/// Create instance test body
		/// - read create namespace
		/// - loop, creating of instance
		/// </summary>
		private void RunCreateArgs()
		{
            NewClass o = null;
			try
			{
				cm.Clear();
				cm.LoadFile(PREFIX + "stressCreate.xml");
				BaseClass bs = new BaseClass();
                Type t = bs.GetType();
                // The one string argument matches NewClass(string aname), which is why name must
                // come back as "argument".
                object[] args = new object[1];
                args[0] = "argument";
				for (int i = 0; i < cnt; i++)
				{
					o = (NewClass) cm.CreateInstance("nsCreate",
						"classname", args, t);
				}
				Assert.AreEqual("argument", o.name);
			}
			catch (System.Exception e)
			{
				exc = e;
			}
		}
		/// <summary>
		/// Test create instance with parameters
		/// </summary>
		[Test]
		public void TestCreateArgs()
		{
			ThreadStart starter = new ThreadStart(this.RunCreateArgs);
			tu.RunInThreads("ConfigManager", "crete args", 1000, 1, starter, out cnt);
			if (exc != null)
			{
				throw exc;
			}
		}
		/// <summary>
		/// Load string test body
		/// - read namespace with 5 properties with values
		/// - loop, read 5 values
		/// - check last value
		/// </summary>
		private void RunGetValueStr()
		{
			try
			{
				cm.Clear();
				cm.LoadFile(PREFIX + "stressValue.xml");
				string v = null;
				for (int i = 0; i < cnt; i++)
				{
					v = cm.GetValue("nsValue", "StrValue");
				}
				// With cnt zero, v stays null and the assertion fails.
				Assert.AreEqual("string", v, "String Value");
			}
			catch (System.Exception e)
			{
				exc = e;
			}
		}
		/// <summary>
		/// Test string values
		/// </summary>
		[Test]
		public void TestGetValueStr()
		{
			ThreadStart starter = new ThreadStart(this.RunGetValueStr);
			tu.RunInThreads("ConfigManager", "get value str", 10000, 1, starter, out cnt);
			if (exc != null)
			{
				throw exc;
			}
		}
		#endregion
		#region int values test
		/// <summary>
		/// Load int test body A
		/// - read xml file of namespace with 5 properties with values
		/// - loop, read 5 values
		/// - check last value
		/// </summary>
		private void RunGetValueIntA()
		{
			try
			{
				cm.Clear();
				cm.LoadFile(PREFIX + "stressValue.xml");
				int v = 0;
				for (int i = 0; i < cnt; i++)
				{
					// Int32.Parse throws if the value is missing or not an integer. Variant A
					// parses the raw string; variant B below leaves conversion to GetIntValue.
					v = Int32.Parse(cm.GetValue("nsValue", "IntValue"));
				}
				Assert.AreEqual(7654321, v, "Int Value A");
			}
			catch (System.Exception e)
			{
				exc = e;
			}
		}
		/// <summary>
		/// Load int test body B
		/// - read xml file of namespace with 5 properties with values
		/// - loop, read 5 values
		/// - check last value
		/// </summary>
		private void RunGetValueIntB()
		{
			try
			{
				cm.Clear();
				cm.LoadFile(PREFIX + "stressValue.xml");
				int v = 0;
				for (int i = 0; i < cnt; i++)
				{
					v = cm.GetIntValue("nsValue", "IntValue");
				}
				Assert.AreEqual(7654321, v, "Int Value B");
			}
			catch (System.Exception e)
			{
				exc = e;
			}
		}
		/// <summary>
		/// Test int values work A
		/// </summary>
		[Test]
		public void TestGetValueIntA()
		{
			ThreadStart starter = new ThreadStart(this.RunGetValueIntA);
			tu.RunInThreads("ConfigManager", "get int value A", 10000, 1, starter, out cnt);
			if (exc != null)
			{
				throw exc;
			}
		}
		/// <summary>
		/// Test int values work B
		/// </summary>
		[Test]
		public void TestGetValueIntB()
		{
			ThreadStart starter = new ThreadStart(this.RunGetValueIntB);
			tu.RunInThreads("ConfigManager", "get int vlaue B", 10000, 1, starter, out cnt);
			if (exc != null)
			{
				throw exc;
			}
		}
		#endregion
		#region double values test
		/// <summary>
		/// Load double test body A
		/// - read namespace with 5 properties with values
		/// - loop, read 5 values
		/// - check last value
		/// </summary>
		private void RunGetValueDoubleA()
		{
			try
			{
				cm.Clear();
				cm.LoadFile(PREFIX + "stressValue.xml");
				double v = 0;
				for (int i = 0; i < cnt; i++)
				{
					v = Double.Parse(cm.GetValue("nsValue", "DoubleValue"));
				}
				// AreEqual on doubles without a tolerance needs an exact match, so the file text
				// must parse to exactly 234.988776.
				Assert.AreEqual(234.988776, v, "Int Value A");
			}
			catch (System.Exception e)
			{
				exc = e;
			}
		}
		/// <summary>
		/// Load double test body B
		/// - read xml file of namespace with 5 properties with values
		/// - loop, read 5 values
		/// - check last value
		/// </summary>
		private void RunGetValueDoubleB()
		{
			try
			{
				cm.Clear();
				cm.LoadFile(PREFIX + "stressValue.xml");
				double v = 0;
				for (int i = 0; i < cnt; i++)
				{
					v = cm.GetDoubleValue("nsValue", "DoubleValue");
				}
				Assert.AreEqual(234.988776, v, "Int Value B");
			}
			catch (System.Exception e)
			{
				exc = e;
			}
		}
		/// <summary>
		/// Test double values work A
		/// </summary>
		[Test]
		public void TestGetValueDoubleA()
		{
			ThreadStart starter = new ThreadStart(this.RunGetValueDoubleA);
			tu.RunInThreads("ConfiugManager", "get int value A", 10000, 1, starter, out cnt);
			if (exc != null)
			{
				throw exc;
			}
		}
		/// <summary>
		/// Test double values work B
		/// </summary>
		[Test]
		public void TestGetValueDoubleB()
		{
			ThreadStart starter = new ThreadStart(this.RunGetValueDoubleB);
			tu.RunInThreads("ConfigManager", "get int vlaue B", 10000, 1, starter, out cnt);
			if (exc != null)
			{
				throw exc;
			}
		}
		#endregion
		#region integers values test
		/// <summary>
		/// Load integers test body
		/// - read xml file of namespace with 5 properties with values
		/// - loop, read integer values
		/// - check first value
		/// </summary>
		private void RunReadIntegers()
		{
			try
			{
				cm.Clear();
				cm.LoadFile(PREFIX + "stressValue.xml");
				int[] v = null;
				for (int i = 0; i < cnt; i++)
				{
					v = cm.GetIntValues("nsValue", "IntValues");
				}
				// Only the first element is checked. With cnt zero, v is null and indexing it
				// throws.
				Assert.AreEqual(7654321, v[0], "Int Value [0] B");
			}
			catch (System.Exception e)
			{
				exc = e;
			}
		}
		/// <summary>
		/// Test integers Reader
		/// </summary>
		[Test]
		public void TestReadIntegers()
		{
			ThreadStart starter = new ThreadStart(this.RunReadIntegers);
			tu.RunInThreads("ConfigManager", "get read integers", 10000, 1, starter, out cnt);
			if (exc != null)
			{
				throw exc;
			}
		}
		#endregion
		#region save value
		/// <summary>
		/// Load and save value test body
		/// - reads namespace and save value to it
		/// </summary>
		private void RunSaveValue()
		{
			try
			{
				for (int i = 0; i < cnt; i++)
				{
					// Each pass reloads the file, which drops the value set in the previous pass.
					// Only the final SetValue is checked.
					cm.Clear();
					cm.LoadFile(PREFIX + "stressValue.xml");
					cm.SetValue("nsValue", "aaa", "bbbb");
				}
				string v = cm.GetValue("nsValue", "aaa");
				Assert.AreEqual("bbbb", v, "string value");
			}
			catch (System.Exception e)
			{
				exc = e;
			}
		}
		/// <summary>
		/// Test save value
		/// </summary>
		[Test]
		public void TestSaveValue()
		{
			ThreadStart starter = new ThreadStart(this.RunSaveValue);
			tu.RunInThreads("ConfigManager", "save value", 100, 1, starter, out cnt);
			if (exc != null)
			{
				throw exc;
			}
		}
		#endregion
	}
}
