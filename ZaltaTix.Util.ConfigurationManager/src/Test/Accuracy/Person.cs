using System;

namespace ZaltaTix.Util.ConfigurationManager.Test.Accuracy
{
    /// <summary>
    /// <p>A test class used by the <i>TestConfigurationParser.cs</i> accuracy tests. Tests whether the CSN config is parsed correctly.</p>
    /// <p>This class is very simple indeed - only a constructor taking an argument, and a ToString method.</p>
    /// </summary>
    public class Person
    {
        /// <summary>The name to print out.</summary>
        private string name = "";

        /// <summary>Sole constructor.</summary>
        /// <param name="name">The name to print out.</param>
        public Person(string name)
        {
            // A null argument replaces the empty-string default, so the field holds exactly what
            // the configuration passed in.
            this.name = name;
        }

        /// <summary>ToString implementation.</summary>
        /// <returns>The person's name.</returns>
        public override String ToString()
        {
            // Returns the stored name unchanged, so tests can compare it directly against the
            // configured value; a null name yields null here.
            return name;
        }
    } // class Person
} // namespace
