using System;
namespace ZaltaTix.Util.ConfigurationManager
{
	/// <summary>
    /// A property is the representation of the key and the possibly more than one value from the configuration file.
    /// </summary>
	/// <version>1.0</version>
	public class Property: MarshalByRefObject
	{
		/// <summary>
		/// The name of the property.
		/// </summary>
		private string name = null;

		/// <summary>
		/// The values of this property.
		/// </summary>
        private string[] values = null;

		/// <summary>
		/// A flag to indicate this item is obtained through merging.
		/// This flag will be set by the ConfigFile class during <see cref="ConfigFile.MergeWith(ConfigFile, ErrorCallback)" />.
		/// This flag is used during <see cref="Namespace.AddProperty(Property, ErrorCallback)" />.
		/// </summary>
		internal bool isMerged = false;

		/// <summary>
		/// Constructs a property with given name and given value.
		/// </summary>
		/// <param name="name">The name of the property.</param>
		/// <param name="values">The values of the property.</param>
		internal Property(string name, string[] values)
		{
			this.name = name;
			this.values = values;
		}

		/// <summary>
		/// Retrieves the property name.
		/// </summary>
		public string Name
		{
			get
			{
				return name;
			}
		}

		/// <summary>
		/// Retrieves the first property value. If the property does not have value, the empty string will be returned.
		/// </summary>
        /// <exception cref="System.NullReferenceException">If the property value is null.</exception>
		public string Value
		{
			get
			{
                // values is null only when the property was built with null. Reading it then
                // throws instead of returning null.
                if (values == null)
                {
                    throw new NullReferenceException();
                }
				if(values.Length>0)
				{
					return values[0];
				}
				else
				{
					// A property with zero values reads as "", not null.
					return "";
				}
			}
			set
			{
				// The lock is on this Property instance. The whole array is replaced, so anyone
				// holding the earlier Values array keeps seeing the old contents.
				lock(this)
				{	// make sure that the value doesn't get changed during re-load.
					if (value == null)
					{
						throw new NullReferenceException();
					}
					// binding the string array to be of length 1
					// and bind the first elements to the string value.
					values = new string[1];
					values[0] = value;
				}
			}
		}

		/// <summary>
		/// Retrieves the string array values of the property.
		/// </summary>
        /// <exception cref="System.NullReferenceException">If the property value is null.</exception>
		public string [] Values
		{
			get
			{
                if (values == null)
                {
                    throw new NullReferenceException();
                }
				// This returns the internal array itself, so writing into it changes the property
				// without taking the lock.
				return values;
			}
			set
			{
				lock(this)
				{	// make sure that the value doesn't get changed during re-load
					if (value == null)
					{
						throw new NullReferenceException();
					}
					// The caller's array reference is stored as is, so later changes the caller
					// makes to that array show up here.
					values = value;
				}
			}
		}
	}
}
