/*
 * Runs LongOperationForm.Start with a fake operation that returns a fixed result after sending
 * prepared progress reports to the form, which Start sets as its provider. One test sends Setup,
 * StepData and End and expects the form to close by itself with OK. The other sends one Error and
 * expects the form to stay open, so a timer closes it.
 */
using System.Windows.Forms;
using LORDEZO.Core;
using LORDEZO.Forms.Dialogs;
using Xunit;

namespace LORDEZO.Tests.Dialogs
{
    public class LongOperationFormTests
    {
        /// <summary>Reports the given steps, then returns the result.</summary>
        private class Operation : IVTBLongOperationManager
        {
            /// <summary>
            /// Set by the form before Execute, which reports through it.
            /// </summary>
            public IVTBLongOperationProvider Provider { get; set; }
            public LongOperationProviderArguments[] Reports;
            public int Result;

            public int Execute()
            {
                // Each report is sent with 1 as its first argument, whatever its step.
                foreach (LongOperationProviderArguments a in Reports)
                    Provider.ReportProgress(1, a);
                return Result;
            }
        }

        /// <summary>
        /// MaximumStep is fixed at 2, matching steps 0, 1 and 2 of the first test; only Error
        /// reports carry code 7, which the failure test reads back as "Errore 7".
        /// </summary>
        private static LongOperationProviderArguments Arg(LongOperationArgumentType id, string msg, int step)
        {
            LongOperationProviderArguments a = new LongOperationProviderArguments(id);
            a.Message = msg;
            a.Step = step;
            a.MaximumStep = 2;
            a.ErrorCode = id == LongOperationArgumentType.Error ? 7 : 0;
            return a;
        }

        [Fact]
        public void OperationThatEndsClosesTheFormByItself()
        {
            LongOperationForm frm = new LongOperationForm();
            frm.Title = "@_Caricamento applicazione...";
            Operation op = new Operation
            {
                Reports = new[] {
                    Arg(LongOperationArgumentType.Setup, null, 0),
                    Arg(LongOperationArgumentType.StepData, "block 1", 1),
                    Arg(LongOperationArgumentType.End, null, 2) }
            };

            Assert.Equal(0, frm.Start(op));
            Assert.Same(frm, op.Provider);
            Assert.False(frm.Failed);
            Assert.Equal(DialogResult.OK, frm.DialogResult);
        }

        [Fact]
        public void FailedOperationKeepsTheFormOpenWithTheError()
        {
            LongOperationForm frm = new LongOperationForm();
            Operation op = new Operation
            {
                Reports = new[] { Arg(LongOperationArgumentType.Error, "no answer", 0) },
                Result = 7
            };
            bool seenOpen = false;
            Timer t = new Timer();
            t.Interval = 200;
            // The test closes the form once the failure is shown.
            t.Tick += delegate
            {
                // Until the failure is shown the tick does nothing, so the form is not closed
                // early.
                if (!frm.Failed)
                    return;
                seenOpen |= frm.Visible;
                frm.Close();
            };
            t.Start();

            // Start returns only after the timer's Close, so the ticks run inside it.
            int res = frm.Start(op);
            t.Stop();

            Assert.Equal(7, res);
            Assert.True(seenOpen);
            Assert.Equal("Errore 7", frm.Message);
        }
    }
}
