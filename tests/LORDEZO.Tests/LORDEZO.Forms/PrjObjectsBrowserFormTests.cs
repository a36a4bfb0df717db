/*
 * Checks that the project objects browser's virtual variable list follows the kind selection
 * (VarTypes) and the name filter box. Rows reads each virtual item up to VirtualListSize as
 * "name|type|description". The test adds a page whose code declares its own variable, then narrows
 * the list step by step.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using LORDEZO.Core.Forms;
using LORDEZO.Core.Project;
using LORDEZO.Core.Services.Target;
using LORDEZO.Forms;
using Xunit;

namespace LORDEZO.Tests.Forms
{
    public class PrjObjectsBrowserFormTests : IDisposable
    {
        public void Dispose()
        {
            TempFolder.DeleteAll();
        }

        private static string[] Rows(ListView lv)
        {
            // A virtual ListView only materialises items on request, so rows are fetched by index
            // up to VirtualListSize, not by enumerating Items.
            return Enumerable.Range(0, lv.VirtualListSize).Select(i => lv.Items[i])
                .Select(it => it.Text + "|" + it.SubItems[1].Text + "|" + it.SubItems[2].Text).ToArray();
        }

        [Fact]
        public void VariableList_FollowsKindBoxesAndNameFilter()
        {
            ELSAVIAProjectManager project = FormsTestProject.Open(p => { });
            ELSAVIAPageSourceDocument page = (ELSAVIAPageSourceDocument)project.PagesManager.AddNewPage();
            // The VarsDef block is put in front of the existing page code, so page_speed becomes a
            // page-defined variable while the page keeps its own content.
            page.Code = "'#VarsDef\npage_speed as int\n'#EndVarsDef\n" + page.Code;
            using (ELSAVIAPrjObjectsBrowserForm form = new ELSAVIAPrjObjectsBrowserForm(project))
            {
                ListView vars = (ListView)form.Controls.Find("lvVars", true).Single();
                string[] all = Rows(vars);
                Assert.Contains("speed|INT|motor speed", all);
                string[] names = all.Select(r => r.Split('|')[0]).ToArray();
                Assert.Contains("MAX_SPEED", names);
                // The unfiltered list also holds the first variable of the current target.
                Assert.Contains(project.CurrentTarget.TargetVariables.Cast<ELSAVIAGlobalTargetDefinition>().First().Name, names);

                form.VarTypes = VariableTypes.vtGlobal;
                // Global variables only, in this order: the target and page variables are gone.
                Assert.Equal(new[] { "speed|INT|motor speed", "ratio|FLOAT|gear ratio" }, Rows(vars));

                ((TextBox)form.Controls.Find("tstFilter", true).Single()).Text = "SPE";
                // The upper-case filter "SPE" still keeps "speed", so matching ignores case, and
                // "ratio" drops out.
                Assert.Equal(new[] { "speed|INT|motor speed" }, Rows(vars));

                // The pages' own variables, with the page-defined box.
                form.VarTypes = VariableTypes.vtPagesVar;
                // Only names are compared, since only the name of the page variable is checked.
                Assert.Equal(new[] { "page_speed" }, Rows(vars).Select(r => r.Split('|')[0]));
            }
        }
    }
}
