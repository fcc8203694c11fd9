using System.Collections.Generic;
using System.Linq;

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

    // Answers each file dialog that opens (Mono's own dialog form) with the file, as a user types its name and presses Open
    // or Save, and closes any other modal form (the message box that follows); it runs until disposed.
    internal static class FileDialogAnswer
    {
        public static System.Windows.Forms.Timer With(string file)
        {
            // Mono: MessageBoxEx's icon comes from libWin32.so (stubs/Win32), looked for beside the shadow-copied Core.dll
            var core = typeof(Lorvitor.SystemUI.Dialogs.MessageBoxExForm).Assembly;
            SignalSheetViewsTests.Natives(core);
            var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (var form in System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().Where(f => f.Visible && f.Modal).ToArray())
                {
                    var dialog = form.GetType().Name == "DialogForm" ? form.GetType().GetField("owner", flags).GetValue(form) : null;
                    if (dialog == null) { form.Close(); continue; }
                    ((System.Windows.Forms.ComboBox)typeof(System.Windows.Forms.FileDialog).GetField("fileNameComboBox", flags).GetValue(dialog)).Text = file;
                    ((System.Windows.Forms.Button)typeof(System.Windows.Forms.FileDialog).GetField("openSaveButton", flags).GetValue(dialog)).PerformClick();
                }
            };
            timer.Start();
            return timer;
        }
    }
}
