using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace LORDEZO.Tests.Dialogs
{
    public class AddNewObjectFormTests
    {
        /// <summary>
        /// Oggetti ▸ Nuovo: the ID typed in its field is the one the dialog gives on Ok, which the
        /// callers convert and write into the .vco.
        /// </summary>
        [Fact]
        public void TypedIDIsTheNewObjectID()
        {
            using (AddNewObjectForm form = new AddNewObjectForm())
            {
                form.Show();
                Control[] fields = form.Controls.Cast<Control>().Where(c => !(c is Label) && !(c is Button)).OrderBy(c => c.Top).ToArray();
                fields[0].Text = "TypeM";
                fields[1].Text = "7";
                form.AcceptButton.PerformClick();
                Assert.Equal(DialogResult.OK, form.DialogResult);
                Assert.Equal("7", form.NewObjectID);
            }
        }
    }
}
