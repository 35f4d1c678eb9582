/*
 * Loads a configuration file through the shared manager, prints the namespaces of every loaded
 * file with their properties, sets one property and writes the loaded file out under a new name.
 * It returns 0 on success and 1 on wrong arguments, a missing property or any exception.
 */
using System;

namespace ZaltaTix.Util.ConfigurationManager.Example
{
    /// <summary>
    /// Loads a configuration file, prints its namespaces, properties and values, sets one value and saves
    /// the file in the format that the target's extension names.
    /// </summary>
    class Program
    {
        static int Main(string[] args)
        {
            if (args.Length != 5)
            {
                Console.WriteLine("Usage: config_example <file.ini|file.xml> <namespace> <property> <value> <saved.ini|saved.xml>");
                return 1;
            }

            try
            {
                ConfigManager manager = ConfigManager.GetInstance();
                manager.LoadFile(args[0]);
                // This covers all loaded files, including any the manager loaded from the
                // application settings when it was created, not only args[0].
                foreach (Namespace ns in manager.Namespaces)
                {
                    Console.WriteLine("[" + ns.Name + "]");
                    foreach (Property property in ns.Properties)
                    {
                        // Several values print joined by semicolons, so values a and b show as
                        // name=a;b.
                        Console.WriteLine(property.Name + "=" + string.Join(";", property.Values));
                    }
                }

                // SetValue also returns false when the namespace itself is absent.
                if (!manager.SetValue(args[1], args[2], args[3]))
                {
                    Console.WriteLine("Error: there is no property " + args[2] + " in namespace " + args[1] + ".");
                    return 1;
                }
                manager.SaveFileTo(args[0], args[4]);
                Console.WriteLine("Set " + args[1] + "." + args[2] + " to " + args[3] + " and saved " + args[4] + ".");
                return 0;
            }
            catch (Exception e)
            {
                Console.WriteLine("Error: " + e.GetType().Name + ": " + e.Message);
                return 1;
            }
        }
    }
}
