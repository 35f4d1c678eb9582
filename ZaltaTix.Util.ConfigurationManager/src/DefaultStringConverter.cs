using System;

namespace ZaltaTix.Util.ConfigurationManager
{
    /// <summary>
    /// <para>
    /// This class is an implementation of the type converter for the basic value types in .NET. This class
    /// can be used to convert string values to the basic .NET types by the caller.
    /// </para>
    /// </summary>
    ///
    /// <threadsafety>Immutable and thread-safe.</threadsafety>
    public class DefaultStringConverter : IStringConverter
    {
        /// <summary>
        /// The singleton instance of this class. Never <c>null</c> after class initialization.
        /// </summary>
        private static DefaultStringConverter instance = new DefaultStringConverter();

        /// <summary>
        /// Private constructor prevents instantiation.
        /// </summary>
        private DefaultStringConverter()
        {
        }

        /// <summary>
        /// <para>
        /// Converts a string value to a value of a different type which is desirable by the application. The actual
        /// type of the returned object is defined by the <c>type</c> argument.</para>
        ///
        /// <para>
        /// This converter supports conversion from string to enumerations and to the basic value types in
        /// .NET. These types include: System.String, System.Boolean, numeric types (Byte, Char, Int16, UInt16,
        /// Int32, UInt32, Int64, UInt64, Single, Double, Decimal), System.Object and System.DateTime.
        /// </para>
        /// </summary>
        /// <exception cref="ArgumentNullException">If <c>val</c> or <c>type</c> are <c>null</c>.</exception>
        /// <exception cref="ArgumentException">If <c>val</c> is an empty string.</exception>
        /// <exception cref="NotSupportedException">If the string value could not be converted to the given type.</exception>
        public object Convert(string val, Type type)
        {
            // Stays null only if a branch throws, and those errors are converted to
            // NotSupportedException below.
            object returnVal = null;

            // check if the string is null
            if (val == null)
            {
                // Null is checked before trimming, since Trim on null would throw
                // NullReferenceException instead of this argument error.
                throw new ArgumentNullException("val", "String to be converted cannot be null.");
            }

            // check if the string is empty
            if (val.Trim().Length == 0)
            {
                // Whitespace-only input counts as empty and is rejected before any type-specific
                // parse.
                throw new ArgumentException("String to be converted cannot be empty.", "val");
            }

            // check if the type is null
            if (type == null)
            {
                // The type is checked after the value, so when both are invalid the value error is
                // reported.
                throw new ArgumentNullException("type", "Type cannot be null.");
            }

            // try to convert the string to the given type
            try
            {
                // is this an enumeration?
                if (type.IsEnum)
                {
                    // Enum.Parse here is case-sensitive and also accepts numeric strings and
                    // comma-separated flag names.
                    returnVal = Enum.Parse(type, val);
                }
                else if (type == typeof(int))
                {
                    // int and double use the current culture's number format, so "1.5" may fail
                    // for double in cultures with a comma decimal separator.
                    returnVal = Int32.Parse(val);
                }
                else if (type == typeof(double))
                {
                    returnVal = Double.Parse(val);
                }
                else
                {
                    // Remaining types go through IConvertible; a type without a conversion from
                    // string fails and is wrapped below.
                    returnVal = System.Convert.ChangeType(val, type);
                }
            }
            catch (Exception e)
            {
                // throw a standard exception if the value could not be converted
                throw new NotSupportedException("The input value " + val + " cannot be converted to the type " + type.ToString(), e);
            }

            // return the converted value
            return returnVal;
        }

        /// <summary>
        /// <para>
        /// Returns the singleton global instance of this class.
        /// </para>
        /// </summary>
        ///
        /// <returns>See descriptions above.</returns>
        public static DefaultStringConverter Instance
        {
            // The instance is created by the static initializer, so this never returns null.
            get
            {
                // One shared instance is safe because the converter keeps no state.
                return instance;
            }
        }
    }
}
