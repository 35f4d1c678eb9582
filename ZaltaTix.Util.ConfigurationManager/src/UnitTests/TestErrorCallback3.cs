/*
 * Error callback answering Merge to every namespace and property collision and true to every
 * critical error; deriving from MarshalByRefObject makes remoting pass it by reference.
 */
namespace ZaltaTix.Util.ConfigurationManager.UnitTests {
    /// <summary>
    /// Test callback.
    /// </summary>
    public class TestErrorCallback3 : System.MarshalByRefObject, ErrorCallback {
        public ErrorAction NamespaceCollision(Namespace oldNamespace, Namespace newNamespace) {
            return ErrorAction.Merge;
        }

        public ErrorAction PropertyCollision(Namespace ns, Property oldProperty, Property newProperty) {
            return ErrorAction.Merge;
        }

        public  bool CriticalError(System.Exception exception) {
            return true;
        }
    }
}
