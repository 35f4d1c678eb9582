namespace ZaltaTix.Util.ConfigurationManager
{
    /// <summary>
    /// Loads namespaces from, and saves them to, the files of one format.
    /// </summary>
    internal interface FileHandler
    {
        /// <summary>
        /// Tells whether this handler reads and writes the given file.
        /// </summary>
        /// <param name="filename">The file to test.</param>
        /// <returns><c>true</c> if the file is supported.</returns>
        bool Supports(string filename);

        /// <summary>
        /// Loads the namespaces and properties of a file.
        /// </summary>
        /// <param name="filename">The file to load.</param>
        /// <param name="errorCallback">Decides property clashes, <c>null</c> to throw on them.</param>
        /// <returns>The namespaces of the file, in file order.</returns>
        Namespace[] LoadFromFile(string filename, ErrorCallback errorCallback);

        /// <summary>
        /// Saves namespaces to a file.
        /// </summary>
        /// <param name="namespaces">The namespaces to save.</param>
        /// <param name="filename">The file to write.</param>
        void SaveFile(Namespace[] namespaces, string filename);
    }
}
