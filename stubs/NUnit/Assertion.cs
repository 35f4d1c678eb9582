// Stand-in for the Assertion class of older NUnit versions, which NUnit 2.6 no longer has: it
// forwards the calls that the tests make to NUnit's Assert class.
namespace NUnit.Framework
{
    /// <summary>
    /// The old assertion calls, forwarded to <see cref="Assert"/>.
    /// </summary>
    public class Assertion
    {
        public static void Assert(bool condition)
        {
            NUnit.Framework.Assert.IsTrue(condition);
        }

        public static void AssertEquals(object expected, object actual)
        {
            NUnit.Framework.Assert.AreEqual(expected, actual);
        }

        public static void AssertNotNull(object anObject)
        {
            NUnit.Framework.Assert.IsNotNull(anObject);
        }

        public static void AssertNull(object anObject)
        {
            NUnit.Framework.Assert.IsNull(anObject);
        }
    }
}
