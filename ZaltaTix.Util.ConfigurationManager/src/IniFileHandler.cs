using System;
using System.Collections;
using System.IO;
using System.Text;

namespace ZaltaTix.Util.ConfigurationManager
{
    /// <summary>
    /// <para>
    /// This file handler supports loading from and saving to files. The .INI format has been designed to hold the
    /// files loaded by this component in a simple, readable text format. The format is described below.
    /// </para>
    /// <para>
    /// The .INI files are text files. Each file contains a sequence of lines of text. The lines of text are grouped
    /// into sections. Each section defines a namespace and each configuration value is defined as a property inside
    /// a namespace. The sections start with a line of text which defines the name of that namespace, between
    /// '[' and ']' characters. Each property definition is a line inside a section which has one of the following
    /// forms:
    /// </para>
    /// <para>
    /// <list type="bullet">
    ///     <item><description><c>PropertyName=ValueInt</c></description></item>
    ///     <item><description><c>PropertyName=Value1Int;Value2Int;Value3Int;...;ValueNInt</c></description></item>
    ///     <item><description><c>PropertyName=ValueStr</c></description></item>
    ///     <item><description><c>PropertyName=Value1Str;Value2Str;Value3Str;...;ValueNStr</c></description></item>
    /// </list>
    /// In all of the above cases, <c>PropertyName</c> is the name of the property.
    /// </para>
    /// <para>
    /// Cases 1. and 3. are regular properties holding one value, either an int or a string. Similarly cases 2. and 4.
    /// are array properties, holding several values separated by semicolons. For the cases of string properties,
    /// string values will always be trimmed when loaded from a file. Lines starting with '#' or ';' are comments.
    /// </para>
    /// <para>
    /// When a file is saved the properties will be outputted in order, in the lines following the name of the
    /// namespace. There will be a blank line between the namespaces in the file. This indicates where the section
    /// ends and where another one begins.
    /// </para>
    /// </summary>
    ///
    /// <threadsafety>Mutable but thread-safe.</threadsafety>
    [Serializable]
    internal class IniFileHandler : FileHandler
    {
        /// <summary>
        /// <para>Creates a new instance of this class.</para>
        /// </summary>
        internal IniFileHandler()
        {
        }

        /// <summary>
        /// Determines whether the file at the given path is supported by this file handler. Supported files have the
        /// .ini file name extension. The test is case-insensitive.
        /// </summary>
        /// <param name="filename">The file to test against this handler.</param>
        /// <returns>true if the file is supported, false otherwise.</returns>
        public bool Supports(string filename)
        {
            // Only the ending is compared, in lower case, so "A.INI" matches but "a.ini.bak" does
            // not.
            return filename.ToLower().EndsWith(".ini");
        }

        /// <summary>
        /// Loads the namespaces and properties off a file. This method loads the file and parses it, loading the
        /// namespaces and properties off it.
        /// </summary>
        /// <exception cref="InvalidConfigFileException">If the file is not formatted correctly.</exception>
        /// <exception cref="IOException">If an input/output error occurs.</exception>
        public Namespace[] LoadFromFile(string filename, ErrorCallback errorCallback)
        {
            // the arraylist used to accumulate the namespaces loaded off the file
            ArrayList namespaces = new ArrayList();

            // obtain a reader for the file file
            FileStream fileStream = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read);
            // The reader is built before the try, so a failure here leaves fileStream unclosed.
            StreamReader reader = new StreamReader(fileStream);

            try
            {
                // store the current namespace being parsed, it can contain the namespace for
                // further lines in the file
                Namespace currentNamespace = null;

                // read line by line
                for (string line = reader.ReadLine(); line != null; line = reader.ReadLine())
                {
                    // Comment markers count only in the first column; a line starting with
                    // whitespace and then "#" falls through to the later checks.
                    if (line.StartsWith("#") || line.StartsWith(";"))
                    {
                        // ignore lines with a # or ; in front
                    }
                    else if (line.StartsWith("[") && line.EndsWith("]"))
                    {
                        // this is the name of the namespace, start a new namespace and add it to the collection
                        currentNamespace = new Namespace(line.Substring(1, line.Length - 2));
                        // Sections are kept in file order and a repeated header creates a second
                        // namespace of the same name, not a merge.
                        namespaces.Add(currentNamespace);
                    }
                    else if (line.IndexOf("=") != -1)
                    {
                        // this is a property, it can either be incorrectly formatted or correctly and possibly
                        // arrayed separated by semicolons

                        if (currentNamespace != null)
                        {
                            // split the line into property name and value
                            string propertyName = line.Substring(0, line.IndexOf("=")).Trim();
                            // Only the first "=" splits name from value, so "a=b=c" gives name "a"
                            // and value "b=c".
                            string propertyValue = line.Substring(line.IndexOf("=") + 1).Trim();

                            // split the value by semicolon to support arrays
                            string[] propertyValueParts = propertyValue.Split(';');

                            // trim the values
                            for (int i = 0; i < propertyValueParts.Length; i++)
                            {
                                // Every part is trimmed, so "x= 1 ; 2" yields "1" and "2"; an
                                // empty value still gives one empty part.
                                propertyValueParts[i] = propertyValueParts[i].Trim();
                            }

                            // add a new property to the current namespace
                            currentNamespace.AddProperty(new Property(propertyName, propertyValueParts), errorCallback);
                        }
                        else
                        {
                            // A property before any section header makes the whole file invalid.
                            throw new InvalidConfigFileException();
                        }
                    }
                    else
                    {
                        // this is not a valid line of the configuration file and the input can not be non-empty (we check
                        // for comments before, so this is not a comment)
                        if (line.Length > 0)
                        {
                            // Blank lines are allowed; any other unrecognized non-empty text makes
                            // the file invalid.
                            throw new InvalidConfigFileException();
                        }
                    }
                }
            }
            finally
            {
                // close the end part of the file
                reader.Close();
                // Closing both in finally releases the file even when parsing throws.
                fileStream.Close();
            }

            // return the array of namespaces loaded
            return (Namespace[]) namespaces.ToArray(typeof(Namespace));
        }

        /// <summary>
        /// Saves the specified namespaces to a file. The collection of namespaces is saved to a file.
        /// </summary>
        /// <exception cref="IOException">If an input/output error occurs.</exception>
        public void SaveFile(Namespace[] namespaces, string filename)
        {
            // open a file for writing
            FileStream fileStream = new FileStream(filename, FileMode.Create);
            // FileMode.Create truncates an existing file, so a failure partway through leaves it
            // incomplete.
            StreamWriter writer = new StreamWriter(fileStream);

            try
            {
                // go through the collection of namespaces
                foreach (Namespace ns in namespaces)
                {
                    // output a line for the beginning of the namespace
                    writer.WriteLine("[" + ns.Name + "]");

                    // go through the collection of properties
                    foreach (Property property in ns.Properties)
                    {
                        // output the property name and join the collection of values using the semicolon
                        StringBuilder builder = new StringBuilder(property.Name + "=");

                        // now append the values
                        for (int i = 0; i < property.Values.Length; i++)
                        {
                            // Values are joined with ";" and no separator after the last, e.g. {1,2,3}
                            // becomes "1;2;3"; values containing ";" will come back split.
                            if (i != property.Values.Length - 1)
                            {
                                builder.Append(property.Values[i] + ";");
                            }
                            else
                            {
                                builder.Append(property.Values[i]);
                            }
                        }

                        // append the built line
                        writer.WriteLine(builder);
                    }

                    // leave a blank line at the end of the section for that namespace
                    writer.WriteLine();
                }
            }
            finally
            {
                // close the file, also when writing fails
                writer.Close();
                fileStream.Close();
            }
        }
    }
}
