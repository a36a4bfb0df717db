/*
 * Tests the ELSAVIA text editors. A PxELSAVIATextCodeEditor bound to a POU keeps edits to itself
 * until command 1 copies them into SourceCode. The other tests cover PxELSAVIATextEditor's comment
 * toggle, GetLeftWord and IsInComment. Range and Place take the character before the line, both
 * zero-based.
 */
using FastColoredTextBoxNS;
using ValmeTix.Data;
using ValmeTix.Forms.Editors.Text;
using ValmeTix.Forms.Editors.Text.ELSAVIA;
using Xunit;

namespace LORDEZO.Tests.ValmeTixFormsEditors
{
    public class TextCodeEditorTests
    {
        [Fact]
        public void EditsInTheCodeEditorReachThePOUOnCommandOne()
        {
            ValmeTixPOU pou = new ValmeTixPOU { Name = "MAIN", SourceCode = "Counter = 0\r\nEndFunction" };
            using (PxELSAVIATextCodeEditor codeEditor = new PxELSAVIATextCodeEditor())
            {
                object changedBy = null;
                codeEditor.TextChanged += (s, e) => changedBy = s;
                codeEditor.SetPOU(pou);
                PxELSAVIATextEditor editor = (PxELSAVIATextEditor)codeEditor.EditorControl;
                editor.Selection = new Range(editor, 11, 0, 11, 0);

                editor.InsertText("\r\nCounter = Counter + 1");

                Assert.Same(codeEditor, changedBy);
                // The insert raised TextChanged from the code editor, yet the POU still holds its
                // old text.
                Assert.Equal("Counter = 0\r\nEndFunction", pou.SourceCode);
                // MenageCommand returns false for 2 and true for 1, and only 1 writes the text
                // back.
                Assert.False(codeEditor.MenageCommand(2, null));
                Assert.True(codeEditor.MenageCommand(1, null));
                Assert.Equal("Counter = 0\r\nCounter = Counter + 1\r\nEndFunction", pou.SourceCode);

                // Reloading the source keeps the caret where it was.
                codeEditor.UpdateCode();
                Assert.Equal(new Place(21, 1), editor.Selection.End);
            }
        }

        [Fact]
        public void CommentSelectionPutsTheELSAVIAApostrophe()
        {
            using (PxELSAVIATextEditor editor = new PxELSAVIATextEditor())
            {
                editor.Text = "SPEED = 1";
                editor.SelectAll();
                editor.CommentSelection(true);
                Assert.Equal("'SPEED = 1", editor.Text);
            }
        }

        [Fact]
        public void LeftWordAndCommentRulesThatCompletionAndHelpUse()
        {
            using (PxELSAVIATextEditor editor = new PxELSAVIATextEditor())
            {
                editor.Text = "a := foo_1(\r\nx := 1 ' note";
                // Character 10 is the "(" right after "foo_1".
                editor.Selection = new Range(editor, 10, 0, 10, 0);
                Assert.Equal("foo_1", editor.GetLeftWord());
                // One character further, past the "(", GetLeftWord(1) still yields foo_1.
                editor.Selection = new Range(editor, 11, 0, 11, 0);
                Assert.Equal("foo_1", editor.GetLeftWord(1));

                Assert.False(editor.IsInComment(new Place(7, 1)));
                Assert.True(editor.IsInComment(new Place(8, 1)));
                Assert.False(editor.IsInComment(new Place(8, 0)));
            }
        }
    }
}
