/*
 * Dialog that collects a source path, a destination path and whether the source is UTF-8 or
 * ARMSCII-8. The caller reads SourceFilePath, DestinationFilePath and InputFileIsUTF8 after the
 * dialog closes with OK.
 */
using System.IO;
using System.Windows.Forms;

namespace HySpell
{
    public class ConvertTextFileToUTF8 : Form
    {
        public TextBox txtSource = new TextBox { Width = 400 };
        public TextBox txtDestination = new TextBox { Width = 400 };
        public CheckBox chkUTF8 = new CheckBox { Text = "UTF-8 (այլապէս ARMSCII-8)", AutoSize = true };
        public Button btnOK = new Button { Text = "Լաւ" };

        public string SourceFilePath => txtSource.Text;
        public string DestinationFilePath => txtDestination.Text;
        public bool InputFileIsUTF8 => chkUTF8.Checked;

        public ConvertTextFileToUTF8()
        {
            Text = "UTF-8";
            Width = 440;
            Controls.Add(new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, Controls = {
                new Label { Text = "Աղբիւր", AutoSize = true }, txtSource, new Label { Text = "Արտածում", AutoSize = true },
                txtDestination, chkUTF8, btnOK, new Button { Text = "Չեղարկել", DialogResult = DialogResult.Cancel } } });
            btnOK.Click += (s, e) =>
            {
                // OK sets DialogResult only when the source file exists and the destination is not
                // blank. Otherwise a message is shown and DialogResult stays unset, so a modal
                // dialog stays open.
                if (!File.Exists(txtSource.Text) || txtDestination.Text.Trim() == "")
                    MessageBox.Show("Նշեցէք նիշքերը։", Text);
                else
                    DialogResult = DialogResult.OK;
            };
        }
    }
}
