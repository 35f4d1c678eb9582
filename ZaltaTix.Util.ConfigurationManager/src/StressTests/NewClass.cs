using ZaltaTix.Util.ConfigurationManager;

namespace ZaltaTix.Util.ConfigurationManager.StressTests
{
	/// <summary>
	/// Base class for the created instances.
	/// </summary>
	public class BaseClass
	{
        public BaseClass()
        {
        }
    }

	/// <summary>
	/// Summary description for NewClass.
	/// </summary>
	public class NewClass : BaseClass
    {
        public string name = null;

        /// <summary>
        /// Used when CreateInstance passes no arguments; name then reads "NewClass".
        /// </summary>
        public NewClass()
        {
            name = "NewClass";
        }

        /// <summary>
        /// Used when CreateInstance passes a single string argument.
        /// </summary>
        public NewClass(string aname)
        {
            name = aname;
        }
	}
}
