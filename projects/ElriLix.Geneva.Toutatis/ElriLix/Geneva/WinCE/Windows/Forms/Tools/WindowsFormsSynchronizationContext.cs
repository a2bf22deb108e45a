/*
 * Marshals actions onto the thread that created the instance, using a hidden control's window
 * handle as the target of Invoke and BeginInvoke. Post queues work without waiting, and Send waits
 * for it. Callers already on that thread run Send inline, while Post goes through
 * StrongTypedAsyncCaller. Each entry point wraps its work in ProtectCall, which reports unexpected
 * exceptions in a message box instead of passing them on.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using ElriLix.Geneva.WinCE.Tools;
using ElriLix.Geneva.WinCE.Windows.Forms.Tools.Properties;

namespace ElriLix.Geneva.WinCE.Windows.Forms.Tools
{
    ///<summary>
    /// Transfer actions between threads using an invisible system control as facilitator.
    ///</summary>
    public class WindowsFormsSynchronizationContext : ISynchronizationContext
    {
        private const string ClassName = "WinFormsSyncContext";

        // the "host" control where (methods for) actions are executed
        private readonly Control _contextControl;

        public WindowsFormsSynchronizationContext()
        {
            // Reading Handle forces the window to be created now, on the constructing thread.
            // InvokeRequired and Invoke are tied to the thread that owns the handle, so the
            // instance must be built on the UI thread it is meant to target.
            _contextControl = new Control();
            IntPtr createHandle = _contextControl.Handle;
        }

        public void Post(Action<object> action, object state)
        {
            ProtectCall(
                action:
                    () =>
                    {
                        if (_contextControl.InvokeRequired == true)
                        {
                            // early rescue, in case another thread has asked for an invoke
                            if (state == null)
                            {
                                // A null state is wrapped in a one-element array, because a null
                                // args array would pass no arguments to the one-parameter
                                // delegate.
                                _contextControl.BeginInvoke(action, new object[] { null });
                            }
                            else
                            {
                                _contextControl.BeginInvoke(action, state);
                            }
                        }
                        else
                        {
                            // The caller is on the owning thread, so the BeginInvoke is handed to
                            // StrongTypedAsyncCaller.AsyncCall with action and state. Because
                            // new[] { postState } builds an object array, a null state needs no
                            // special case here.
                            StrongTypedAsyncCaller.AsyncCall<Action<object>, object>(
                                function: (postAction, postState) => _contextControl.BeginInvoke(postAction, new[] { postState }), 
                                a: action, 
                                b: state);
                        }
                    });
        }

        public void Post(Action action)
        {
            ProtectCall(
                action:
                    () =>
                    {
                        if (_contextControl.InvokeRequired == true)
                        {
                            // early rescue, in case another thread has asked for an invoke
                            _contextControl.BeginInvoke(action);
                        }
                        else
                        {
                            StrongTypedAsyncCaller.AsyncCall<Action>(function: (postAction) => _contextControl.BeginInvoke(postAction), a: action);
                        }
                    });
        }

        public void Send(Action<object> action, object state)
        {
            ProtectCall(
                action:
                    () =>
                    {
                        if (_contextControl.InvokeRequired == true)
                        {
                            if (state == null)
                            {
                                // Same null wrapping as in Post; Invoke then blocks until the
                                // action has run on the owning thread.
                                _contextControl.Invoke(method: action, args: new object[] { null });
                            }
                            else
                            {
                                _contextControl.Invoke(method: action, args: new[] { state });
                            }
                        }
                        else
                        {
                            // Already on the owning thread, so the action runs inline and
                            // synchronously.
                            action(state);
                        }
                    });
        }

        public void Send(Action action)
        {
            ProtectCall(
                action:
                    () =>
                    {
                        if (_contextControl.InvokeRequired == true)
                        {
                            _contextControl.Invoke(action);
                        }
                        else
                        {
                            action();
                        }
                    });
        }

        /// <summary>
        /// Disposal and thread-abort exceptions are dropped. Anything else is traced and shown in a
        /// modal message box on the calling thread, so a failed Send does not throw to its caller.
        /// </summary>
        private static void ProtectCall(Action action)
        {
            try
            {
                action();
            }
            catch (ObjectDisposedException)
            {
                // noop: control was disposed/destroyed
            }
            catch (ThreadAbortException)
            {
                // noop: application was closed
            }
            catch (Exception ex)
            {
                StringBuilder sb = new StringBuilder(string.Format(CultureInfo.InvariantCulture, "WindowsFormsSynchronizationContext.Send/Post catch exception {0}:", ex.Message));
                if (ex.InnerException != null)
                {
                    sb.AppendFormat("; inner=no.{0}:{1}", ex.InnerException.GetType().Name, ex.InnerException.Message);
                }
                sb.AppendFormat("{0}Stack trace:{0}{1}", Environment.NewLine, ex.StackTrace);
                SystemHelper.TraceFormat(ClassName, "ProtectCall", sb.ToString());

                MessageBox.Show(Resources.ErrorAdvice + " \n" + sb, Resources.ErrorTitle);
            }
        }
    }
}
