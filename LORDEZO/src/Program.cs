/*
 * Starts the application. It records the install location in the current user's registry, sends
 * unhandled exceptions to a timestamped log and to bug-report mail, and initialises the ELSAVIA
 * services. Before any form opens, it may hand over to an external updater. It then parses the
 * command line and runs either MainForm or MainCliForm. SendBug and SendRequestFeature reuse the
 * BugTrackerManager set up in Main, so they depend on Main having reached that setup.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Velrazo.BugTracker;
using Velrazo.Exception;
using LORDEZO.Core.Services;
using Velrazo.UpdateChecker;
using Microsoft.Win32;
using LORDEZO.Core;
using System.Reflection;

namespace LORDEZO
{
    static class Program
    {
        public const string UpdatePath = "_UpdateData";
        private static BugTrackerManager _mng = null;
        private static string appRegKey = @"SOFTWARE\Velrazo\LORDEZO";

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
 
            // Folder of the executable, used for the registry value, the Logs folder, service
            // initialisation and the update check.
            string path = System.IO.   Path.GetDirectoryName(Application.ExecutablePath); 
            RegistrySuiteData(Application.ExecutablePath);
            var now = DateTime.Now;
            // Stores the install folder under the InstallPath subkey as value "LORDEZO"; if the key
            // cannot be opened, startup continues without it.
            RegistryKey regkey = Registry.CurrentUser.CreateSubKey(appRegKey + @"\InstallPath");
            if (regkey != null)
            {
                regkey.SetValue("LORDEZO", path);
                regkey.Close();
            }
            //gestione exception e errori
            string fileLog = path + System.IO.Path.DirectorySeparatorChar.ToString() + "Logs";
            if (!Directory.Exists(fileLog))
                Directory.CreateDirectory(fileLog);
            // Builds Logs\Exception_day_month_year_hour_minute_second.txt from a single DateTime
            // read; the fields are not zero-padded, so minute 7 gives "7" rather than "07".
            fileLog += System.IO.Path.DirectorySeparatorChar.ToString() + "Exception_" + now.Day.ToString()
                + "_" + now.Month.ToString() + "_" + now.Year.ToString() + "_" + now.Hour.ToString()
                + "_" + now.Minute.ToString() + "_" + now.Second.ToString() + ".txt";
            // Exception handling is configured before the services load and before any form runs.
            PxExceptionManager.MenageException(fileLog, true);
            PxExceptionManager.UseDefaultMailProgram = false;
            PxExceptionManager.MailSubject = Application.ProductName + " - Errore";
            PxExceptionManager.SendData += new SendData(ExceptionManager_SendData);
            PxExceptionManager.CloseApplication += new CloseApplication(ExceptionManager_CloseApplication);
            // The rendering default must be set before the first window is created in the process,
            // so both calls come before the update message box and Application.Run.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);
            AppDomain.CurrentDomain.AssemblyLoad += new AssemblyLoadEventHandler(CurrentDomain_AssemblyLoad);

            //carico i servizi ELSAVIA
            ELSAVIAServiceManager.Init(path);
            ELSAVIAServiceManager.LoggingService.Info("Servizi inizializzati");
            //controllo l'aggioramento
            if (args.Length == 0 && CheckUpdate(path))
                return;
            ELSAVIAServiceManager.LoggingService.Info("Avvio programma");
            // The exception manager and the bug tracker sender both mail the address from
            // settings, which can only be read after Init.
            PxExceptionManager.MailTo = ELSAVIAServiceManager.SettingsService.ExceptionMailTo;
            _mng = BugTrackerManager.Instance;
            BugTrackerMailSender sender = new BugTrackerMailSender();
            _mng.Sender = sender;
            sender.Configure(null);
            sender.MailTo = ELSAVIAServiceManager.SettingsService.ExceptionMailTo;
            _mng.AddApplicationData("#APPLICATION#", Application.ProductName);
            _mng.AddApplicationData("#VERSION#", Application.ProductVersion);
            _mng.AddApplicationData("#OS#");
            _mng.AddApplicationData("#DATE#");

            ELSAVIACommandLineParser comm = new ELSAVIACommandLineParser();
            comm.ParseCmdLine(args);
            // A project file on the command line without OnlyFile selects MainCliForm; no project
            // file, or OnlyFile set, opens the full MainForm.
            if (comm.OnlyFile || (string.IsNullOrEmpty(comm.ProjectFile)))
                Application.Run(new MainForm(comm));
            else
            {
                Application.Run(new MainCliForm(comm));
            }
            ELSAVIAServiceManager.LoggingService.Info("Chiusura programma");
        }

        private static void CurrentDomain_AssemblyLoad(object sender, AssemblyLoadEventArgs args)
        {
        }

        private static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            return null;
        }


        /// <summary>
        /// Returns true only when the _UpdateData folder exists under pth, after starting
        /// ELSAVIA2Updater.exe from pth. Otherwise it queries PxUpdaterChecker and returns false
        /// whatever the answer.
        /// </summary>
        static bool CheckUpdate(string pth)
        {
            if (!Directory.Exists(pth + System.IO.Path.DirectorySeparatorChar.ToString() + UpdatePath))//vuol dire che non sono in modalità update
            {
                PxUpdaterChecker checker = new PxUpdaterChecker("ftp://updates.example/web/file_download",
                                                                                      "<FTP_USERNAME>",
                                                                                      "<FTP_PASSWORD>");
                int res = checker.CheckUpdateInfo("LORDEZO", new Version(Application.ProductVersion));

                // Only a result of 3 shows a message, listing the running and released versions;
                // any other result shows nothing.
                if (res == 3)
                {
                    MessageBox.Show(ELSAVIAServiceManager.LocaleService["@_E' stata rilasciata una nuova versione"] +"\n" + ELSAVIAServiceManager.LocaleService["@_Versione corrente : "] + Application.ProductVersion.ToString() + "\n" + ELSAVIAServiceManager.LocaleService["@_Versione rilasciata : "] + checker.LastVersion.ToString(), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }

                return false;
            }

            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(pth + System.IO.Path.DirectorySeparatorChar.ToString()+ "ELSAVIA2Updater.exe") { UseShellExecute = true });
            return true;

        }

        static void ExceptionManager_CloseApplication(object sender, EventArgs e)
        {
            // Backs up the global project when the exception manager raises its close-application
            // event.
            ELSAVIAGlobalProject.GlobalProject.Backup();
        }

        static void ExceptionManager_SendData(object sender, string mailto, string mailobject, string mailbody, string attachname)
        {
            SendBug(mailbody, attachname);
        }
        public static void SendBug(string data, string attachname)
        {
            // Reset runs before each report's data is added; bug reports and feature requests
            // share this manager and differ only in the #TYPE# value.
            _mng.Reset();
            _mng.AddData("#TYPE#", BugTrackerBaseDataType.dtBug);
            _mng.AddData("#OPTIONAL_MESSAGE#", data);
            // A missing or null attachment path sends the report without a file.
            if (File.Exists(attachname))
                _mng.AddFile(attachname);
            _mng.Send();
        }

        public static void SendRequestFeature(string data, string attachname)
        {
            _mng.Reset();
            _mng.AddData("#TYPE#", BugTrackerBaseDataType.dtSuggestion);
            _mng.AddData("#OPTIONAL_MESSAGE#", data);
            if (File.Exists(attachname))
                _mng.AddFile(attachname);
            _mng.Send();
        }

        static void RegistrySuiteData(string appPath)
        {
            RegistryKey regkey = null;
            try
            {
                regkey = Registry.CurrentUser.CreateSubKey(appRegKey);
                if (regkey == null)
                {
                    return;
                }
                // Stores the executable path as the key's default value, then sets bit 1 of Flags
                // and keeps the other bits: a missing Flags gives 1, and Flags 4 becomes 5.
                regkey.SetValue("", appPath);
                int flags = 0;
                object oflags = regkey.GetValue("Flags");
                if (oflags == null)
                {
                    flags = 1;
                    oflags = flags;
                }
                else
                {
                    // A Flags value that is not an int makes this cast throw; the empty catch then
                    // leaves Flags unchanged and startup continues.
                    flags = (int)oflags;
                    flags |= 1;
                }
                regkey.SetValue("Flags", flags);
            }
            catch
            {
            }
            finally
            {
                if (regkey != null)
                    regkey.Close();
            }
        }
    } 
}
