// Stand-in for Microsoft.Office.Interop.Word: the host's Application, and a Document whose text a text box holds.
using System.Windows.Forms;

namespace Microsoft.Office.Interop.Word
{
    public class Application
    {
        /// <summary>
        /// Gives this program's base directory with no trailing separator. Word gives the folder
        /// Word is installed in.
        /// </summary>
        public string Path => System.AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\');
        public Document ActiveDocument { get; set; }
    }

    public class Document
    {
        private readonly TextBoxBase box;
        public Document(TextBoxBase box) { this.box = box; }
        public Range Content => Range(0, box.TextLength);
        public Range Range(int start, int end) => new Range { Box = box, Start = start, End = end };
    }

    public class Range
    {
        internal TextBoxBase Box;
        public int Start, End;

        public string Text
        {
            get => Box.Text.Substring(Start, End - Start);
            set { Box.Text = Box.Text.Remove(Start, End - Start).Insert(Start, value); End = Start + value.Length; }
        }

        public void Select() => Box.Select(Start, End - Start);
    }
}
