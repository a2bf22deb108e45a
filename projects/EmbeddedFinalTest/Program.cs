/*
 * Entry point: runs the main test form's message loop until that form closes.
 */
using System;
using System.Windows.Forms;

namespace Embedded_FinalTest
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [MTAThread]
        static void Main()
        {
            Application.Run(new Emb_FinalForm());
        }
    }
}
