using System;
using System.Collections;
using System.Xml;
using System.Text;

namespace ZaltaTix.Util.ConfigurationManager
{
	/// <summary>
    /// This class is used to save and load from xml configuration files based on the microsoft standard.
    /// The XML format used is what is used in ASP.Net's web.sitemap file. Edited files would still be compatible
    /// with the IDE and also may be edited directly by following the format from the configuration file samples.
    /// </summary>
	/// <version>1.0</version>
    [Serializable]
    internal class XmlFileHandler : FileHandler
    {
        /// <summary> 
        /// Default constructor. 
        /// </summary>
        internal XmlFileHandler()
        {
        }

        /// <summary>
        /// Returns if the given data file is in the xml format.
        /// </summary>
        /// <param name="filename">Filename of the file to be loaded or saved.</param>
        /// <returns>
        /// <c>true</c> if the file format xml, <c>false</c> otherwise.
        /// </returns>
        public bool Supports(string filename)
        {
            return filename.ToLower().EndsWith(".xml");
        }
        
        /// <summary>
        /// Loads the data from the xml file given and produces a collection of namespace objects.
        /// </summary>
        /// <param name="filename">Filename of the file to be loaded and parsed.</param>
        /// <param name="errorCallback">The error callback to use in case of any clash.</param>
        /// <returns>an array of Namespace objects. This array will be empty if there are no configuration in the data file.</returns>
        /// <exception cref="InvalidConfigFileException">If the load does not end up with a valid configuration file.</exception>
        /// <exception cref="ZaltaTix.Util.ConfigurationManager.PropertyClashException">
        /// When clash occurs and errorCallback is not specified or DecideOnClash method return value contradicts with possible actions.
        /// </exception>
        public Namespace[] LoadFromFile(string filename, ErrorCallback errorCallback)
        {
            XmlTextReader reader = new XmlTextReader(filename);
            // With no resolver, external DTDs and entities named in the file are not fetched.
            reader.XmlResolver = null;
            try
            {
                ArrayList namespaces = new ArrayList();
                Namespace currentNamespace = null;
                while (reader.Read())
                {
                    // Element names are compared case-insensitively, so "Namespace" and
                    // "NAMESPACE" both match.
                    if (reader.Name.ToLower() == "namespace" && reader.IsStartElement())
                    {
                        // A namespace element without a name attribute gives a Namespace whose
                        // name is null.
                        string namespaceName = reader.GetAttribute("name");
                        // Every namespace element makes a new Namespace, even when the name
                        // repeats. Clashes are only checked between properties inside one element.
                        currentNamespace = new Namespace(namespaceName);
                        namespaces.Add(currentNamespace);
                        while (reader.Read())
                        {
                            if (reader.Name.ToLower() == "property" && reader.IsStartElement())
                            {
                                string propertyName = reader.GetAttribute("name");
                                ArrayList valArray = new ArrayList();
                                // The loop runs until the closing property tag. Every value start
                                // tag before that tag adds one entry. An empty property element
                                // (<property name="p" />) has no values and no closing tag.
                                bool hasValues = !reader.IsEmptyElement;
                                while (hasValues && reader.Read())
                                {
                                    if (reader.Name.ToLower() == "value" && reader.IsEmptyElement)
                                    {
                                        // <value /> is an empty value.
                                        valArray.Add("");
                                    }
                                    else if (reader.Name.ToLower() == "value" && reader.IsStartElement())
                                    {
                                        // This moves past the start tag. The next node's Value is
                                        // stored as is, without trimming.
                                        reader.Read();
                                        valArray.Add(reader.Value);
                                    }
                                    else if (reader.Name.ToLower() == "property" && reader.NodeType == XmlNodeType.EndElement)
                                    {
                                        break;
                                    }
                                }
                                // A PropertyClashException raised by AddProperty is not an
                                // XmlException, so it passes through unchanged.
                                currentNamespace.AddProperty(new Property(propertyName, (string[])valArray.ToArray(typeof(string))), errorCallback);
                            }
                            else if (reader.Name.ToLower() == "namespace" && reader.NodeType == XmlNodeType.EndElement)
                            {
                                break;
                            }
                        }
                    }
                    else if (reader.Name.ToLower() == "configmanager" && reader.NodeType == XmlNodeType.EndElement)
                    {
                        // Reading stops at the closing configmanager tag, so anything after it is
                        // ignored.
                        break;
                    }
                }
                return (Namespace[])namespaces.ToArray(typeof(Namespace));
            }
            catch (XmlException)
            { // just collect all these type of exceptions.
                // XML parse errors become an InvalidConfigFileException with no message and no
                // inner exception.
                throw new InvalidConfigFileException();
            }
            finally
            {
                // the file is released whether the load succeeds or throws
                reader.Close();
            }
        }

        /// <summary>
        /// Save the namespaces into the configuration file.
        /// </summary>
        /// <param name="namespaces">an array of namespaces objects to be serialized.</param>
        /// <param name="filename">Filename of the file to which the data is to be serialized.</param>
        public void SaveFile(Namespace[] namespaces, string filename) 
        {
            // Opening the writer by file name replaces any existing file. Encoding.UTF8 writes a
            // byte order mark.
            XmlTextWriter writer = new XmlTextWriter(filename, Encoding.UTF8);
            try
            {
                writer.Formatting = Formatting.Indented;
                writer.WriteStartDocument();
                // These element names match the names the loader compares without case, so a saved
                // file loads again.
                writer.WriteStartElement("ConfigManager");
                foreach (Namespace ns in namespaces)
                {
                    writer.WriteStartElement("namespace");
                    writer.WriteAttributeString("name", ns.Name);
                    foreach (Property property in ns.Properties)
                    {
                        writer.WriteStartElement("property");
                        writer.WriteAttributeString("name", property.Name);
                        for (int i = 0; i < property.Values.Length; i ++)
                        {
                            // Each value gets its own element in its original order, and the text is
                            // escaped. A property with no values is written as an empty element and
                            // reloads with zero values.
                            writer.WriteElementString("value", property.Values[i]);
                        }
                        writer.WriteEndElement(); // property
                    }
                    writer.WriteEndElement(); // namespace
                }
                writer.WriteEndElement(); // ConfigManager
                writer.WriteEndDocument();
            }
            finally
            {
                // the file is closed even when writing fails midway
                writer.Close();
            }
        }
    }
}
