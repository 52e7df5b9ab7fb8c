/*
 * Dialog that rewrites the whole active document into the other orthography, using the word pairs
 * in hyspell\dict\ortho.txt. The base class looks words up in the first tab-separated column and
 * writes the second. frmConvertOrthoC passes 1 to convert the other way.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace HySpell
{
    public class frmConvertOrtho : Form
    {
        public Button btnStart = new Button { Text = "Սկսել" };
        public Button btnCancel = new Button { Text = "Չեղարկել", DialogResult = DialogResult.Cancel };

        public frmConvertOrtho() : this("Դէպի բարեփոխուած ուղղագրութիւն", 0)
        {
        }

        protected frmConvertOrtho(string message, int from)
        {
            // Reset when the dialog opens. It becomes true only after Start finishes, so Cancel
            // leaves it false.
            Globals.ThisAddIn.TerminateOrthoConvert = false;
            Controls.Add(new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown,
                Controls = { new Label { Text = Text = message, AutoSize = true }, btnStart, btnCancel } });
            btnStart.Click += (s, e) =>
            {
                var pairs = File.ReadAllLines(Globals.ThisAddIn.Application.Path + @"\hyspell\dict\ortho.txt")
                    .Select(line => line.Split('\t')).ToDictionary(pair => pair[from], pair => pair[1 - from]);
                Microsoft.Office.Interop.Word.Range content = Globals.ThisAddIn.Application.ActiveDocument.Content;
                content.Text = ThisAddIn.ArmenianWord.Replace(content.Text, word =>
                {
                    string lower = word.Value.ToLower();
                    if (!pairs.TryGetValue(lower, out string other))
                        return word.Value;
                    // An all-lowercase word takes its pair as written. A word in any other case
                    // gets the pair with only its first letter upper-cased.
                    return word.Value == lower ? other : char.ToUpper(other[0]) + other.Substring(1);
                });
                Globals.ThisAddIn.TerminateOrthoConvert = true;
                DialogResult = DialogResult.OK;
            };
        }
    }

    public class frmConvertOrthoC : frmConvertOrtho
    {
        public frmConvertOrthoC() : base("Դէպի դասական ուղղագրութիւն", 1)
        {
        }
    }
}
