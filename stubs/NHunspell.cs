// Replacement for the NHunspell package, not served here: spelling by WeCantSpell.Hunspell, MyThes .dat parsed here.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WeCantSpell.Hunspell;

namespace NHunspell
{
    public class Hunspell
    {
        private readonly WordList words;
        public Hunspell(string affFile, string dicFile) { words = WordList.CreateFromFiles(dicFile, affFile); }
        public bool Spell(string word) => words.Check(word);
        public List<string> Suggest(string word) => words.Suggest(word).ToList();
        public bool Add(string word) => words.Add(word);
    }

    public class ThesMeaning
    {
        public List<string> Synonyms;
    }

    public class ThesResult
    {
        public List<ThesMeaning> Meanings = new List<ThesMeaning>();
    }

    public class MyThes
    {
        private readonly Dictionary<string, ThesResult> entries = new Dictionary<string, ThesResult>();

        // After the encoding line, each entry is "word|count" and count lines "description|synonym|...".
        public MyThes(string datFile)
        {
            string[] lines = File.ReadAllLines(datFile);
            for (int i = 1; i < lines.Length; i++)
            {
                string[] head = lines[i].Split('|');
                var result = entries[head[0].ToLower()] = new ThesResult();
                for (int n = int.Parse(head[1]); n > 0; n--)
                {
                    string[] fields = lines[++i].Split('|');
                    // Each meaning keeps only its synonyms. NHunspell's ThesMeaning also has a
                    // Description, which this stub drops along with the line's first field.
                    result.Meanings.Add(new ThesMeaning { Synonyms = fields.Skip(1).ToList() });
                }
            }
        }

        public ThesResult Lookup(string word) => entries.TryGetValue(word.ToLower(), out ThesResult result) ? result : null;
    }
}
