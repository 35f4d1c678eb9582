using System;

namespace ZaltaTix.Util.ConfigurationManager
{
    /// <summary>
    /// Decides what happens when the namespaces or properties being loaded clash with those already loaded.
    /// </summary>
    public interface ErrorCallback
    {
        /// <summary>
        /// Called when a namespace has the name of one already loaded.
        /// </summary>
        /// <param name="oldNamespace">The namespace already loaded.</param>
        /// <param name="newNamespace">The namespace being loaded.</param>
        /// <returns>What to do with the two namespaces.</returns>
        ErrorAction NamespaceCollision(Namespace oldNamespace, Namespace newNamespace);

        /// <summary>
        /// Called when a property has the name of one already in its namespace.
        /// </summary>
        /// <param name="ns">The namespace holding the old property.</param>
        /// <param name="oldProperty">The property already there.</param>
        /// <param name="newProperty">The property being added.</param>
        /// <returns>What to do with the two properties.</returns>
        ErrorAction PropertyCollision(Namespace ns, Property oldProperty, Property newProperty);

        /// <summary>
        /// Called when an error occurs that the caller may treat as fatal.
        /// </summary>
        /// <param name="exception">The error.</param>
        /// <returns><c>true</c> if the error is fatal.</returns>
        bool CriticalError(Exception exception);
    }
}
