// Does Word's part: a text file as the document, the add-in loaded, a button for each ribbon action.
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml.Linq;
using HySpell;
using Microsoft.Office.Core;
using Word = Microsoft.Office.Interop.Word;

/// <summary>
/// The form is passed to the ribbon's OnLoad as its IRibbonUI, so the add-in treats this window as
/// its ribbon.
/// </summary>
class WordHost : Form, IRibbonUI
{
    static void Main(string[] args) => Application.Run(new WordHost(args[0]));

    WordHost(string file)
    {
        Text = file;
        // HideSelection is off so the selection stays highlighted while a button has focus.
        var document = new TextBox { Multiline = true, HideSelection = false, Dock = DockStyle.Fill, Text = File.ReadAllText(file) };
        var buttons = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
        Controls.AddRange(new Control[] { document, buttons });
        // The active document wraps this text box, so the add-in's edits show up in the text on
        // screen.
        var addIn = new ThisAddIn(new Word.Application { ActiveDocument = new Word.Document(document) });
        addIn.ThisAddIn_Startup(this, EventArgs.Empty);
        var ribbon = addIn.CreateRibbonExtensibilityObject();
        ((HySpellRibbon)ribbon).OnLoad(this);
        foreach (XElement element in XDocument.Parse(ribbon.GetCustomUI("Microsoft.Word.Document")).Descendants())
        {
            // Only elements with an onAction attribute become buttons.
            string action = (string)element.Attribute("onAction"), id = (string)element.Attribute("id");
            if (action == null)
                continue;
            var button = new Button { Text = (string)element.Attribute("label"), AutoSize = true };
            // Reflection calls the ribbon's method named by onAction and passes a control that
            // carries the element's id.
            button.Click += (s, e) => ribbon.GetType().GetMethod(action).Invoke(ribbon, new object[] { new RibbonControl(id) });
            buttons.Controls.Add(button);
        }
        // On close, the text box contents overwrite the file.
        FormClosed += (s, e) => File.WriteAllText(file, document.Text);
    }
}
