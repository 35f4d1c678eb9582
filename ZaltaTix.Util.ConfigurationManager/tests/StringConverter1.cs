using System;

namespace ZaltaTix.Util.ConfigurationManager.UnitTests
{
    /// <summary>
    /// A converter for enumerations, given by name or number in any case.
    /// </summary>
    public class StringConverter1 : IStringConverter
    {
        public object Convert(string val, Type type)
        {
            return Enum.Parse(type, val, true);
        }
    }
}
