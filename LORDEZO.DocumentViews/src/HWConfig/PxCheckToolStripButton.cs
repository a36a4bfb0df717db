/*
 * Toolbar button that shows its checked state through colors. Setting Checked applies
 * SelectedBackColor and SelectedForeColor, or a transparent background with the system window text
 * color when cleared. Painting fills the clip area with SelectedBackColor before the base drawing.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace LORDEZO.DocumentViews.HWConfig
{
    public class PxCheckToolStripButton : ToolStripButton
    {

        public PxCheckToolStripButton()
        {
            this.CheckedChanged += new EventHandler(This_CheckedChanged);
        }

        /// <summary>
        /// Hides the base property instead of overriding it, so the colors change only when Checked
        /// is set through this type.
        /// </summary>
        new public Boolean Checked
        {
            get
            {
                return base.Checked;
            }
            set
            {
                base.Checked = value;
                this.UpdateState();
            }
        }

        void This_CheckedChanged(object sender, EventArgs e)
        {
        }

        void UpdateState()
        {
            if (this.Checked)
            {
                this.BackColor = SelectedBackColor;
                this.ForeColor = SelectedForeColor;
            }
            else
            {
                this.BackColor = Color.Transparent;
                this.ForeColor = SystemColors.WindowText;
            }
        }


        public Color SelectedBackColor
        {
            get;
            set;
        }

        public Color SelectedForeColor
        {
            get;
            set;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (Checked)
            {
                SolidBrush b = new SolidBrush(SelectedBackColor);
                // Filled before base painting so the text and image draw on top of the color.
                e.Graphics.FillRectangle(b, e.ClipRectangle);
                b.Dispose();
            }
            base.OnPaint(e);
        }

    }
}
