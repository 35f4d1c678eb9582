using System;

namespace ZaltaTix.Util.ConfigurationManager
{
    /// <summary>
    /// Converts a string value read from the configuration to another type.
    /// </summary>
    public interface IStringConverter
    {
        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="val">The value read.</param>
        /// <param name="type">The type to convert to.</param>
        /// <returns>The converted value, of the given type.</returns>
        object Convert(string val, Type type);
    }
}
