/*
 * Small extension helpers. They turn event type arrays into an Expression, add doubles while
 * tolerating NaN, and run a delegate on the thread that owns a synchronizing object.
 */
using System;
using System.Linq;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;

namespace Lorvitor.ApplicationModel
{
    public static class MiscExtensions
    {
        public static Expression ToExpression(this IEventType[] infos)
        {
            // Projects each event type to its Type and converts the resulting array through the
            // ComponentModel extension.
            return (from info in infos
                   select info.Type).ToArray().ToExpression();
        }

        public static double AddNanSafe(this double first, double other)
        {
            // NaN counts as "no value" here: 3 plus NaN gives 3, NaN plus 3 gives 3, and only NaN
            // plus NaN gives NaN.
            if (Double.IsNaN(other))  return first;
            if (Double.IsNaN(first)) return other; 

            return first + other;
        }

        public static void InvokeIfRequired(this System.ComponentModel.ISynchronizeInvoke obj, System.Windows.Forms.MethodInvoker action)
        {
            if (obj == null)
            {
                //call directly
                action(); 
            }
            else
            {
                // A control that is disposing or already disposed gets no call at all, so the
                // action is dropped without notice.
                if (obj is System.Windows.Forms.Control) //we may not need to do anything if we our disposing
                {
                    var ctrl = obj as System.Windows.Forms.Control;
                    if (ctrl.Disposing || ctrl.IsDisposed)
                        return;
                }

                // When another thread owns the object, the action runs synchronously on that
                // thread. An ObjectDisposedException during the marshalled call is swallowed, so
                // the action may not have run when this returns.
                if (obj.InvokeRequired)
                {
                    try
                    {
                        var args = new object[0];
                        obj.Invoke(action, args);
                    }
                    catch (ObjectDisposedException)
                    {
                        
                    }
                }
                else
                {
                    action();
                }                
            }
        }
    }
}
