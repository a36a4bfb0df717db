using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Velrazo.Core.Globalization;

namespace Velrazo.Exception
{
    /// <summary>
    /// Handles the exceptions that nothing catches. Each one is appended to the log file given to
    /// MenageException; with showMessage the user is told and asked whether to send a report
    /// (through SendData, or the default mail program when UseDefaultMailProgram is set). An
    /// exception that ends the process raises CloseApplication first.
    /// </summary>
    public static class PxExceptionManager
    {
        private static string _logFile;
        private static bool _showMessage;

        public static event SendData SendData;
        public static event CloseApplication CloseApplication;

        public static bool UseDefaultMailProgram { get; set; } = true;

        public static string MailSubject { get; set; }

        public static string MailTo { get; set; }

        /// <summary>
        /// Catches the exceptions of the UI thread and of the application domain.
        /// </summary>
        public static void MenageException(string logFile, bool showMessage)
        {
            _logFile = logFile;
            _showMessage = showMessage;
            Application.ThreadException += Application_ThreadException;
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
        }

        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            Handle(e.Exception.ToString(), false);
        }

        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Handle(Convert.ToString(e.ExceptionObject), e.IsTerminating);
        }

        private static void Handle(string text, bool terminating)
        {
            WriteLog(text);
            if (_showMessage)
            {
                string question = Locale.Instance["@_Si è verificato un errore imprevisto:"] + "\n\n" + text + "\n\n"
                    + Locale.Instance["@_Inviare la segnalazione dell'errore?"];
                if (MessageBox.Show(question, MailSubject, MessageBoxButtons.YesNo, MessageBoxIcon.Error) == DialogResult.Yes)
                    Send(text);
            }
            if (terminating)
                CloseApplication?.Invoke(null, EventArgs.Empty);
        }

        private static void WriteLog(string text)
        {
            File.AppendAllText(_logFile, "[" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "]" + Environment.NewLine
                + text + Environment.NewLine + Environment.NewLine);
        }

        private static void Send(string text)
        {
            if (UseDefaultMailProgram)
                Process.Start("mailto:" + MailTo + "?subject=" + Uri.EscapeDataString(MailSubject ?? string.Empty)
                    + "&body=" + Uri.EscapeDataString(text));
            else
                SendData?.Invoke(null, MailTo, MailSubject, text, _logFile);
        }
    }
}
