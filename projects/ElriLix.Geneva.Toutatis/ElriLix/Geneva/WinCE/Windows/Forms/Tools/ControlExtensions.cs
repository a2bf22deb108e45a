/*
 * Extension methods that run work on a control's UI thread, walk a control tree, and shrink a text
 * box font until its text fits. Each cross-thread helper wraps its work in ProtectCall, so
 * exceptions are caught there: disposal and thread aborts are ignored, and anything else goes to
 * Trace.Fail through TraceException. As a result, GetTextCrossThreadSafe returns an empty string
 * when its call was swallowed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.WinCE.Windows.Forms.Tools
{
    public static class ControlExtensions
    {
        private const string ClassName = "ControlExtensions";

        public static void InvokeIfRequired(this Control control, Action action)
        {
            SystemHelper.TraceFormat(ClassName, "InvokeIfRequired", "enter: ctrl={0}", control);
            // Control.Invoke blocks until the action has run on the control's thread and rethrows
            // its exceptions here, so ProtectCall handles them just like those of a direct call.
            ProtectCall(action: () =>
                                    {
                                        if (control.InvokeRequired == true)
                                        {
                                            SystemHelper.TraceFormat(ClassName, "InvokeIfRequired", "calling invoke: ctrl={0}", control);
                                            control.Invoke(action);
                                            SystemHelper.TraceFormat(ClassName, "InvokeIfRequired", "invoke leave: ctrl={0}", control);
                                        }
                                        else
                                        {
                                            SystemHelper.TraceFormat(ClassName, "InvokeIfRequired", "calling action: ctrl={0}", control);
                                            action();
                                            SystemHelper.TraceFormat(ClassName, "InvokeIfRequired", "leave action: ctrl={0}", control);
                                        }
                                    });
            SystemHelper.TraceFormat(ClassName, "InvokeIfRequired", "leave: ctrl={0}", control);
        }

        public static void BeginInvokeIfRequired(this Control control, Action action)
        {
            ProtectCall(action: () =>
                                    {
                                        if (control.InvokeRequired == true)
                                        {
                                            // BeginInvoke returns at once; exceptions thrown later
                                            // by the action on the control's thread are outside
                                            // ProtectCall, which only covers the queuing.
                                            control.BeginInvoke(action);
                                        }
                                        else
                                        {
                                            action();
                                        }
                                    });
        }

        public static T GetPropertyCrossThreadSafe<T>(this Control control, Func<T> methodCall)
        {
            object result = null;
            // Invoke is used whether or not it is required; called on the control's own thread, it
            // runs methodCall directly. If the call is swallowed, result is still null when it is
            // cast.
            ProtectCall(delegate { result = control.Invoke(methodCall); });
            return (T)result;
        }

        public static void SetTextCrossThreadSafe(this Control control, string text)
        {
            ProtectCall(delegate
                            {
                                if (control.InvokeRequired == true)
                                {
                                    control.Invoke(method: (Action) (() => control.Text = text));
                                }
                                else
                                {
                                    control.Text = text;
                                }
                            });
        }

        public static string GetTextCrossThreadSafe(this Control control)
        {
            string text = string.Empty;
            ProtectCall(delegate { control.Invoke(method: (Action) (() => text = control.Text)); });
            return text;
        }

        public static IEnumerable<Control> FindAllChildren(this Control startContainer)
        {
            List<Control> ret = new List<Control>();
            // Depth-first pre-order: each child is added before its own descendants, so a parent
            // always precedes its children in the result.
            foreach (Control child in startContainer.Controls)
            {
                ret.Add(child);
                if (child.Controls.Count > 0)
                {
                    ret.AddRange(FindAllChildren(child));
                }
            }
            return ret;
        }

        public static IEnumerable<Control> FindAllChildren(this Control startContainer, Func<Control, bool> match)
        {
            List<Control> ret = new List<Control>();
            foreach (Control child in startContainer.Controls)
            {
                // A child that fails match is skipped together with its whole subtree. For a
                // matching child, the recursive call uses the overload without match, so all its
                // descendants are added unfiltered.
                if (match(child))
                {
                    ret.Add(child);
                    if (child.Controls.Count > 0)
                    {
                        ret.AddRange(FindAllChildren(child));
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Measures on an offscreen bitmap one pixel smaller than the box and lowers the font in
        /// steps of 2 while the measured height exceeds the box height. The size is lowered after
        /// being applied, so a 14 pt font that never fits ends at 10 pt: it applies 14, 12 and 10,
        /// then textSize is 8 and the loop stops.
        /// </summary>
        public static void FitTextHeight(this TextBox box)
        {
            Bitmap bmp = new Bitmap(box.Width - 1, box.Height - 1);
            Graphics graphic = Graphics.FromImage(bmp);
            int minHeight = box.Height;
            float textSize = box.Font.Size;

            Size size;
            do
            {
                box.Font = new Font(box.Font.Name, textSize, box.Font.Style);
                size = graphic.MeasureString(box.Text, box.Font).ToSize();
                textSize -= 2;
            } while ((textSize > 8) && (minHeight < size.Height));
        }
        private static void TraceException(Exception e)
        {
            StringBuilder sb = new StringBuilder(string.Format(CultureInfo.InvariantCulture, "ControlExtensions.ProtectCall catch exception {0}:", e.Message));
            if (e.InnerException != null)
            {
                sb.AppendFormat("; inner=no.{0}:{1}", e.InnerException.GetType().Name, e.InnerException.Message);
            }
            sb.AppendFormat("{0}Stack trace:{0}{1}", Environment.NewLine, e.StackTrace);

            Trace.Fail(sb.ToString(), "VIEW");
        }

        /// <summary>
        /// ObjectDisposedException covers a control closed before the call, and
        /// ThreadAbortException covers the application shutting down; other exceptions are reported
        /// but not rethrown.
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
                TraceException(ex);
            }
        }
    }
}
