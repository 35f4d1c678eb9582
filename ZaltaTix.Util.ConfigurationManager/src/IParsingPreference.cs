namespace ZaltaTix.Util.ConfigurationManager
{
    /// <summary>
    /// Checks and prepares a string value read from the configuration.
    /// </summary>
    public interface IParsingPreference
    {
        /// <summary>
        /// Parses a value.
        /// </summary>
        /// <param name="val">The value read.</param>
        /// <returns>The value to give to the caller.</returns>
        string Parse(string val);
    }
}
