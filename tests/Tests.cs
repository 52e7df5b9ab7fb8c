/*
 * xUnit tests that drive the add-in through its ribbon callbacks, with a text box holding the
 * document. Each test has its own temporary per-user folder. Answering runs code that opens modal
 * forms and answers or closes each form from a timer, counting them in shown.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using HySpell;
using Microsoft.Office.Core;
using Xunit;

public class Tests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so each test gets a fresh random folder.
    /// </summary>
    readonly string appData = Directory.CreateDirectory(Path.GetTempPath() + Path.GetRandomFileName()).FullName;
    readonly TextBox document = new TextBox();
    readonly ThisAddIn addIn;
    readonly HySpellRibbon ribbon;
    int shown;      // modal forms opened

    public Tests()
    {
        // On Unix, .NET takes ApplicationData from XDG_CONFIG_HOME, so settings and custom
        // dictionaries land in the temporary folder.
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", appData);
        addIn = new ThisAddIn(new Microsoft.Office.Interop.Word.Application { ActiveDocument = new Microsoft.Office.Interop.Word.Document(document) });
        addIn.ThisAddIn_Startup(null, EventArgs.Empty);
        ribbon = (HySpellRibbon)addIn.CreateRibbonExtensibilityObject();
    }

    // Runs code while a timer answers each modal T that opens and closes other modal forms.
    void Answering<T>(Action run, Action<T> answer) where T : Form
    {
        using (var timer = new Timer { Interval = 100, Enabled = true })
        {
            timer.Tick += (s, e) =>
            {
                // run() blocks in a modal form's message loop, which still raises Tick. The newest
                // modal form without a Tag is the one answered.
                Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Tag == null);
                if (form == null) return;
                // The Tag marks a form as handled, so each form is answered and counted once.
                form.Tag = ++shown;
                if (form is T t) answer(t); else form.Close();
            };
            run();
        }
    }

    void Answering(Action run) => Answering<Form>(run, f => f.Close());

    [Fact]
    public void RibbonNamesItsCallbacksAndIcons()
    {
        string ui = ribbon.GetCustomUI("");
        // Groups[2] is the name after on or get. onLoad's method must take an IRibbonUI, and every
        // other callback exactly one IRibbonControl.
        foreach (Match callback in Regex.Matches(ui, "(on|get)(\\w+)=\"(\\w+)"))
            Assert.Equal(callback.Groups[2].Value == "Load" ? typeof(IRibbonUI) : typeof(IRibbonControl),
                typeof(HySpellRibbon).GetMethod(callback.Groups[3].Value).GetParameters().Single().ParameterType);
        foreach (string icon in new[] { "HySpellIcon.png", "HySpellLookupIcon.png", "HySpellConvert.png" })
            Assert.NotNull(HySpellRibbon.GetResourceBitmap(icon));
    }

    [Fact]
    public void SpellingWalksMisspelledWordsButNotCustomOnes()
    {
        Directory.CreateDirectory(appData + "/hyspell/dictc");
        // The classical custom word list, whose word the spelling run must accept.
        File.WriteAllText(appData + "/hyspell/dictc/Custom.dic", "Մաշտոց");
        document.Text = "Մաշտոց գիրկ լաւ";
        Answering(() => ribbon.OnClickHySpell(null));
        Assert.Equal("գիրկ", document.SelectedText);
        Assert.Equal("գիրք", addIn.TaskPaneControl.txtWord.Text);
        Answering(addIn.TaskPaneControl.btnChange.PerformClick);
        Assert.Equal("Մաշտոց գիրք լաւ", document.Text);
        // The timer saw one modal form over both runs, so the first run stopped at a word instead
        // of reaching the end.
        Assert.Equal(1, shown);     // the check is done
    }

    [Fact]
    public void ThesaurusListsSynonyms()
    {
        ribbon.OnClickThesaurus(null);
        HySpellTaskPane pane = addIn.TaskPaneControl;
        pane.txtWord.Text = "լաւ";
        pane.btnLookup.PerformClick();
        Assert.Equal(new[] { "բարի", "ընտիր" }, pane.lstWords.Items.Cast<string>());
    }

    [Fact]
    public void OptionsSwitchOrthographyForNextStart()
    {
        addIn.InitializeWrapper();
        Answering(() => ribbon.OnClickOptions(null), (frmOptions o) => { o.rbReformed.Checked = true; o.btnOK.PerformClick(); });
        Assert.Null(addIn.HSWrapper);
        addIn.ThisAddIn_Startup(null, EventArgs.Empty);
        addIn.InitializeWrapper();
        Assert.True(addIn.HSWrapper.Spell("լավ"));
        Assert.False(addIn.HSWrapper.Spell("լաւ"));
    }

    [Fact]
    public void CustomDicGoesToTheOrthographysFolder()
    {
        addIn.ProgramSettings.OrthographyType = 1;
        Answering(() => ribbon.OnClickConvertCustomDic(null));
        // With OrthographyType 1 the copy goes to dictr, and the speller must accept its words
        // right away.
        Assert.Equal(File.ReadAllText(addIn.Application.Path + "/hyspell/dict/Custom.dic"), File.ReadAllText(appData + "/hyspell/dictr/Custom.dic"));
        Assert.True(addIn.HSWrapper.Spell("համակարգիչ"));
    }

    [Fact]
    public void OtherFileIsConvertedFromArmscii8()
    {
        var dialog = new ConvertTextFileToUTF8();
        dialog.Show();
        Answering(dialog.btnOK.PerformClick);
        Assert.Equal(1, shown);     // no source: refused
        Assert.Equal(DialogResult.None, dialog.DialogResult);
        // 0xB4 is even, giving U+0531 + (0xB4 - 0xB2) / 2 = U+0532. 0xB3 is odd, giving U+0561.
        // 0x20 and 0x41 pass through unchanged. 0xA2 and 0xA3 take the table's first two
        // characters, and 0xFE gives U+055A.
        File.WriteAllBytes(appData + "/in", new byte[] { 0xB4, 0xB3, 0xF1, 0xBB, 0xF5, 0xAB, 0x20, 0xA2, 0xFE, 0x41, 0xA3 });
        Answering(() => ribbon.OnClickConvertOther(null), (ConvertTextFileToUTF8 d) =>
        {
            d.txtSource.Text = appData + "/in";
            d.txtDestination.Text = appData + "/out/utf8";
            d.btnOK.PerformClick();
        });
        Assert.Equal("Բարեւ, և՚A։", File.ReadAllText(appData + "/out/utf8"));
    }

    [Fact]
    public void OrthographyConvertsBothWaysAndCancelLeavesAll()
    {
        document.Text = "Երեւան, լաւ գիրք";
        Answering(() => ribbon.OnClickToReformed(null), (frmConvertOrtho f) => f.btnStart.PerformClick());
        Assert.Equal("Երևան, լավ գիրք", document.Text);
        Answering(() => ribbon.OnClickToClassical(null), (frmConvertOrtho f) => f.btnStart.PerformClick());
        Answering(() => ribbon.OnClickToReformed(null), (frmConvertOrtho f) => f.btnCancel.PerformClick());
        // Each finished conversion adds its form and one more modal window, and the cancelled run
        // adds only its form: 2 + 2 + 1 = 5.
        Assert.Equal(5, shown);     // no end message after Cancel
        Assert.False(addIn.TerminateOrthoConvert);
        // Converting back to classical restored the starting text, and the cancelled run left it
        // unchanged.
        Assert.Equal("Երեւան, լաւ գիրք", document.Text);
    }
}
