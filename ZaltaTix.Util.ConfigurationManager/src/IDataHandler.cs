using System.Collections;

namespace ZaltaTix.Util.ConfigurationManager
{
    /// <summary>
    /// A custom data handler named by an .mxml description file and used by <see cref="PluggableHandler"/>.
    /// An implementation has a public constructor taking the <see cref="IDictionary"/> of the properties
    /// given in the description.
    /// </summary>
    public interface IDataHandler
    {
        /// <summary>
        /// Loads the namespaces of the handler's data.
        /// </summary>
        /// <param name="errorCallback">Decides property clashes, <c>null</c> to throw on them.</param>
        /// <returns>A list of <see cref="Namespace"/> objects.</returns>
        IList Load(ErrorCallback errorCallback);

        /// <summary>
        /// Saves namespaces to the handler's data.
        /// </summary>
        /// <param name="namespaces">The namespaces to save.</param>
        void Save(Namespace[] namespaces);
    }
}
