/*
 * Parses the command line, builds the manager for the requested command, starts it with a Program
 * as its progress receiver, and polls until it stops. Progress text goes to standard output; each
 * error goes to standard error and sets the exit code that Main returns.
 */
using System;
using System.Threading;
using NgProg.Core;
using NgProg.Core.Communication;

namespace NgProg
{
    /// <summary>
    /// NgProg.exe: runs the command given by the arguments (CMD:upload, download, ...) and
    /// returns its NgProgExitCodes value
    /// </summary>
    public class Program : IOperationProvider
    {
        /// <summary>
        /// Stays Ok unless ProgressChanged receives an ErrorTxArgs.
        /// </summary>
        private int _exitCode = NgProgExitCodes.Ok;

        public static int Main(string[] args)
        {
            ArgumentsData data = new ArgumentsData();
            ArgumentsParser parser = new ArgumentsParser();
            if (!parser.Parse(args, data, true))
            {
                Console.Error.WriteLine(parser.ErrorMessage);
                Console.Error.WriteLine(data.UsageDescription);
                return NgProgExitCodes.ArgumentsError;
            }

            DefaultProgUIProvider uiProvider = new DefaultProgUIProvider();
            NgProgServices.Initialize(AppDomain.CurrentDomain.BaseDirectory, uiProvider);

            // A null manager means the factory does not recognize the command, which is reported
            // like a bad argument.
            BaseUploaderDownloader manager = NgProgManagersFactory.CreateManager(data.Command);
            if (manager == null)
            {
                Console.Error.WriteLine("Unknown command: " + data.Command);
                Console.Error.WriteLine(data.UsageDescription);
                return NgProgExitCodes.ArgumentsError;
            }

            SessionSettings session = new SessionSettings();
            session.UpdateFrom(data);

            Program program = new Program();
            manager.Start(program, session);
            // Start returns while the transfer is still running, so Main polls IsRunning every 100
            // ms.
            while (manager.IsRunning)
                Thread.Sleep(100);
            // Progress reports may still be on their way: the end or error state lets the application close
            for (int i = 0; i < 10 && !uiProvider.CanCloseApplication; i++)
                Thread.Sleep(100);

            return program._exitCode;
        }

        public void ProgressChanged(int code, object obj)
        {
            if (obj is TextArgs)
                Console.WriteLine(((TextArgs)obj).Message);
            if (obj is ErrorTxArgs)
            {
                ErrorTxArgs et = (ErrorTxArgs)obj;
                Console.Error.WriteLine("ERROR " + et.ErrorCode + ": " + et.Error);
                // A later error overwrites an earlier one, so the last reported code becomes the
                // exit code.
                _exitCode = et.ErrorCode;
            }
        }
    }
}
