/*
 * Shows a function-help tooltip under the caret of a text area while the user types a call. The
 * constructor subscribes to the text area's key presses. Typing '(' passes the word from
 * GetLeftWord(1) to the provider and shows the returned help text below the end of the selection.
 * Typing ')', Enter, Backspace or Escape hides the tooltip. With no provider, no text area or
 * empty help text, nothing is shown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LORDEZO.Core.Controls;
using ValmeTix.Forms.Editors.Text;

namespace LORDEZO.Core.CodeCompletion
{
    public class ELSAVIAFunctionHelpToolTip : ToolTip
    {
        #region Variables

        protected ELSAVIATextArea _tb;

        protected IVTBHelpTooltipProvider _provider;
       
        #endregion

        #region Constructors

        /// <summary>
        /// A null text area attaches no handler, and every show and hide helper then returns early,
        /// so the tooltip stays idle.
        /// </summary>
        public ELSAVIAFunctionHelpToolTip(ELSAVIATextArea tb)
        {
            _tb = tb;

            if (_tb != null)
            {
                _tb.KeyPressed += new KeyPressEventHandler(Tb_KeyPressed);
            }
        }
         
        #endregion

        #region Properties

        public IVTBHelpTooltipProvider Provider
        {
            get { return _provider; }
            set { _provider = value; }
        }
          
        #endregion

        #region Private Methods

        private void Tb_KeyPressed(object sender, KeyPressEventArgs e)
        {
            var text = String.Empty;

            switch (e.KeyChar)
            {
                case '(':            // 显示提示项                 
                    // Empty or null help text ends here, so words the provider does not know
                    // produce no popup.
                    text = GetFunctionName(); 
                    if (String.IsNullOrEmpty(text))
                        return;
                    Show(text);
                  
                    return;
                case ')':           //!< 退出
                    Hide();
                    return;   
                // Keys values cast to char match the control characters that KeyPress delivers: 13
                // for Enter, 8 for Backspace and 27 for Escape.
                case (char)Keys.Enter:         // 回车时
                    Hide();
                    return;
                case (char)Keys.Back:       // 退格删除时
                    Hide();
                    return;
                case (char)Keys.Escape:       // ESC
                    Hide();
                    return;
            }
        }

        protected virtual string GetFunctionName()
        {
            if (Provider == null)
                return String.Empty;

            if (_tb == null)
                return String.Empty;

            var word = _tb.GetLeftWord(1); 
            return Provider.GetFunctionHelpText(word); 
        }
 
        #endregion

        #region Public Methods

        protected virtual void Show(string text, Point pos)
        {
            if (_tb == null)
                return;
            Show(text, _tb, pos); 
        }

        protected virtual void Show(string text)
        {
            if (_tb == null)
                return ;

            var range = _tb.Selection;

            var pt = _tb.PlaceToPoint(range.End);
            // The point is moved down by one character height so that the tip sits below the typed
            // line instead of covering it.
            pt.Y += _tb.CharHeight;

            Show(text, pt);
        }

        protected void Hide()
        {
            if (_tb == null)
                return;
            Hide(_tb);
        }



        #endregion
         
 
    }
 
    public interface IVTBHelpTooltipProvider
    {
        string GetFunctionHelpText(string txt);
    }
   
}
