using System.Collections;

namespace ZaltaTix.Util.ConfigurationManager
{
    /// <summary>
    /// The data handler that database.mxml and accuracy.mxml name. It keeps the namespaces saved to it in
    /// memory, under the "Store" entry of its description. A store not saved to yet holds the namespace that
    /// the "Namespace" entry names, if there is one, with the description's other entries as properties.
    /// </summary>
    public class DummyDataHandler : IDataHandler
    {
        private static Hashtable stores = Hashtable.Synchronized(new Hashtable());

        private IDictionary properties;

        public DummyDataHandler(IDictionary properties)
        {
            this.properties = properties;
        }

        public IList Load(ErrorCallback errorCallback)
        {
            if (stores.Contains(properties["Store"]))
            {
                return (IList) stores[properties["Store"]];
            }

            ArrayList namespaces = new ArrayList();
            if (properties.Contains("Namespace"))
            {
                Namespace ns = new Namespace((string) properties["Namespace"]);
                foreach (DictionaryEntry entry in properties)
                {
                    if (!"Store".Equals(entry.Key) && !"Namespace".Equals(entry.Key))
                    {
                        ns.AddProperty(new Property((string) entry.Key, new string[] {(string) entry.Value}), errorCallback);
                    }
                }
                namespaces.Add(ns);
            }
            return namespaces;
        }

        public void Save(Namespace[] namespaces)
        {
            stores[properties["Store"]] = namespaces;
        }
    }
}
