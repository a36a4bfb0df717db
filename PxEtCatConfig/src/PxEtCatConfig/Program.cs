/*
 * Application entry point: starts visual styles and runs the argument-driven MainForm on the
 * single-threaded apartment thread that Windows Forms needs.
 */
namespace PxEtCatConfig
{
    using System;
    using System.Windows.Forms;

    static class Program
	{
        /// <summary>
        /// Main principale della Applicazione
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm(args));
        }
	}

}
