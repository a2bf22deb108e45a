using System;
using System.Windows.Forms;

namespace BuretteTest
{
    static class Program
    {
        /// <summary>
        /// Point d'entrée principal de l'application.
        /// </summary>
        [MTAThread]
        static void Main()
        {
            Application.Run(new BuretteParametersForm());
        }
    }
}
