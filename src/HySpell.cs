/*
 * Provides the Office ribbon for this add-in. GetCustomUI returns ribbon XML read from an embedded
 * resource, and OnLoad keeps the IRibbonUI it is given. The click callbacks route to
 * Globals.ThisAddIn to start spell checking, open the task pane, show the options and
 * orthography-conversion dialogs, or convert text files to UTF-8. Callbacks that need the
 * spell-check wrapper create it first whenever HSWrapper is null. GetImage maps control ids to
 * embedded image resources, which GetResourceBitmap loads by name suffix and ImageConverter turns
 * into the IPictureDisp form the ribbon uses.
 */
using System;
using System.IO;
using System.Reflection;
using Office = Microsoft.Office.Core;
using System.Windows.Forms;

namespace HySpell
{
    // http://stackoverflow.com/questions/3169814/how-to-get-an-stdole-ipicturedisp-object-in-net
    // To be used with "Office 12 Command Bar Button" images.
    class ImageConverter : AxHost
    {
        /// <summary>
        /// Deriving from AxHost gives access to its protected static GetIPictureDispFromPicture.
        /// The private constructor passes null to the base, and only the static Convert is used
        /// here.
        /// </summary>
        private ImageConverter()
            : base(null)
        {
        }

        /// <summary>
        /// Wraps a GDI+ image as an OLE picture by calling the inherited AxHost helper and casting
        /// its object result to IPictureDisp.
        /// </summary>
        static public stdole.IPictureDisp Convert(System.Drawing.Image image)
        {
            return (stdole.IPictureDisp)(System.Windows.Forms.AxHost.GetIPictureDispFromPicture(image));
        }

    }

    [System.Runtime.InteropServices.ComVisible(true)]
    public class HySpellRibbon : Office.IRibbonExtensibility
    {
        /// <summary>
        /// Set in OnLoad from the IRibbonUI passed in.
        /// </summary>
        private Office.IRibbonUI ribbon;

        public HySpellRibbon()
        {
        }

        #region IRibbonExtensibility Members

        /// <summary>
        /// Ignores ribbonID and returns the same embedded XML for every request, or null when no
        /// resource has that name.
        /// </summary>
        public string GetCustomUI(string ribbonID)
        {
            return GetResourceText("HySpell.HySpellRibbon.xml");
        }

        #endregion

        #region Ribbon Callbacks
        //Create callback methods here. For more information about adding callback methods, select the Ribbon XML item in Solution Explorer and then press F1

        public void OnLoad(Office.IRibbonUI ribbonUI)
        {
            this.ribbon = ribbonUI;
        }

        public void OnClickHySpell(Office.IRibbonControl control)
        {
            // Any exception reaching this point is shown as its message text and is not rethrown.
            try
            {
                CallSpellChecker(control);  // HySpell icon pressed (not the toggle button)
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        public void OnCheckSpelling(Office.IRibbonControl control)
        {
            // Needs no try block of its own, because CallSpellChecker catches and reports its
            // exceptions.
            CallSpellChecker(control);
        }

        private void CallSpellChecker(Office.IRibbonControl control)
        {
            try
            {
                // The wrapper is created lazily on first use, so StartSpellingViaTaskPane always
                // runs with a non-null HSWrapper unless InitializeWrapper throws. In that case the
                // message box below reports the error.
                if (Globals.ThisAddIn.HSWrapper == null)
                    Globals.ThisAddIn.InitializeWrapper();
                Globals.ThisAddIn.StartSpellingViaTaskPane();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        public void OnClickThesaurus (Office.IRibbonControl control)
        {
            // Opens the task pane, passing an empty string as its argument.
            Globals.ThisAddIn.ShowTaskPane(string.Empty);
        }

        public void OnClickOptions (Office.IRibbonControl control)
        {
            // The dialog is modal. A form shown with ShowDialog is not disposed when it closes, so
            // Dispose is called explicitly once it returns.
            frmOptions dlgOptions = new frmOptions();
            dlgOptions.ShowDialog();
            dlgOptions.Dispose();
        }


        public void OnClickToClassical (Office.IRibbonControl control)
        {
            frmConvertOrthoC dlgConvert = new frmConvertOrthoC();
            dlgConvert.ShowDialog();
            dlgConvert.Dispose();
            // Pending window messages are processed before TerminateOrthoConvert is read. When the
            // flag is set after the dialog closes, an information message is shown.
            System.Windows.Forms.Application.DoEvents();
            if (Globals.ThisAddIn.TerminateOrthoConvert)
            {
                MessageBox.Show("Փոխարկումը գործնընթացքը հասաւ աւարտին։", "Microsoft Office Word",
                          MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        public void OnClickToReformed(Office.IRibbonControl control)
        {
            // Same sequence as OnClickToClassical, but with the frmConvertOrtho dialog and the
            // same completion check.
            frmConvertOrtho dlgConvert = new frmConvertOrtho();
            dlgConvert.ShowDialog();
            dlgConvert.Dispose();
            System.Windows.Forms.Application.DoEvents();
            if (Globals.ThisAddIn.TerminateOrthoConvert)
            {
                MessageBox.Show("Փոխարկումը գործնընթացքը հասաւ աւարտին։", "Microsoft Office Word",
                          MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        public void OnClickConvertCustomDic(Office.IRibbonControl control)
        {
            string destinFile;
            // The source path is the Office application folder plus a fixed relative path. A
            // missing file ends the method silently, with no message.
            string sourceFile = Globals.ThisAddIn.Application.Path + @"\hyspell\dict\Custom.dic";
            if (!File.Exists(sourceFile))
            {
                return;
            }
            // The wrapper is made sure to exist before ConvertTextFileToUTF8 runs, as in
            // CallSpellChecker.
            if (Globals.ThisAddIn.HSWrapper == null)
                Globals.ThisAddIn.InitializeWrapper();
            string strAppData = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
            destinFile = strAppData + @"\hyspell\dictc\Custom.dic";
            // OrthographyType 0 selects the dictc folder under the roaming AppData folder, and any
            // other value selects dictr. For example, a value of 1 gives
            // AppData\hyspell\dictr\Custom.dic.
            if (Globals.ThisAddIn.ProgramSettings.OrthographyType != 0)      // reformed orthography
                destinFile = strAppData + @"\hyspell\dictr\Custom.dic";
            // An existing destination triggers a Yes/No prompt. No aborts the conversion, while
            // Yes falls through and converts over the existing file.
            if (File.Exists(destinFile))
            {
                string strMessage = "Այս արտածման անունով նիշք գոյութիւն ունի արդէն, \nկ՚ցանկանա՞յիք փոխարինել նորով։";
                string strCaption = "Նիշքը Գոյութիւն Ունի";
                MessageBoxButtons buttons = MessageBoxButtons.YesNo;
                System.Windows.Forms.DialogResult result;

                // Displays the MessageBox.
                result = System.Windows.Forms.MessageBox.Show(strMessage, strCaption, buttons);
                if (result == System.Windows.Forms.DialogResult.No)
                {
                    return;
                }
            }
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            // Passes true in the position where OnClickConvertOther passes InputFileIsUTF8. The
            // wait cursor stays up for the whole conversion.
            Globals.ThisAddIn.ConvertTextFileToUTF8(sourceFile, destinFile, true);
            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }

        public void OnClickConvertOther(Office.IRibbonControl control)
        {
            // The dialog supplies both paths and the UTF-8 flag. The conversion runs only when the
            // dialog returns OK, and the dialog is disposed either way after its properties are
            // read.
            ConvertTextFileToUTF8 dlgConvertHyw = new ConvertTextFileToUTF8();
            DialogResult rc = dlgConvertHyw.ShowDialog();
            if (rc == DialogResult.OK)
            {
                if (Globals.ThisAddIn.HSWrapper == null)
                    Globals.ThisAddIn.InitializeWrapper();
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                Globals.ThisAddIn.ConvertTextFileToUTF8(dlgConvertHyw.SourceFilePath, dlgConvertHyw.DestinationFilePath, dlgConvertHyw.InputFileIsUTF8);
                System.Windows.Forms.Cursor.Current = Cursors.Default;
            }
            dlgConvertHyw.Dispose();
        }

        /// <summary>
        /// Always returns true, so every control bound to this callback stays enabled.
        /// </summary>
        public bool IsEnabled(Office.IRibbonControl button)
        {
            return true;
        }

        #endregion


        #region Helpers

        /// <summary>
        /// Looks for a manifest resource whose full name equals resourceName, ignoring case. The
        /// first match is read whole as text, and null is returned when nothing matches.
        /// </summary>
        private static string GetResourceText(string resourceName)
        {
            Assembly asm = Assembly.GetExecutingAssembly();
            string[] resourceNames = asm.GetManifestResourceNames();
            for (int i = 0; i < resourceNames.Length; ++i)
            {
                if (string.Compare(resourceName, resourceNames[i], StringComparison.OrdinalIgnoreCase) == 0)
                {
                    using (StreamReader resourceReader = new StreamReader(asm.GetManifestResourceStream(resourceNames[i])))
                    {
                        if (resourceReader != null)
                        {
                            return resourceReader.ReadToEnd();
                        }
                    }
                }
            }
            return null;
        }

        #endregion

        #region Resource Handling
        // ensure that these functions live in a public class just like the other callbacks
        // otherwise you'll get the "Failed to resolve" error on load
        // http://stackoverflow.com/questions/137664/embedding-icons-in-visual-studio-2008-addin-project/3262825#3262825
        public static System.Drawing.Bitmap GetResourceBitmap(string resourceName)
        {
            // Unlike GetResourceText, this matches by case-sensitive suffix, so a short file name
            // such as HySpellIcon.png finds a resource whose full name ends with it. The first
            // match in manifest order wins. Null is returned when nothing matches or the stream is
            // null.
            Assembly asm = Assembly.GetExecutingAssembly();
            string[] resourceNames = asm.GetManifestResourceNames();
            System.Drawing.Bitmap bitmap = null;        // return null if it is not found
            foreach (string res in resourceNames)
            {
                if (res.EndsWith(resourceName))
                {
                    System.IO.Stream resourceStream = asm.GetManifestResourceStream(res);
                    if (resourceStream == null)
                        break;  // return null
                    // The extension is lowercased before the switch, so .PNG and .png both take
                    // the default branch.
                    string resourceExtension = System.IO.Path.GetExtension(resourceName).ToLower();
                    switch (resourceExtension)
                    {
                        case ".jpg":
                        case ".bmp":
                            bitmap = new System.Drawing.Bitmap(resourceStream);
                            bitmap.MakeTransparent();
                            break;
                        case ".ico":
                            // Icons are decoded through System.Drawing.Icon and converted with
                            // ToBitmap, without MakeTransparent. The jpg, bmp and default branches
                            // all call MakeTransparent.
                            System.Drawing.Icon ic = new System.Drawing.Icon(resourceStream);
                            bitmap = ic.ToBitmap();
                             break;
                        default:
                            bitmap = new System.Drawing.Bitmap(resourceStream);
                            bitmap.MakeTransparent();
                            break;
                    }
                    resourceStream.Close();
                    break;
                }
            }
            return bitmap;
        }

        public stdole.IPictureDisp GetImage(Office.IRibbonControl control)
        {
            stdole.IPictureDisp pictDisp = null;

            // Both toggleButton1 and btnCheckSpelling get the same spelling icon. Any other
            // control id returns null. Each call loads and converts the bitmap again, with no
            // caching.
            switch (control.Id)
            {
                case "toggleButton1":
                case "btnCheckSpelling":
                    pictDisp = ImageConverter.Convert(GetResourceBitmap("HySpellIcon.png"));
                    break;
                case "btnThesaurus":
                    pictDisp = ImageConverter.Convert(GetResourceBitmap("HySpellLookupIcon.png"));
                    break;
                case "mnuConvert":
                    pictDisp = ImageConverter.Convert(GetResourceBitmap("HySpellConvert.png"));
                    break;
            }
            return pictDisp;
        }


        #endregion
    }
}
