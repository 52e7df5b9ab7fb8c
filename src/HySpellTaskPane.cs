/*
 * Task pane that walks the active document's misspelled words and offers suggestions or thesaurus
 * synonyms. StartSpelling selects the next word the speller rejects and lists its suggestions.
 * Change and Ignore both resume after that word, so a pass only moves forward. The speller and
 * thesaurus come from Globals.ThisAddIn and must exist before use.
 */
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using NHunspell;
using Word = Microsoft.Office.Interop.Word;

namespace HySpell
{
    public class HySpellTaskPane : UserControl
    {
        public TextBox txtWord = new TextBox { Dock = DockStyle.Top };
        public ListBox lstWords = new ListBox { Dock = DockStyle.Fill };
        public Button btnLookup = new Button { Text = "Փնտռել", Dock = DockStyle.Top };
        public Button btnChange = new Button { Text = "Փոխել", Dock = DockStyle.Top };
        public Button btnIgnore = new Button { Text = "Անտեսել", Dock = DockStyle.Top };
        private Word.Document document;
        private Word.Range current;     // the misspelled word shown

        public HySpellTaskPane()
        {
            Controls.AddRange(new Control[] { lstWords, btnIgnore, btnChange, btnLookup, txtWord });
            // When nothing is selected, SelectedItem is null and the typed text is kept.
            lstWords.SelectedIndexChanged += (s, e) => txtWord.Text = (string)lstWords.SelectedItem ?? txtWord.Text;
            btnLookup.Click += (s, e) =>
            {
                ThesResult result = Globals.ThisAddIn.Thesaurus.Lookup(txtWord.Text.Trim());
                lstWords.Items.Clear();
                if (result != null)
                    foreach (ThesMeaning meaning in result.Meanings)
                        lstWords.Items.AddRange(meaning.Synonyms.ToArray());
            };
            btnChange.Click += (s, e) =>
            {
                // Null after ShowWord or after a pass has ended, when there is no word to change.
                if (current == null)
                    return;
                current.Text = txtWord.Text;
                // Resumes from current.End, just past the replaced word, so that word is not
                // checked again.
                StartSpelling(document, current.End);
            };
            // Ignoring only skips the word for this pass. Nothing is added to the speller, so a
            // later pass from the start flags it again.
            btnIgnore.Click += (s, e) => { if (current != null) StartSpelling(document, current.End); };
        }

        public void ShowWord(string word)
        {
            current = null;
            txtWord.Text = word;
            lstWords.Items.Clear();
        }

        public void StartSpelling(Word.Document doc, int start = 0)
        {
            document = doc;
            // Offsets in Content.Text are reused as range positions. The first match at or after
            // start that Spell rejects is taken.
            Match word = ThisAddIn.ArmenianWord.Matches(doc.Content.Text, start).Cast<Match>()
                .FirstOrDefault(w => !Globals.ThisAddIn.HSWrapper.Spell(w.Value));
            ShowWord(word?.Value ?? string.Empty);
            if (word == null)
            {
                MessageBox.Show("Ուղղագրութեան ստուգումն աւարտեցաւ։", "Microsoft Office Word");
                return;
            }
            current = doc.Range(word.Index, word.Index + word.Length);
            current.Select();
            lstWords.Items.AddRange(Globals.ThisAddIn.HSWrapper.Suggest(word.Value).ToArray());
            if (lstWords.Items.Count > 0)
                lstWords.SelectedIndex = 0;
        }
    }
}
