/*
 * Orthography dialog: it preselects the current setting and, on OK, saves the choice and drops the
 * speller. The next ShowTaskPane then rebuilds the speller from the other dictionaries.
 */
using System.Windows.Forms;

namespace HySpell
{
    public class frmOptions : Form
    {
        public RadioButton rbClassical = new RadioButton { Text = "Դասական", AutoSize = true };
        public RadioButton rbReformed = new RadioButton { Text = "Բարեփոխուած", AutoSize = true };
        public Button btnOK = new Button { Text = "Լաւ" };

        public frmOptions()
        {
            Text = "Ուղղագրութիւն";
            ProgramSettings settings = Globals.ThisAddIn.ProgramSettings;
            (settings.OrthographyType == 0 ? rbClassical : rbReformed).Checked = true;
            Controls.Add(new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, Controls = {
                rbClassical, rbReformed, btnOK, new Button { Text = "Չեղարկել", DialogResult = DialogResult.Cancel } } });
            btnOK.Click += (s, e) =>
            {
                // Changes the shared settings object itself, so ThisAddIn sees the new value at
                // once. Cancel leaves both the object and the file untouched.
                settings.OrthographyType = rbReformed.Checked ? 1 : 0;
                settings.Save();
                Globals.ThisAddIn.HSWrapper = null;
                DialogResult = DialogResult.OK;
            };
        }
    }
}
