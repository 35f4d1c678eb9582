using System;
using System.Collections;
namespace ZaltaTix.Util.ConfigurationManager
{
	/// <summary>
    /// The Namespace class holds a set of properties for the namespace key from the configuration file. 
    /// </summary>
	/// <version>1.0</version>
	public class Namespace: MarshalByRefObject
	{
        /// <summary>
        /// The name of the Namespace.
        /// </summary>
        private string name = null;

		/// <summary>
		/// An array list of all properties for this namespace.
		/// </summary>
        private ArrayList properties = new ArrayList();

		/// <summary>
		/// A hashtable of properties for quick lookup
		/// </summary>
		private Hashtable propertiesLookup = Hashtable.Synchronized(new Hashtable());

		/// <summary>
		/// A flag to indicate this item is obtained through merging.
		/// This flag will be set by the ConfigFile class during <see cref="ConfigFile.MergeWith(ConfigFile, ErrorCallback)" />.
		/// This flag is used during <see cref="ConfigFile.DoMerge(ConfigFile, ZaltaTix.Util.ConfigurationManager.ErrorCallback)" />.
		/// </summary>
		internal bool isMerged = false;

        /// <summary>
        /// creates a namespace with the given name
        /// </summary>
        /// <param name="name">name of the namespace</param>
        internal Namespace(string name)
        {
			this.name = name;
        }

		/// <summary>
		/// This method adds a property into the namespace. It handles any needed merging to be done.
		/// </summary>
		/// <param name="property">The new property to be added.</param>
		/// <param name="errorCallback">The error callback to use is any property clash occurs.</param>
		/// <exception cref="ZaltaTix.Util.ConfigurationManager.PropertyClashException">when clash occurs and errorCallback is not specified or DecideOnClash method return value contradicts with possible actions.</exception>
		internal void AddProperty(Property property, ErrorCallback errorCallback)
		{
			// The lock keeps the lookup check and the updates to both collections together as one
			// step. The Hashtable is synchronized, but the ArrayList is not, and the two must stay
			// in step.
			lock(this)
			{
				// A clash is found by exact name. The default Hashtable comparer is
				// case-sensitive, so "a" and "A" do not clash.
				if(propertiesLookup.ContainsKey(property.Name))
                {
					Property oldProp = (Property) propertiesLookup[property.Name];
					if(errorCallback!=null)
					{
						ErrorAction result = errorCallback.PropertyCollision(this, oldProp, property);
						if(result==ErrorAction.ReplaceOld)
						{
							// ReplaceOld updates both collections. The new property goes to the
							// end of the list, so the order returned by Properties changes.
							properties.Remove(oldProp);
							propertiesLookup.Remove(property.Name);
							properties.Add(property);
							propertiesLookup.Add(property.Name, property);
						}
						else if(result==ErrorAction.KeepOld)
						{
						}
						else if(result==ErrorAction.Merge)
						{
							// Merge keeps the old Property object and puts the old values before
							// the new ones. For example, {"a","b"} merged with {"c"} gives
							// {"a","b","c"}. The incoming Property object is then dropped.
							ArrayList newVals = new ArrayList();
							newVals.AddRange(oldProp.Values);
							newVals.AddRange(property.Values);
							oldProp.Values = (string[]) newVals.ToArray(typeof(string));
							oldProp.isMerged = true;
						}
						else if(result==ErrorAction.ThrowException)
						{
							throw new PropertyClashException(property.Name + " clashed with a currently existing property.");
						}
					}
					else
					{
						// With no callback, every clash is an error.
						throw new PropertyClashException(property.Name + " clashed with a currently existing property.");
					}
				}
				else
				{
					properties.Add(property);
					propertiesLookup.Add(property.Name, property);
				}
			}
		}

		/// <summary>
		/// Retrieves the name.
		/// </summary>
		public string Name
        {
            get
            {
              return name;	
            }
        }

		/// <summary>
		/// Retrieves all the properties.
		/// </summary>
		public Property[] Properties
		{
			get
			{
				// Each call returns a new array in insertion order, so changing the array does not
				// change the namespace.
				return (Property[])properties.ToArray(typeof(Property));
			}
		}

		/// <summary>
		/// This method retrieves the property by its name.
		/// </summary>
		/// <param name="name">The name of the property to be retrieved.</param>
		/// <returns>The property whose name is given. If not such property, it returns null.</returns>
		/// <exception cref="NullReferenceException">when the given name is null.</exception>
		public Property GetProperty(string name)
		{
			if(name==null)
			{
				// The Hashtable indexer would throw ArgumentNullException on a null key. This
				// throws the NullReferenceException named in the docs instead.
				throw new NullReferenceException();
			}
			return (Property) propertiesLookup[name];
		}

		/// <summary>
		/// Convenience method for getting the first value as string for the property, where property name is the index.
		/// Equivalent of call myNamespace.GetProperty(name).Value
		/// </summary>
		/// <value>The first of the values of a property whose name is the index.</value>
		/// <exception cref="NullReferenceException">when the given name is null or does not exist.</exception>
		public string this[string name]
		{
			get
			{
				if(name==null)
				{
					throw new NullReferenceException();
				}
				// An unknown name makes GetProperty return null, so reading Value throws
				// NullReferenceException.
				return GetProperty(name).Value;
			}
			set
			{
				if(name==null)
				{
					throw new NullReferenceException();
				}
				GetProperty(name).Value = value;
			}
		}
	}
}
