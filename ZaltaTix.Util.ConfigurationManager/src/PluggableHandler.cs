using System;
using System.Reflection;
using System.Xml;
using System.Collections;

namespace ZaltaTix.Util.ConfigurationManager
{
    /// <summary> 
    /// This class is used to save and load from configuration files based on MXML standard. The Reference
    /// and the Assembly tag in the mxml file indicates a file containing the description of the custom data handler which is of the format below.
    /// <code escaped="true">
    ///  &lt;ConfigDataHandler &gt;
    ///  &lt;Class &gt;ZaltaTix.Util.ConfigurationManager.DummyDataHandler&lt;/Class &gt;
    ///  &lt;Assembly &gt;DummyHandlerAssembly.dll&lt;/Assembly&gt;
    ///  &lt;!-- Note: An empty Assembly tag would make it use the default assembly --&gt;
    /// &lt;Properties &gt;
    ///  &lt;!-- arbitary number of entries as shown below --&gt;
    ///  &lt;Property name=&quot;AttributeName&quot;  optional=&quot;true&quot; &gt;
    ///      &lt;Value&gt;AttributeValue&lt;/Value &gt;
    ///  &lt;/Property &gt;
    /// &lt;/Properties &gt;
    /// &lt;!-- The above stuff will be passed to the constructor as parameters --&gt;
    /// &lt;/ConfigDataHandler &gt;
    /// </code> 
    /// 
    /// <p>
    /// The reason alternate format is used is because of the difficulty in
    /// reading and parsing programming language structures while supporting them
    /// across mutiple languages (C#, Java, C++ at a minimum, .Net, J2EE, C++, and web technologies).
    /// </p>
    /// 
    /// <p>
    /// The configuration file documentation lays out allowing the use of either the configuration or data handler
    /// tags to either a configuration or user defind data handling format.
    /// By wrapping instances of this class inside those tags the alternate data handler
    /// code which the custom handler implements is run.
    /// </p>
    /// 
    /// <p>
    /// This handler allows any mxml file with non-default data handler format to be treated as a file handler
    /// instance. The underlying data handler is specified through an external data handler file. The assembly and class attributes
    /// say which custom handler to use. Refer to the documentation of DictionaryDataHandler for specifying required/optional conditions.
    /// </p>
    /// </summary>
	/// <version>1.0</version>
	public class PluggableHandler : FileHandler
	{
		/// <summary>
        /// Creates an instance of the custom handler from the given file. The file format is
        /// defined in the documetation of this class. In addition to the class to use the file
        /// may also provide the assembly to load the class from, if not the default assembly is used.
        /// </summary>
        /// <param name="filename">The file containing the description of the custom data handler.</param>
        /// <returns>The custom data handler created from the description in the given file.</returns>
        private IDataHandler CreateInstanceFromFile(string filename)
        {
            string className = null;
            string assemblyName = null;
            IDictionary properties = new Hashtable();
			try
			{
				XmlDocument config = new XmlDocument();
				// With no resolver, the description file cannot pull in external DTDs or entities.
				config.XmlResolver = null;
				config.Load(filename);
				// Only the first Class, Assembly and Properties elements are used, wherever they
				// sit. If one is missing, [0] is null and the next line throws
				// NullReferenceException, which the XmlException handler does not catch.
				XmlNode classTag = config.GetElementsByTagName("Class")[0];
				className = classTag.InnerText.Trim();
				XmlNode asmTag = config.GetElementsByTagName("Assembly")[0];
				assemblyName = asmTag.InnerText.Trim();
				XmlNode propTag = config.GetElementsByTagName("Properties")[0];
				XmlNodeList list = propTag.ChildNodes;
				foreach(XmlNode child in list)
				{
					// Comments and whitespace inside Properties are skipped, so only elements are
					// read.
					if (child.NodeType != XmlNodeType.Element)
					{
						continue;
					}
					// Each element needs a name attribute and a Value child. A repeated name makes
					// Hashtable.Add throw ArgumentException.
					string key = child.Attributes["name"].InnerText;
					string val = child["Value"].InnerText;
					properties.Add(key, val);
				}
			}
			catch(XmlException ex)
			{
				// Only XML parse errors are turned into InvalidConfigFileException, and only their
				// message is carried over.
				throw new InvalidConfigFileException(ex.Message);
			}

			Type handlerClass = null;
            try
            {
                Assembly assembly = null;
                // An empty Assembly tag makes Type.GetType resolve the class. Otherwise the class
                // is looked up in the assembly loaded from the given path.
                if (assemblyName.Trim().Length!=0)
                {
                    assembly = Assembly.LoadFrom(assemblyName);
                    // throwOnError and ignoreCase are both true, so a missing type throws here and
                    // the class name is matched without regard to case.
                    handlerClass = assembly.GetType(className, true, true);
                }
                else
                {
                    handlerClass = Type.GetType(className, true, true);
                }
            }
            catch (Exception ex)
            {
                // Any load or lookup failure, including a missing assembly file, becomes
                // DataHandleException. Only the original message is kept.
                throw new DataHandleException(ex.Message);
            }

            // The type is checked before it is built, so a wrong class gives DataHandleException
            // instead of an InvalidCastException.
            if (typeof(IDataHandler).IsAssignableFrom(handlerClass))
            {
                // The handler class needs a public constructor that takes the property dictionary
                // as its one argument.
                return (IDataHandler) Activator.CreateInstance(handlerClass, new object[] { properties });
            }
            else
            {
                throw new DataHandleException(className + " does not implement IDataHandler.");
            }
        }

		/// <summary> 
		/// Default constructor. 
		/// </summary>
		internal PluggableHandler()
		{
		}
 
		/// <summary>
		/// Returns if the given data file is in the mxml format with a user defined data handler.
		/// </summary>
		/// <param name="filename">Filename of the file to be loaded or saved.</param>
		/// <returns>
		/// <c>true</c> if the file format is supported or it is the default data handler;
		/// false otherwise.
		/// </returns>
        public bool Supports(string filename)
        {
            // ToLower makes the extension test case-insensitive, so "A.MXML" is supported.
            return filename.ToLower().EndsWith(".mxml");
        }
        
        /// <summary>
        /// Creates an instance of the custom data handler specifed in the file. The custom data handler
        /// is used to load the configuration file into meaningful objects.
        /// </summary>
        /// <param name="filename">Filename of the file to be loaded and parsed.</param>
        /// <param name="errorCallback">The error callback to use in case of any clash.</param>
        /// <returns>an array of Namespace objects. This array will be empty if there are no configuration in the data file.</returns>
        /// <exception cref="DataHandleException">if any error occurs while parsing the data.</exception>
        /// <exception cref="PropertyClashException">when clash occurs and errorCallback is not specified or DecideOnClash method return value contradicts with possible actions.</exception>
        /// <exception cref="InvalidConfigFileException">when a parse exception happens.</exception>
        public Namespace[] LoadFromFile(string filename, ErrorCallback errorCallback)
        {
            // A new handler is built from the description file on every load and save, so changes
            // to that file take effect on the next call.
            IDataHandler handler = CreateInstanceFromFile(filename);
            ArrayList list = new ArrayList(handler.Load(errorCallback));
            // The list the handler returns must hold only Namespace objects, or ToArray throws
            // InvalidCastException.
            return (Namespace[]) list.ToArray(typeof(Namespace));
        }

        /// <summary>
        /// Creates an instance of the custom data handler specifed in the file. The custom data handler
        /// is used to save the namespaces into the configuration file in a appropritate format.
        /// </summary>
        /// <param name="namespaces">an array of namespaces objects to be serialized.</param>
        /// <param name="filename">Filename of the file to which the data is to be serialized.</param>
        /// <exception cref="DataHandleException">if any error occurs while saving the data.</exception>
        public void SaveFile(Namespace[] namespaces, string filename)
        {
            // Here filename names the description file. Where the data is written is up to the
            // handler.
            IDataHandler handler = CreateInstanceFromFile(filename);
            handler.Save(namespaces);
        }
	}
}
