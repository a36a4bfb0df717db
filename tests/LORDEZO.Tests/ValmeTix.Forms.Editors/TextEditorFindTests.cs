/*
 * Checks PxELSAVIATextEditor.FindNext. Each call selects the next match after the caret, and after
 * the last one the search wraps to the top. The search text is taken literally unless the third
 * flag is set, and flags narrow matching by case and whole word. EditorOn builds a fresh editor on
 * a POU named MAIN with the given source.
 */
using FastColoredTextBoxNS;
using ValmeTix.Data;
using ValmeTix.Forms.Editors.Text.ELSAVIA;
using Xunit;

namespace LORDEZO.Tests.ValmeTixFormsEditors
{
    public class TextEditorFindTests
    {
        private static PxELSAVIATextEditor EditorOn(string source)
        {
            PxELSAVIATextEditor editor = new PxELSAVIATextEditor();
            editor.SetPOU(new ValmeTixPOU { Name = "MAIN", SourceCode = source });
            return editor;
        }

        [Fact]
        public void FindNextSelectsEachMatchAfterTheCaretThenWrapsToTheTop()
        {
            using (PxELSAVIATextEditor editor = EditorOn("Counter = 0\r\nIf Counter > 5 Then\r\n    Counter = Counter + 1\r\nEndIf"))
            {
                editor.Selection = new Range(editor, 0, 1, 0, 1);

                Assert.True(editor.FindNext("counter", false, false, false));
                Assert.Equal(new Place(3, 1), editor.Selection.Start);
                Assert.Equal(new Place(10, 1), editor.Selection.End);

                Assert.True(editor.FindNext("counter", false, false, false));
                Assert.Equal(new Place(4, 2), editor.Selection.Start);
                Assert.True(editor.FindNext("counter", false, false, false));
                Assert.Equal(new Place(14, 2), editor.Selection.Start);

                // Past the last match the search starts again from the top, up to where it began.
                Assert.True(editor.FindNext("counter", false, false, false));
                Assert.Equal(new Place(0, 0), editor.Selection.Start);
                Assert.Equal("Counter", editor.Selection.Text);
            }
        }

        [Fact]
        public void FindNextTakesPlainTextLiterallyAndHonoursCaseAndWholeWord()
        {
            using (PxELSAVIATextEditor editor = EditorOn("axb = 1\r\nMotor.Speed = 2\r\nmotorSpeed = 3\r\nmotor = 4"))
            {
                editor.Selection = new Range(editor, 0, 1, 0, 1);
                // The dot is literal here, so "r.S" matches only "Motor.Speed", starting at 4.
                Assert.True(editor.FindNext("r.S", false, false, false));
                Assert.Equal(new Place(4, 1), editor.Selection.Start);

                Assert.True(editor.FindNext("motor", true, false, true));
                Assert.Equal(new Place(0, 3), editor.Selection.Start);

                Assert.True(editor.FindNext("a.b", false, true, false));
                Assert.Equal(new Place(0, 0), editor.Selection.Start);
            }
        }
    }
}
