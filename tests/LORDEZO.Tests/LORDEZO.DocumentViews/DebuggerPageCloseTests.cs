using LORDEZO.Core.Plugins;
using LORDEZO.DocumentViews.DebuggerView;
using Xunit;

namespace LORDEZO.Tests.DebuggerPage
{
    public class DebuggerPageCloseTests
    {
        /// <summary>
        /// Debug > Stop closes the debugger page; the page has nothing to save, so its closing is
        /// not cancelled.
        /// </summary>
        [Fact]
        public void DebuggerPageClosesWhenTheDebuggerStops()
        {
            ELSAVIAExtensionForm form = new ELSAVIAExtensionForm();
            form.Extension = new ELSAVIADebuggerView();
            form.Show();
            form.DockHandler.Close();
            Assert.True(form.IsDisposed);
        }
    }
}
