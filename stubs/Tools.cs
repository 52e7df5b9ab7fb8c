// Stand-in for Microsoft.Office.Tools, VSTO's custom task panes: a pane shows its control in a small form of its own.
using System.Windows.Forms;

namespace Microsoft.Office.Tools
{
    public class CustomTaskPaneCollection
    {
        public CustomTaskPane Add(UserControl control, string title) => new CustomTaskPane(control, title);
    }

    public class CustomTaskPane : Form
    {
        public CustomTaskPane(UserControl control, string title)
        {
            Text = title;
            control.Dock = DockStyle.Fill;
            Controls.Add(control);
            FormClosing += (s, e) => { e.Cancel = true; Hide(); };
        }
    }
}
