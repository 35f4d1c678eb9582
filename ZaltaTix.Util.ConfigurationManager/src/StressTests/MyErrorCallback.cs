using System;
using ZaltaTix.Util.ConfigurationManager;

namespace ZaltaTix.Util.ConfigurationManager.StressTests
{
	/// <summary>
	/// My new error call back handler.
	/// </summary>
	[Serializable]
	internal class MyErrorCallback:ErrorCallback
	{
		/// <summary>
		/// Both collision handlers answer Merge for any input, without inspecting the namespaces or
		/// properties.
		/// </summary>
		public ErrorAction NamespaceCollision(Namespace oldNamespace, Namespace newNamespace)
		{
			// do nothing
			return ErrorAction.Merge;
		}

		public ErrorAction PropertyCollision(Namespace ns, Property oldProperty, Property newProperty)
		{
			// do nothing
			return ErrorAction.Merge;
		}

		/// <summary>
		/// Returns false for every exception without looking at it.
		/// </summary>
		public bool CriticalError(Exception exception)
		{
			// do nothing
			return false;
		}
	}
}
