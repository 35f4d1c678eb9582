/*
 * Has the same shape as the ReplaceOld callback, but every namespace or property collision returns
 * KeepOld, and CriticalError returns true for any exception.
 */
using System;

namespace ZaltaTix.Util.ConfigurationManager.UnitTests {
    /// <summary>
    /// Test callback.
    /// </summary>
    public class TestErrorCallback2 : MarshalByRefObject, ErrorCallback {
        public ErrorAction NamespaceCollision(Namespace oldNamespace, Namespace newNamespace) {
            return ErrorAction.KeepOld;
        }

        public ErrorAction PropertyCollision(Namespace ns, Property oldProperty, Property newProperty) {
            return ErrorAction.KeepOld;
        }

        public  bool CriticalError(Exception exception) {
            return true;
        }
    }
}
