using ZaltaTix.Util.ConfigurationManager;
using System;

namespace ZaltaTix.Util.ConfigurationManager
{
    /// <summary>
    /// This class is used for testing. This is the default ErrorCallback implementation 
    /// used by most of the test methods.
    /// </summary>
	public class DefaultErrorCallback : MarshalByRefObject, ErrorCallback
	{
        /// <summary>
        /// Throws an exception in case of a merge conflict.
        /// </summary>
        /// <returns>ThrowException action type.</returns>
		public ErrorAction NamespaceCollision(Namespace oldNamespace, Namespace newNamespace)
		{
			// Returning ThrowException makes any namespace name clash surface as an exception, so
			// tests see merge conflicts instead of having them resolved silently.
			return ErrorAction.ThrowException;
		}

        /// <summary>
        /// Throws an exception in case of a merge conflict.
        /// </summary>
        /// <returns>ThrowException action type.</returns>
		public ErrorAction PropertyCollision(Namespace ns, Property oldProperty, Property newProperty)
		{
			// Property clashes are also escalated, so merging two sections that share a property
			// name fails rather than keeping either value.
			return ErrorAction.ThrowException;
		}

        /// <summary>
        /// Throws an exception in case of any error.
        /// </summary>
        /// <returns>Always returns true.</returns>
		public bool CriticalError(Exception exception)
		{
			// Returning true means every critical error is treated as fatal by the caller.
			return true;
		}
	}
}
