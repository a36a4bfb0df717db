/*
 * Keeps the current splash form in sf. The Set methods only store values in static fields, and
 * ShowSplashScreen reads them when it builds the form, so they take effect only if called before
 * Start. Start shows the form on a background thread. The Update methods forward to the form while
 * it exists, and CloseSplashScreen releases it.
 */
using System;
using System.Drawing;
using System.Threading;

namespace Velrazo.SplashScreen
{
    public static class PxSplashScreenClass
    {
        public enum TypeOfMessage { Success = 0, Warning, Error };
        private static PxSplashScreenForm sf = null;
        private static Image _backgroundImage = null;
        private static Color _splashBackColor = SystemColors.Window;
        private static Color _descriptionColor = SystemColors.WindowText;
        private static Size _formSize = Size.Empty;
        /// <summary>
        /// Passed unchanged to the form constructor; no setter here alters it.
        /// </summary>
        private static int _showInterval = 3000;

        public static void Start()
        {
            Thread newThread = new Thread(new ThreadStart(ShowSplashScreen));
            // A background thread does not keep the process alive once the foreground threads have
            // ended.
            newThread.IsBackground = true;
            newThread.Start();
        }

        public static void ShowSplashScreen()
        {
            // Only the first call builds a form; later calls do nothing until CloseSplashScreen
            // clears sf.
            if (sf == null)
            {
                sf = new PxSplashScreenForm(_backgroundImage, 
                    _showInterval, 
                    _splashBackColor, 
                    _descriptionColor);
                // Size.Empty (0 by 0) means no size was set, so the form keeps its own size;
                // SetSplashSize(new Size(0, 0)) is ignored the same way.
                if(_formSize != Size.Empty)
                {
                    sf.Size = _formSize;
                }
                sf.ShowSplashScreen();
            }
        }

        public static void CloseSplashScreen()
        {
            if (sf != null)
            {
                sf.CloseSplashScreen();
                // Clearing sf turns the Update methods into no-ops and lets a later Start build a
                // new form.
                sf = null;
            }
        }

        public static void UdpateVersionText(String Text)
        {
            if (sf != null)
            {
                sf.UdpateVersionText(Text);
            }
        }

        public static void UdpateStatusText(String Text)
        {
            if (sf != null)
            {
                sf.UdpateStatusText(Text);
            }
        }

        public static void UdpateStatusTextWithStatus(String Text, TypeOfMessage tom)
        {
            if (sf != null)
            {
                sf.UdpateStatusTextWithStatus(Text, tom);
            }
        }

        public static void SetBackgroundImage(string filename)
        {
            try
            {
                _backgroundImage = Image.FromFile(filename);
                
            }
            catch
            {
                // A missing or unreadable file drops any image set earlier instead of throwing.
                _backgroundImage = null;
            }
        }

        public static void SetBackgroundImage(Image image)
        {
            _backgroundImage = image;
        }

        public static void SetSplashBackColor(Color clr)
        {
            _splashBackColor = clr;
        }

        public static void SetDescriptionColor(Color clr)
        {
            _descriptionColor = clr;
        }

        public static void SetSplashSize(Size size)
        {
            _formSize = size;
        }
    }
}
