/*
 * Checks that once PxExceptionManager.MenageException is given a fresh temporary log file, each
 * exception raised through Application.OnThreadException is appended there, so both of two
 * successive failures are found in the file's text.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Velrazo.Exception;
using Xunit;

namespace LORDEZO.Tests.Velrazo
{
    public class PxExceptionManagerTests
    {
        [Fact]
        public void ExceptionOfTheUIThreadIsAppendedToTheLog()
        {
            // A new GUID in the name gives each run its own log, so text from an earlier run
            // cannot satisfy the assertions.
            string log = Path.Combine(Path.GetTempPath(), "Exception_" + Guid.NewGuid().ToString("N") + ".txt");
            try
            {
                PxExceptionManager.MenageException(log, false);

                Application.OnThreadException(new InvalidOperationException("first failure"));
                Application.OnThreadException(new ArgumentException("second failure"));

                string text = File.ReadAllText(log);
                Assert.Contains("System.InvalidOperationException: first failure", text);
                Assert.Contains("System.ArgumentException: second failure", text);
            }
            finally
            {
                // This runs even when an assertion fails, so no log is left in the temp folder.
                File.Delete(log);
            }
        }
    }
}
