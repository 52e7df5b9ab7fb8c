/*
 * Wraps a late-bound window object as an IWin32Window by reading its Caption property and finding
 * a top-level window with class name "OpusApp" and that exact title.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using System.Runtime.InteropServices;


namespace HySpell
{
    class OfficeWin32Window : IWin32Window
    {
        [DllImport("user32", EntryPoint = "FindWindow")]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        private IntPtr _windowHandle = IntPtr.Zero;

        public IntPtr Handle
        {
            get { return _windowHandle; }
        }

        public OfficeWin32Window(object windowObject)
        {

            string appCaption = windowObject.GetType().InvokeMember("Caption",
        BindingFlags.GetProperty, null, windowObject, null).ToString();

            // FindWindow returns zero when nothing matches, so Handle then stays IntPtr.Zero.
            _windowHandle = FindWindow("OpusApp", appCaption);

        }
    }

}
