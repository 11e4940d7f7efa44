/*
 * Extension methods look up Form1 members by name through reflection, public or not, so tests can
 * read, write and invoke them. A name that does not exist ends in a NullReferenceException.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace deneme.Tests
{
    /// <summary>Reaches Form1's private controls, fields and handlers, as the designer and the events do.</summary>
    static class FormAccess
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        public static T Get<T>(this Form1 form, string name) => (T)typeof(Form1).GetField(name, Any).GetValue(form);

        public static void Set(this Form1 form, string name, object value) => typeof(Form1).GetField(name, Any).SetValue(form, value);

        public static object Call(this Form1 form, string name, params object[] args)
        {
            // Unwraps TargetInvocationException so the test sees the handler's own exception type;
            // the rethrow resets its stack trace.
            try { return typeof(Form1).GetMethod(name, Any).Invoke(form, args); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }

        public static void Click(this Form1 form, string handler) => form.Call(handler, form, EventArgs.Empty);
    }
}
