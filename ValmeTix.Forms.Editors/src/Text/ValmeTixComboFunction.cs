/*
 * Combo box restricted to choosing listed items; typing free text is disabled.
 */
using System.Windows.Forms;

namespace ValmeTix.Forms.Editors.Text
{
   public class ValmeTixComboFunction : ComboBox
   {
      public ValmeTixComboFunction()
      {
         this.DropDownStyle = ComboBoxStyle.DropDownList;
      }
   }
}
