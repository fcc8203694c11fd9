using System.Collections.Generic;

namespace Tests
{
    // An interface answered from a table of member names (get_X for properties; null for the rest), for the tests that
    // hand the program's classes an application, workspace or settings they only read.
    internal class Answering<T> : System.Runtime.Remoting.Proxies.RealProxy
    {
        private readonly Dictionary<string, object> _values;
        private Answering(Dictionary<string, object> values) : base(typeof(T)) { _values = values; }
        public static T Make(Dictionary<string, object> values) => (T)new Answering<T>(values).GetTransparentProxy();
        public override System.Runtime.Remoting.Messaging.IMessage Invoke(System.Runtime.Remoting.Messaging.IMessage msg)
        {
            var call = (System.Runtime.Remoting.Messaging.IMethodCallMessage)msg;
            _values.TryGetValue(call.MethodName, out object value);
            // an answer that depends on the arguments
            if (value is System.Func<object[], object> answer) value = answer(call.Args);
            return new System.Runtime.Remoting.Messaging.ReturnMessage(value, null, 0, call.LogicalCallContext, call);
        }
    }
}
