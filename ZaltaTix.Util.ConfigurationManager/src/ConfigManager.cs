using System;
using System.Collections;
using System.Reflection;

namespace ZaltaTix.Util.ConfigurationManager
{
    /// <summary>
    /// <para>
    /// The configuration manager holds the configuration files loaded by the application and gives access to
    /// their namespaces, properties and values. Values can be read as strings, parsed, converted to other
    /// types, changed and saved, and objects can be created from the class names they hold.
    /// </para>
    /// <para>
    /// One manager is shared by the application. When it is created, it loads the files listed, separated by
    /// semicolons, in the <c>ConfigManager.Files</c> setting of the application's configuration file.
    /// </para>
    /// </summary>
    ///
    /// <threadsafety>Mutable and not thread-safe.</threadsafety>
    public class ConfigManager
    {
        /// <summary>
        /// The application setting listing the files loaded when the manager is created or cleared.
        /// </summary>
        private const string FilesSetting = "ConfigManager.Files";

        /// <summary>
        /// The shared instance, created by the first call to <see cref="GetInstance"/>.
        /// </summary>
        private static ConfigManager instance = null;

        /// <summary>
        /// The loaded configuration files, in load order.
        /// </summary>
        private ArrayList files = new ArrayList();

        /// <summary>
        /// Creates the manager and loads the files listed in the application's configuration file.
        /// </summary>
        private ConfigManager()
        {
            LoadDefaultFiles();
        }

        /// <summary>
        /// Returns the shared manager, creating it on the first call.
        /// </summary>
        /// <returns>The shared manager.</returns>
        public static ConfigManager GetInstance()
        {
            lock (typeof(ConfigManager))
            {
                if (instance == null)
                {
                    instance = new ConfigManager();
                }
                return instance;
            }
        }

        /// <summary>
        /// Loads the files listed in the application's configuration file.
        /// </summary>
        private void LoadDefaultFiles()
        {
            string list = System.Configuration.ConfigurationManager.AppSettings[FilesSetting];
            if (list != null)
            {
                foreach (string filename in list.Split(';'))
                {
                    LoadFile(filename.Trim());
                }
            }
        }

        /// <summary>
        /// Removes every loaded file and loads the files listed in the application's configuration file again.
        /// </summary>
        public void Clear()
        {
            files.Clear();
            LoadDefaultFiles();
        }

        /// <summary>
        /// Loads a configuration file. A namespace clash with a loaded file throws.
        /// </summary>
        /// <param name="filename">The file to load.</param>
        /// <returns>The loaded file.</returns>
        public ConfigFile LoadFile(string filename)
        {
            return LoadFile(filename, null, null);
        }

        /// <summary>
        /// Loads a configuration file, putting all its properties into one new namespace.
        /// </summary>
        /// <param name="filename">The file to load.</param>
        /// <param name="newNamespace">The namespace to put the properties in, <c>null</c> to keep those of the file.</param>
        /// <returns>The loaded file.</returns>
        public ConfigFile LoadFile(string filename, string newNamespace)
        {
            return LoadFile(filename, newNamespace, null);
        }

        /// <summary>
        /// Loads a configuration file, letting the error callback decide the clashes.
        /// </summary>
        /// <param name="filename">The file to load.</param>
        /// <param name="errorCallback">Decides the clashes, <c>null</c> to throw on them.</param>
        /// <returns>The loaded file.</returns>
        public ConfigFile LoadFile(string filename, ErrorCallback errorCallback)
        {
            return LoadFile(filename, null, errorCallback);
        }

        /// <summary>
        /// Loads a configuration file, putting all its properties into one new namespace and letting the error
        /// callback decide the clashes.
        /// </summary>
        /// <param name="filename">The file to load.</param>
        /// <param name="newNamespace">The namespace to put the properties in, <c>null</c> to keep those of the file.</param>
        /// <param name="errorCallback">Decides the clashes, <c>null</c> to throw on them.</param>
        /// <returns>The loaded file.</returns>
        /// <exception cref="NullReferenceException">If the file name is <c>null</c>.</exception>
        /// <exception cref="System.IO.IOException">If the file cannot be read.</exception>
        /// <exception cref="UnknownFormatException">If no handler supports the file.</exception>
        /// <exception cref="InvalidConfigFileException">If the file is not formatted correctly.</exception>
        /// <exception cref="NamespaceClashException">If a namespace clash is not decided otherwise.</exception>
        /// <exception cref="PropertyClashException">If a property clash is not decided otherwise.</exception>
        public ConfigFile LoadFile(string filename, string newNamespace, ErrorCallback errorCallback)
        {
            ConfigFile file = new ConfigFile(filename, newNamespace, errorCallback);
            foreach (ConfigFile loaded in files)
            {
                file.MergeWith(loaded, errorCallback);
            }
            files.Add(file);
            return file;
        }

        /// <summary>
        /// Reloads a loaded file off the disk, or loads a file that is not loaded.
        /// </summary>
        /// <param name="filename">The file to reload.</param>
        /// <exception cref="MergeException">If the file holds merged namespaces or properties.</exception>
        public void ReloadFile(string filename)
        {
            ConfigFile file = GetConfigFile(filename);
            if (file == null)
            {
                LoadFile(filename);
            }
            else
            {
                file.Reload();
            }
        }

        /// <summary>
        /// Removes a loaded file. Nothing happens if the file is not loaded.
        /// </summary>
        /// <param name="filename">The file to remove.</param>
        public void RemoveFile(string filename)
        {
            files.Remove(GetConfigFile(filename));
        }

        /// <summary>
        /// Saves a loaded file.
        /// </summary>
        /// <param name="filename">The file to save.</param>
        /// <exception cref="ArgumentException">If the file is not loaded.</exception>
        /// <exception cref="MergeException">If the file holds merged namespaces or properties.</exception>
        public void SaveFile(string filename)
        {
            GetLoadedFile(filename).Save();
        }

        /// <summary>
        /// Saves a loaded file to another file, in the format that the new file's name gives.
        /// </summary>
        /// <param name="filename">The loaded file.</param>
        /// <param name="newFilename">The file to write.</param>
        /// <exception cref="ArgumentException">If the file is not loaded.</exception>
        /// <exception cref="MergeException">If the file holds merged namespaces or properties.</exception>
        /// <exception cref="UnknownFormatException">If no handler supports the new file.</exception>
        public void SaveFileTo(string filename, string newFilename)
        {
            GetLoadedFile(filename).SaveTo(newFilename);
        }

        /// <summary>
        /// Returns a loaded file, throwing if it is not loaded.
        /// </summary>
        private ConfigFile GetLoadedFile(string filename)
        {
            ConfigFile file = GetConfigFile(filename);
            if (file == null)
            {
                throw new ArgumentException(filename + " is not loaded.", "filename");
            }
            return file;
        }

        /// <summary>
        /// The loaded files, in load order.
        /// </summary>
        public ConfigFile[] ConfigFiles
        {
            get
            {
                return (ConfigFile[]) files.ToArray(typeof(ConfigFile));
            }
        }

        /// <summary>
        /// The namespaces of the loaded files, in load order. A namespace merged into several files is given once.
        /// </summary>
        public Namespace[] Namespaces
        {
            get
            {
                ArrayList namespaces = new ArrayList();
                foreach (ConfigFile file in files)
                {
                    foreach (Namespace ns in file.Namespaces)
                    {
                        if (!namespaces.Contains(ns))
                        {
                            namespaces.Add(ns);
                        }
                    }
                }
                return (Namespace[]) namespaces.ToArray(typeof(Namespace));
            }
        }

        /// <summary>
        /// Returns a loaded file.
        /// </summary>
        /// <param name="filename">The name the file was loaded with.</param>
        /// <returns>The file, <c>null</c> if it is not loaded.</returns>
        public ConfigFile GetConfigFile(string filename)
        {
            foreach (ConfigFile file in files)
            {
                if (file.FileName == filename)
                {
                    return file;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns a namespace of the loaded files.
        /// </summary>
        /// <param name="name">The name of the namespace.</param>
        /// <returns>The namespace, <c>null</c> if there is none of that name.</returns>
        public Namespace GetNamespace(string name)
        {
            foreach (Namespace ns in Namespaces)
            {
                if (ns.Name == name)
                {
                    return ns;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns a namespace of the loaded files, as <see cref="GetNamespace"/> does.
        /// </summary>
        public Namespace this[string name]
        {
            get
            {
                return GetNamespace(name);
            }
        }

        /// <summary>
        /// Returns a property of a namespace.
        /// </summary>
        /// <param name="ns">The name of the namespace.</param>
        /// <param name="property">The name of the property.</param>
        /// <returns>The property, <c>null</c> if the namespace or the property is not there.</returns>
        public Property GetProperty(string ns, string property)
        {
            Namespace found = GetNamespace(ns);
            return found == null ? null : found.GetProperty(property);
        }

        /// <summary>
        /// Returns the first value of a property.
        /// </summary>
        /// <returns>The value, <c>null</c> if the namespace or the property is not there.</returns>
        public string GetValue(string ns, string property)
        {
            Property found = GetProperty(ns, property);
            return found == null ? null : found.Value;
        }

        /// <summary>
        /// Returns the values of a property.
        /// </summary>
        /// <returns>The values, <c>null</c> if the namespace or the property is not there.</returns>
        public string[] GetValues(string ns, string property)
        {
            Property found = GetProperty(ns, property);
            return found == null ? null : found.Values;
        }

        /// <summary>
        /// Sets a property to one value.
        /// </summary>
        /// <returns><c>true</c> if the property was set, <c>false</c> if it is not there.</returns>
        public bool SetValue(string ns, string property, string value)
        {
            Property found = GetProperty(ns, property);
            if (found == null)
            {
                return false;
            }
            found.Value = value;
            return true;
        }

        /// <summary>
        /// Sets the values of a property.
        /// </summary>
        /// <returns><c>true</c> if the property was set, <c>false</c> if it is not there.</returns>
        public bool SetValues(string ns, string property, string[] values)
        {
            Property found = GetProperty(ns, property);
            if (found == null)
            {
                return false;
            }
            found.Values = values;
            return true;
        }

        /// <summary>
        /// Throws <see cref="ArgumentNullException"/> for a <c>null</c> argument and
        /// <see cref="ArgumentException"/> for an empty string.
        /// </summary>
        private static void CheckArgument(object arg, string name)
        {
            if (arg == null)
            {
                throw new ArgumentNullException(name);
            }
            if (arg is string && ((string) arg).Length == 0)
            {
                throw new ArgumentException(name + " cannot be empty.", name);
            }
        }

        /// <summary>
        /// Returns the first value of a property, parsed by the given preference.
        /// </summary>
        public string GetValue(string ns, string property, IParsingPreference preference)
        {
            CheckArgument(ns, "ns");
            CheckArgument(property, "property");
            CheckArgument(preference, "preference");
            return preference.Parse(GetValue(ns, property));
        }

        /// <summary>
        /// Returns the values of a property, each parsed by the given preference.
        /// </summary>
        public string[] GetValues(string ns, string property, IParsingPreference preference)
        {
            CheckArgument(ns, "ns");
            CheckArgument(property, "property");
            CheckArgument(preference, "preference");
            string[] values = (string[]) GetValues(ns, property).Clone();
            for (int i = 0; i < values.Length; i++)
            {
                values[i] = preference.Parse(values[i]);
            }
            return values;
        }

        /// <summary>
        /// Returns the first value of a property converted to the given type by the default converter.
        /// </summary>
        public object GetValue(string ns, string property, Type type)
        {
            return GetValue(ns, property, type, DefaultStringConverter.Instance);
        }

        /// <summary>
        /// Returns the first value of a property converted to the given type.
        /// </summary>
        public object GetValue(string ns, string property, Type type, IStringConverter converter)
        {
            CheckArgument(ns, "ns");
            CheckArgument(property, "property");
            CheckArgument(type, "type");
            CheckArgument(converter, "converter");
            return converter.Convert(GetValue(ns, property), type);
        }

        /// <summary>
        /// Returns the values of a property converted by the default converter, in an array of the given type.
        /// </summary>
        public Array GetValues(string ns, string property, Type type)
        {
            return GetValues(ns, property, type, DefaultStringConverter.Instance);
        }

        /// <summary>
        /// Returns the values of a property converted by the given converter, in an array of the given type.
        /// </summary>
        public Array GetValues(string ns, string property, Type type, IStringConverter converter)
        {
            CheckArgument(ns, "ns");
            CheckArgument(property, "property");
            CheckArgument(type, "type");
            CheckArgument(converter, "converter");
            string[] values = GetValues(ns, property);
            Array result = Array.CreateInstance(type, values.Length);
            for (int i = 0; i < values.Length; i++)
            {
                result.SetValue(converter.Convert(values[i], type), i);
            }
            return result;
        }

        /// <summary>
        /// Returns the first value of a property as an integer.
        /// </summary>
        /// <exception cref="FormatException">If the value is not an integer.</exception>
        public int GetIntValue(string ns, string property)
        {
            CheckArgument(ns, "ns");
            CheckArgument(property, "property");
            return Int32.Parse(GetValue(ns, property));
        }

        /// <summary>
        /// Returns the values of a property as integers.
        /// </summary>
        /// <exception cref="FormatException">If a value is not an integer.</exception>
        public int[] GetIntValues(string ns, string property)
        {
            CheckArgument(ns, "ns");
            CheckArgument(property, "property");
            return Array.ConvertAll(GetValues(ns, property), new Converter<string, int>(Int32.Parse));
        }

        /// <summary>
        /// Returns the first value of a property as a double.
        /// </summary>
        /// <exception cref="FormatException">If the value is not a number.</exception>
        public double GetDoubleValue(string ns, string property)
        {
            CheckArgument(ns, "ns");
            CheckArgument(property, "property");
            return Double.Parse(GetValue(ns, property));
        }

        /// <summary>
        /// Returns the values of a property as doubles.
        /// </summary>
        /// <exception cref="FormatException">If a value is not a number.</exception>
        public double[] GetDoubleValues(string ns, string property)
        {
            CheckArgument(ns, "ns");
            CheckArgument(property, "property");
            return Array.ConvertAll(GetValues(ns, property), new Converter<string, double>(Double.Parse));
        }

        /// <summary>
        /// Creates an object of the class named by a property, with its default constructor. The class is
        /// looked for in the assemblies already loaded.
        /// </summary>
        public object CreateInstance(string ns, string property, Type type)
        {
            return CreateInstance(ns, property, new object[0], type);
        }

        /// <summary>
        /// Creates an object of the class named by a property, with the constructor taking the given
        /// arguments. The class is looked for in the assemblies already loaded.
        /// </summary>
        public object CreateInstance(string ns, string property, object[] args, Type type)
        {
            CheckArgument(ns, "ns");
            CheckArgument(property, "property");
            CheckArgument(args, "args");
            CheckArgument(type, "type");
            return Create(ns, property, null, args, type);
        }

        /// <summary>
        /// Creates an object of the class named by a property, with its default constructor. The class is
        /// looked for in the assembly named by another property of the namespace.
        /// </summary>
        public object CreateInstance(string ns, string property, string assemblyProperty, Type type)
        {
            return CreateInstance(ns, property, assemblyProperty, new object[0], type);
        }

        /// <summary>
        /// Creates an object of the class named by a property, with the constructor taking the given
        /// arguments. The class is looked for in the assembly named by another property of the namespace.
        /// </summary>
        public object CreateInstance(string ns, string property, string assemblyProperty, object[] args, Type type)
        {
            CheckArgument(ns, "ns");
            CheckArgument(property, "property");
            CheckArgument(assemblyProperty, "assemblyProperty");
            CheckArgument(args, "args");
            CheckArgument(type, "type");
            return Create(ns, property, assemblyProperty, args, type);
        }

        /// <summary>
        /// Creates an object of the class named by a property.
        /// </summary>
        /// <param name="ns">The namespace of the properties.</param>
        /// <param name="property">The property whose value is the class name.</param>
        /// <param name="assemblyProperty">The property whose value is the assembly name, <c>null</c> to look
        /// for the class in the assemblies already loaded.</param>
        /// <param name="args">The arguments of the constructor.</param>
        /// <param name="type">The type the object must be of.</param>
        /// <returns>The created object.</returns>
        /// <exception cref="InstanceCreationException">If the class cannot be found, loaded or created, or is
        /// not of the given type.</exception>
        private object Create(string ns, string property, string assemblyProperty, object[] args, Type type)
        {
            string className = GetValue(ns, property);
            try
            {
                Type created = null;
                if (assemblyProperty != null)
                {
                    created = Assembly.Load(GetValue(ns, assemblyProperty)).GetType(className);
                }
                else
                {
                    foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                    {
                        created = created ?? assembly.GetType(className);
                    }
                }

                if (created == null || !type.IsAssignableFrom(created))
                {
                    throw new InstanceCreationException("The class " + className + " is not found or is not a " + type + ".");
                }
                return Activator.CreateInstance(created, args);
            }
            catch (InstanceCreationException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new InstanceCreationException("An instance of " + className + " cannot be created.", e);
            }
        }
    }
}
