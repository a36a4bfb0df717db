using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace Velrazo.SplashScreen
{
    /// <summary>
    /// The splash window: background image, version text and status text. It runs its own
    /// message loop on the thread that calls ShowSplashScreen; the other methods may be called
    /// from any thread. It stays up at least showInterval milliseconds.
    /// </summary>
    public class PxSplashScreenForm : Form
    {
        private readonly Label _lblVersion = new Label();
        private readonly Label _lblStatus = new Label();
        private readonly Timer _closeTimer = new Timer();
        private readonly Stopwatch _shown = new Stopwatch();
        private readonly int _showInterval;
        private readonly Color _descriptionColor;
        private volatile bool _closeRequested;
        private readonly System.Threading.ManualResetEvent _closed = new System.Threading.ManualResetEvent(false);

        public PxSplashScreenForm(Image backgroundImage, int showInterval, Color backColor, Color descriptionColor)
        {
            _showInterval = showInterval;
            _descriptionColor = descriptionColor;

            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            TopMost = true;
            BackColor = backColor;
            BackgroundImage = backgroundImage;
            BackgroundImageLayout = ImageLayout.Stretch;
            if (backgroundImage != null)
                ClientSize = backgroundImage.Size;

            foreach (Label label in new[] { _lblStatus, _lblVersion })
            {
                label.Dock = DockStyle.Bottom;
                label.BackColor = Color.Transparent;
                label.ForeColor = descriptionColor;
                label.Height = 18;
                Controls.Add(label);
            }

            _closeTimer.Tick += delegate { CloseWhenShownLongEnough(); };
            _closeTimer.Interval = 100;
        }

        public void ShowSplashScreen()
        {
            _shown.Start();
            _closeTimer.Start();
            Application.Run(this);
        }

        /// <summary>
        /// Returns once the splash is closed: under Mono two threads pumping X11 events at once
        /// can lose the events that one of them waits for, so the caller's window work waits.
        /// </summary>
        public void CloseSplashScreen()
        {
            _closeRequested = true;
            _closed.WaitOne(_showInterval + 2000);
        }

        public void UdpateVersionText(string text)
        {
            SetText(_lblVersion, text, _descriptionColor);
        }

        public void UdpateStatusText(string text)
        {
            SetText(_lblStatus, text, _descriptionColor);
        }

        public void UdpateStatusTextWithStatus(string text, PxSplashScreenClass.TypeOfMessage tom)
        {
            Color color = _descriptionColor;
            if (tom == PxSplashScreenClass.TypeOfMessage.Warning)
                color = Color.Orange;
            else if (tom == PxSplashScreenClass.TypeOfMessage.Error)
                color = Color.Red;
            SetText(_lblStatus, text, color);
        }

        private void SetText(Label label, string text, Color color)
        {
            if (!IsHandleCreated)
            {
                label.Text = text;
                label.ForeColor = color;
                return;
            }
            BeginInvoke((MethodInvoker)delegate
            {
                label.Text = text;
                label.ForeColor = color;
            });
        }

        private void CloseWhenShownLongEnough()
        {
            if (_closeRequested && _shown.ElapsedMilliseconds >= _showInterval)
            {
                _closeTimer.Stop();
                Close();
                _closed.Set();
            }
        }
    }
}
