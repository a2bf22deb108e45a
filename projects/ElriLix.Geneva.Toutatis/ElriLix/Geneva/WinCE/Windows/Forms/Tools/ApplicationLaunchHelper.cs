/*
 * Starts an external executable by path and reports failure to the supplied logger and to the user
 * in a message box. LaunchApplication starts the process, then polls briefly for its id while
 * pumping UI messages. LaunchExplorer only passes a fixed device path to it.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.WinCE.Windows.Forms.Tools
{
    public class ApplicationLaunchHelper
    {
        public static void LaunchApplication(ILogger logger, string applicationName)
        {
            Process p = new Process { StartInfo = { FileName = applicationName } };
            try
            {
                // Start returns false when no new process was started, which gets the same message
                // box as a missing id.
                if (p.Start() == true)
                {
                    bool hasId = false;
                    // Up to 10 attempts with a 10 ms sleep each, so the wait for an id is about
                    // 100 ms plus message pumping; DoEvents keeps the form responsive meanwhile.
                    for (int ix = 0; ix < 10; ix++)
                    {
                        try
                        {
                            System.Threading.Thread.Sleep(10);
                            Application.DoEvents();
                            // Reading Id throws InvalidOperationException while the process has no
                            // id, which sends this attempt to the catch and the loop on to its
                            // next pass.
                            int id = p.Id;
                            hasId = true;
                            logger.Log(LoggerSeverity.Information, "Application process (id=" + id + ")launched on attempt no." + ix, "SYSTEM");
                            break;
                        }
                        catch (InvalidOperationException)
                        {
                            logger.Log(LoggerSeverity.Error, "Exception catched on application process get id", "SYSTEM");
                        }
                    }
                    if (!hasId)
                    {
                        MessageBox.Show(string.Format("Unable to start application {0}!", applicationName));
                    }
                }
                else
                {
                    MessageBox.Show(string.Format("Unable to start application {0}!", applicationName));
                }
            }
            catch (InvalidOperationException)
            {
                logger.Log(LoggerSeverity.Error, "Invalid operation exception catched on application process start", "SYSTEM");
            }
            catch (Win32Exception)
            {
                logger.Log(LoggerSeverity.Error, string.Format("Win32 exception catched on application {0} process start", applicationName), "SYSTEM");
            }
            finally
            {
                // Dispose releases this Process object's resources; it does not end the launched
                // process.
                p.Dispose();
            }
        }

        public static void LaunchExplorer(ILogger logger)
        {
            LaunchApplication(logger, "\\windows\\explorer.exe");
        }
    }
}
