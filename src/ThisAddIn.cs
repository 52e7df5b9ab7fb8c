/*
 * Holds the add-in's shared state: the application, settings, speller, thesaurus and task pane,
 * which the forms reach through Globals.ThisAddIn. ThisAddIn_Startup must run before the pane is
 * used. The speller is built lazily from the dictionaries that the orthography setting picks.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Office.Tools;
using NHunspell;
using Word = Microsoft.Office.Interop.Word;

namespace HySpell
{
    public static class Globals
    {
        /// <summary>
        /// Set by the ThisAddIn constructor, so the last instance built is the one the forms and
        /// the task pane use.
        /// </summary>
        public static ThisAddIn ThisAddIn;
    }

    public class ProgramSettings
    {
        public int OrthographyType;    // 0 classical, else reformed

        private static string FilePath => ThisAddIn.AppData + @"\settings.txt";

        public static ProgramSettings Load() =>
            new ProgramSettings { OrthographyType = File.Exists(FilePath) ? int.Parse(File.ReadAllText(FilePath)) : 0 };

        public void Save()
        {
            Directory.CreateDirectory(ThisAddIn.AppData);
            File.WriteAllText(FilePath, OrthographyType.ToString());
        }
    }

    public class ThisAddIn
    {
        /// <summary>
        /// Matches runs in U+0531–U+0556 and U+0561–U+0587. Checking, custom words and orthography
        /// conversion all split text with this pattern, so other characters are never looked at.
        /// </summary>
        public static readonly Regex ArmenianWord = new Regex("[\u0531-\u0556\u0561-\u0587]+");
        // ARMSCII-8 0xA2 to 0xB1
        private const string ArmsciiPunctuation = "\u0587\u0589)(»«\u2014.\u055D,-\u058A\u2026\u055C\u055B\u055E";

        public static string AppData => Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\hyspell";

        public Word.Application Application;
        public CustomTaskPaneCollection CustomTaskPanes = new CustomTaskPaneCollection();
        public Hunspell HSWrapper;
        public MyThes Thesaurus;
        public ProgramSettings ProgramSettings;
        public bool TerminateOrthoConvert;
        public HySpellTaskPane TaskPaneControl;
        private CustomTaskPane taskPane;

        public ThisAddIn(Word.Application application)
        {
            Application = application;
            Globals.ThisAddIn = this;
        }

        public void ThisAddIn_Startup(object sender, EventArgs e)
        {
            ProgramSettings = ProgramSettings.Load();
            taskPane = CustomTaskPanes.Add(TaskPaneControl = new HySpellTaskPane(), "HySpell");
        }

        public Microsoft.Office.Core.IRibbonExtensibility CreateRibbonExtensibilityObject() => new HySpellRibbon();

        public void InitializeWrapper()
        {
            string dict = ProgramSettings.OrthographyType == 0 ? @"\dictc" : @"\dictr";
            // AppData already ends in hyspell, so for setting 1 the custom list is
            // AppData\dictr\Custom.dic, beside the dictionaries in Path\hyspell\dictr.
            string folder = Application.Path + @"\hyspell" + dict, customDic = AppData + dict + @"\Custom.dic";
            HSWrapper = new Hunspell(folder + @"\hy.aff", folder + @"\hy.dic");
            Thesaurus = new MyThes(folder + @"\th_hy.dat");
            if (File.Exists(customDic))
                AddWords(File.ReadAllText(customDic));
        }

        private void AddWords(string text)
        {
            foreach (Match word in ArmenianWord.Matches(text))
                HSWrapper.Add(word.Value);
        }

        public void StartSpellingViaTaskPane()
        {
            taskPane.Visible = true;
            TaskPaneControl.StartSpelling(Application.ActiveDocument);
        }

        public void ShowTaskPane(string word)
        {
            // Null on first use and after frmOptions changes the orthography, so the dictionaries
            // are rebuilt here.
            if (HSWrapper == null)
                InitializeWrapper();
            taskPane.Visible = true;
            TaskPaneControl.ShowWord(word);
        }

        // Input that is not UTF-8 is ARMSCII-8.
        public void ConvertTextFileToUTF8(string sourceFile, string destinFile, bool inputIsUTF8)
        {
            string text = inputIsUTF8 ? File.ReadAllText(sourceFile, Encoding.UTF8)
                : new string(Array.ConvertAll(File.ReadAllBytes(sourceFile), b =>
                    b >= 0xB2 && b <= 0xFD ? (char)((b % 2 == 0 ? 0x531 : 0x561) + (b - 0xB2) / 2)
                    : b >= 0xA2 && b <= 0xB1 ? ArmsciiPunctuation[b - 0xA2] : b == 0xFE ? '\u055A' : (char)b));
            Directory.CreateDirectory(Path.GetDirectoryName(destinFile));
            File.WriteAllText(destinFile, text, Encoding.UTF8);
            // HSWrapper must already exist. The converted text's Armenian words join the in-memory
            // word list only.
            AddWords(text);
        }
    }
}
