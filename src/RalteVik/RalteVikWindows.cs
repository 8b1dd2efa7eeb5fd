/*
 * Shared window support used by the hashing app: an About dialog, static helpers for the dark
 * title bar and for shortening pasted text, and InfoBox, a modal message dialog. InfoBox takes its
 * kind as an int cast from enumInfoBoxType, picks its icon and buttons from that kind in the
 * constructor, and keeps the kind for key handling. Callers show InfoBox with ShowDialog and then
 * read mbrResult, which every close path sets. All three windows darken their title bar when
 * loaded and dim a bordered button while it is pressed.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Controls;
using System.Reflection;

namespace RalteVik
{
    /// MainWindow
    /// 
    public class MainWindow
    {
    }

    /// AboutWindow
    /// 
    public partial class AboutWindow: Window
    {
        public AboutWindow()
        {
            InitializeComponent();
            // The version shown is that of the assembly containing this code, and the CLR version
            // comes from the running runtime.
            Version? v = Assembly.GetExecutingAssembly().GetName().Version;
            textAppVersion.Text = "Application Version " + v.ToString() + "";
            textDotNetVersion.Text = ".Net CLR Version " + Environment.Version.ToString() + "";
            textAuthor.Text = "© Alex Sample @ Sample Works";

        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            WindowInteropHelper wih = new(this);
            AppSupport.Set_Titlebar_Dark(wih.Handle);
            Width = 400;
        }

        private void Window_KeyUp(object sender, KeyEventArgs e)
        {
            // Either Escape or Return dismisses the About box.
            if (e.Key == Key.Escape || e.Key == Key.Return)
            {
                Close();
            }
        }

        private void borderBtnClose_MouseLeave(object sender, MouseEventArgs e)
        {
            (sender as Border).Opacity = 1;
        }

        private void borderBtnClose_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            (sender as Border).Opacity = 0.3;
        }

        private void borderBtnClose_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            (sender as Border).Opacity = 1;
            Close();
        }
    }

    /// AppSupport
    /// 
    public class AppSupport
    {
        [DllImport("DwmApi")]
        private static extern int DwmSetWindowAttribute(IntPtr hwnd, int attr, int[] attrValue, int attrSize);

        /// <summary>
        /// Sets window attribute 19 to 1 and, only if that call returns a nonzero failure code,
        /// tries attribute 20 with the same value; a second failure is ignored.
        /// </summary>
        public static void Set_Titlebar_Dark(IntPtr hwnd)
        {
            if (DwmSetWindowAttribute(hwnd, 19, new[] { 1 }, 4) != 0)
            {
                DwmSetWindowAttribute(hwnd, 20, new[] { 1 }, 4);
            }
        }

        public static string Get_Parent_Dir(string strPath)
        {
            if (strPath is null) return string.Empty;
            if (strPath == string.Empty) return string.Empty;
            string strResult = strPath;

            char charSeparator = Path.DirectorySeparatorChar;

            // A single trailing separator is dropped first, so "C:\a\b\" and "C:\a\b" give the
            // same parent.
            if (strResult[strResult.Length - 1] == charSeparator)
            {
                strResult = strResult.Substring(0, strResult.Length - 1);
            }

            if (true == strResult.Contains(charSeparator))
            {
                int chars = 0;
                // Counts the characters after the last separator, then adds one for the separator
                // itself. For "C:\a\b", 'b' gives 1 and the separator makes 2, leaving "C:\a"; a
                // path with no separator, such as "C:", is returned as is.
                for (int cnt = strResult.Length - 1; cnt >= 0; cnt--)
                {
                    if (strResult[cnt] == charSeparator) break;
                    chars++;
                }
                chars++;
                strResult = strResult.Substring(0, strResult.Length - chars);
                return strResult;
            }
            else
            {
                return strResult;
            }
        }

        public static string TruncateString(string strFull, int intMaxLen)
        {
            strFull = strFull.Trim();
            // Keeps only the text before the first CR or LF, after trimming; for example, "
            // C:\x.txt\r\nmore" becomes "C:\x.txt".
            int intStop = strFull.IndexOfAny(new char[] { '\r', '\n' });
            string strResult = string.Empty;
            if (intStop > -1)
            {
                strResult = strFull.Substring(0, intStop);
            }
            else
            {
                strResult = strFull;
            }

            if (strResult.Length > intMaxLen)
            {
                // Because "..." is appended after cutting, the result can be up to intMaxLen + 3
                // characters, for example 515 when the limit is 512.
                strResult = strResult.Substring(0, intMaxLen) + "...";
            }

            return strResult;
        }

        static StringBuilder sbGeneral = new StringBuilder();

    }

    /// InfoBox
    ///
    public enum enumInfoBoxType
    {
        /// <summary>
        /// The order gives the int values 0 to 3, and callers pass these values as ints, so
        /// reordering the members changes the meaning of existing calls.
        /// </summary>
        iftInfo,
        iftError,
        iftWarning,
        iftYesNo
    }

    public partial class InfoBox : Window
    {
        int intInfoType;
        /// <summary>
        /// Public so the caller can read it after ShowDialog returns.
        /// </summary>
        public MessageBoxResult mbrResult;

        /// <summary>
        /// Leaves icons, buttons and mbrResult as the XAML and field defaults give them, so
        /// mbrResult starts as None.
        /// </summary>
        public InfoBox()
        {
            InitializeComponent();
        }

        public InfoBox(string strCaption, string strTitle = "Info", int InfoType = (int)enumInfoBoxType.iftInfo)
        {
            InitializeComponent();
            textCaption.Text = strCaption;
            Title = strTitle;
            intInfoType = InfoType;
            // All four icons are hidden first, so exactly one is visible after the switch; an
            // unknown kind falls back to the info icon and to the Close button.
            imageError.Visibility = Visibility.Hidden;
            imageInfo.Visibility = Visibility.Hidden;
            imageQuestion.Visibility = Visibility.Hidden;
            imageWarning.Visibility = Visibility.Hidden;

            switch (InfoType)
            {
                case (int)enumInfoBoxType.iftInfo:
                    imageInfo.Visibility = Visibility.Visible;
                    break;
                case (int)enumInfoBoxType.iftYesNo:
                    imageQuestion.Visibility = Visibility.Visible;
                    break;
                case (int)enumInfoBoxType.iftError:
                    imageError.Visibility = Visibility.Visible;
                    break;
                case (int)enumInfoBoxType.iftWarning:
                    imageWarning.Visibility = Visibility.Visible;
                    break;
                default:
                    imageInfo.Visibility = Visibility.Visible;
                    break;
            }

            if (InfoType == (int)enumInfoBoxType.iftYesNo)
            {
                borderBtnClose.Visibility = Visibility.Hidden;
                borderBtnYes.Visibility = Visibility.Visible;
                borderBtnNo.Visibility = Visibility.Visible;
                // The starting value is what a caller sees if the box is closed from the window
                // frame: No for a question, Cancel otherwise.
                mbrResult = MessageBoxResult.No;
            }
            else
            {
                borderBtnYes.Visibility = Visibility.Hidden;
                borderBtnNo.Visibility = Visibility.Hidden;
                borderBtnClose.Visibility = Visibility.Visible;
                mbrResult = MessageBoxResult.Cancel;
            }

        }

        private void wndInfoBox_Loaded(object sender, RoutedEventArgs e)
        {
            WindowInteropHelper wih = new(this);
            AppSupport.Set_Titlebar_Dark(wih.Handle);
            Width = 400;
        }

        private void wndInfoBox_KeyUp(object sender, KeyEventArgs e)
        {
            bool blnClose = false;
            if (e.Key == Key.Escape) blnClose = true;
            // Return closes only the three single-button kinds; in a Yes/No box, or one of unknown
            // kind, it does nothing, so an answer needs a click. Escape closes every kind.
            if (e.Key == Key.Return)
            {
                switch (intInfoType)
                {
                    case (int)enumInfoBoxType.iftInfo:
                        blnClose = true;
                        break;
                    case (int)enumInfoBoxType.iftError:
                        blnClose = true;
                        break;
                    case (int)enumInfoBoxType.iftWarning:
                        blnClose = true;
                        break;
                    default:
                        break;
                }
            }

            if (blnClose == true)
            {
                // Escape and Return both report Cancel, even in a Yes/No box.
                mbrResult = MessageBoxResult.Cancel;
                Close();
            }
        }

        private void borderButton_MouseLeave(object sender, MouseEventArgs e)
        {
            (sender as Border).Opacity = 1;
        }

        /// <summary>
        /// Shared by every button border: the border dims while the mouse is held down, and
        /// MouseLeave restores it if the mouse is released elsewhere.
        /// </summary>
        private void borderButton_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            (sender as Border).Opacity = 0.3;
        }

        private void borderBtnClose_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            (sender as Border).Opacity = 1;
            mbrResult = MessageBoxResult.Cancel;
            Close();
        }

        private void borderBtnYes_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            (sender as Border).Opacity = 1;
            // The result is set before Close so it is in place when the caller's ShowDialog
            // returns.
            mbrResult = MessageBoxResult.Yes;
            Close();
        }

        private void borderBtnNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            (sender as Border).Opacity = 1;
            mbrResult = MessageBoxResult.No;
            Close();
        }

    }
}
