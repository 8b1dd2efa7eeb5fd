/*
 * Lets the user pick or paste a file path, choose one of five hash algorithms by combo index, and
 * hash the file on a worker thread, then shows the digest as uppercase hex. The Go handler checks
 * the inputs, sets the busy flag, awaits CalcHashAsync, and then formats bytesHash into a plain
 * string and a grouped string. Both strings are cached so the spacing menu item can swap between
 * them without hashing again. The busy flag is the only guard against re-entry: selecting,
 * resetting and Go all return early while it is set.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Interop;
using System.Windows.Input;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Microsoft.Win32;

using RalteVik;

namespace HashTrinket
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Written by the worker task inside CalcHashAsync and read on the UI thread only after
        /// that await finishes; between runs it keeps the previous digest.
        /// </summary>
        private byte[] bytesHash;
        /// <summary>
        /// The last digest as unbroken hex; strSpacedResult holds the same digest in groups, and
        /// the spacing toggle switches the display between the two.
        /// </summary>
        private string strHashResult = string.Empty;
        private string strSpacedResult = string.Empty;
        private bool boolShowSpacing = false;
        /// <summary>
        /// True from just before the hash starts until its success or failure path ends, so a
        /// second click cannot start an overlapping run.
        /// </summary>
        private bool boolBusy = false;

        public MainWindow()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The helper supplies the native window handle that the title-bar call needs, and that
            // handle exists by the time Loaded fires.
            WindowInteropHelper wih = new(this);
            AppSupport.Set_Titlebar_Dark(wih.Handle);
            Width = 640;
            textStatus.Text = "Application started.";
        }

        private void menuSelectFile_Click(object sender, RoutedEventArgs e)
        {
            if (boolBusy == true) return;

            OpenFileDialog ofd = new();
            bool blnNewFile;
            // Shown modally with this window as owner; true means the user confirmed a file.
            blnNewFile = (bool)ofd.ShowDialog(this);
            if (blnNewFile == true)
            {
                textFile.Text = ofd.FileName;
                textStatus.Text = "File selected.";
            }
        }

        private void menuExit_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void menuReset_Click(object sender, RoutedEventArgs e)
        {
            if (boolBusy == true) return;

            // An index of -1 clears the selection, so Go refuses to run until an algorithm is
            // picked again.
            comboAlgorithm.SelectedIndex = -1;
            strHashResult = string.Empty;
            strSpacedResult = string.Empty;
            boolShowSpacing = false;
            textFile.Text = string.Empty;
            textHashResult.Text = string.Empty;
            textStatus.Text = "Reset performed.";
        }

        private void menuPasteFilePath_Click(object sender, RoutedEventArgs e)
        {
            if (Clipboard.ContainsText() == true)
            {
                // Only the trimmed first line of the clipboard text is kept; a line longer than
                // 512 characters gets "..." appended, so the later existence check reports it as
                // not found.
                textFile.Text = AppSupport.TruncateString(Clipboard.GetText(), 512);
            }        
            else
            {
                Show_Message_Box("The clipboard does not contain any text.", "Info");
            }
        }

        private void menuCopyResult_Click(object sender, RoutedEventArgs e)
        {
            if ( textHashResult.Text.Length > 0 )
            {
                Clipboard.SetText(textHashResult.Text);
            }
            else
            {
                Show_Message_Box("There is no result to copy.", "Info");
            }
        }

        private void menuAddSpacing_Click(object sender, RoutedEventArgs e)
        {
            // The flag flips even when no result is shown, so the choice still applies to the next
            // digest.
            boolShowSpacing = !boolShowSpacing;
            if (textHashResult.Text.Length < 1) return;

            if ( boolShowSpacing == true )
            {
                textHashResult.Text = strSpacedResult;
            }
            else
            {
                textHashResult.Text = strHashResult;
            }
        }

        private void menuAbout_Click(object sender, RoutedEventArgs e)
        {
            AboutWindow aboutWindow = new AboutWindow();
            aboutWindow.Owner = this;
            aboutWindow.ShowDialog();
        }

        private void comboAlgorithm_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            textStatus.Text = "Algorithm selected.";
        }

        private void borderBtnGo_MouseLeave(object sender, MouseEventArgs e)
        {
            (sender as Border).Opacity = 1;
        }

        private void borderBtnGo_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            (sender as Border).Opacity = 0.3;
        }

        private async void borderBtnGo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            (sender as Border).Opacity = 1;
            if (boolBusy == true) return;

            // The selected index is used directly as the algorithm number, so the combo items must
            // stay in the order used by CalcHashAsync and GetSpacing: 0 MD5, 1 SHA-1, 2 SHA-256, 3
            // SHA-384, 4 SHA-512.
            int intAlg = comboAlgorithm.SelectedIndex;
            if (intAlg < 0)
            {
                Show_Message_Box("A valid algoritm must be selected.", "Info");
                return;
            }
            
            string strFile = textFile.Text;
            if (strFile.Length < 1)
            {
                Show_Message_Box("A file must be specified.", "Info");
                return;
            }

            if (File.Exists(strFile) == false)
            {
                Show_Error_Box("The file at '" + strFile + "' was not found.", "Error");
                return;
            }

            // The flag is set before the await yields so that clicks arriving during the run are
            // ignored.
            boolBusy = true;
            textStatus.Text = "Processing...";
            progbarOne.IsIndeterminate = true;
            try
            {
                // Exceptions raised inside Task.Run, such as a file that can no longer be opened,
                // are rethrown here by the await.
                await CalcHashAsync(intAlg, strFile);
            }
            catch (Exception ex)
            {
                progbarOne.IsIndeterminate = false;
                textStatus.Text = "Hash generation failed.";
                // Without clearing the flag here, every guarded action would stay blocked after
                // one failed run.
                boolBusy = false;
                Show_Error_Box(ex.Message, "Error");
                return;
            }

            StringBuilder sbHashResult = new StringBuilder();
            StringBuilder sbSpacedResult = new StringBuilder();
            // MD5 gives 8 / 2 = 4 bytes per group, so its 16 bytes become four groups of 8 hex
            // characters; SHA-256 gives 16 / 2 = 8 bytes, so its 32 bytes become four groups of 16
            // characters.
            int intHalf = GetSpacing(intAlg) / 2;
            int intCnt = 0;

            for (int cnt = 0; cnt < bytesHash.Length; cnt++)
            {
                sbHashResult.Append( bytesHash[cnt].ToString("X2") );
                sbSpacedResult.Append(bytesHash[cnt].ToString("X2") );
                intCnt++;
                if ( intCnt >= intHalf )
                {
                    intCnt = 0;
                    sbSpacedResult.Append(' ');
                }
            }

            strHashResult = sbHashResult.ToString();
            strSpacedResult = sbSpacedResult.ToString();
            // A space is added after each full group, including the last one, because every digest
            // length here divides evenly by its group size; Trim removes that trailing space.
            strSpacedResult = strSpacedResult.Trim();

            if ( boolShowSpacing == true )
            {
                textHashResult.Text = strSpacedResult;
            }
            else
            {
                textHashResult.Text = strHashResult;
            }

            progbarOne.IsIndeterminate = false;
            textStatus.Text = "Hash code generated.";
            boolBusy = false;
        }

        /// <summary>
        /// Returns hex characters per group: 8 for MD5 and SHA-1 and 16 for the rest. The caller
        /// halves the value because each byte prints as two characters.
        /// </summary>
        private int GetSpacing(int intAlg)
        {
            switch (intAlg)
            {
                case 0:
                    return 8;
                case 1:
                    return 8;
                default:
                    return 16;
            }
        }

        private async Task CalcHashAsync(int intAlg, string strFile)
        {
            // The stream is read and hashed on a thread-pool thread, which keeps the window
            // responsive; the result reaches the UI only through the shared field.
            await Task.Run(() =>
            {
                switch (intAlg)
                {
                    case 0:
                        bytesHash = ComputeMd5HashOfFile(strFile);
                        break;
                    case 1:
                        bytesHash = ComputeSha1HashOfFile(strFile);
                        break;
                    case 2:
                        bytesHash = ComputeSha256HashOfFile(strFile);
                        break;
                    case 3:
                        bytesHash = ComputeSha384HashOfFile(strFile);
                        break;
                    case 4:
                        bytesHash = ComputeSha512HashOfFile(strFile);
                        break;
                    default:
                        // An unknown index yields an empty array, which ends as an empty result
                        // text rather than an error.
                        bytesHash = new byte[0];
                        break;
                }
            });
        }

        private byte[] ComputeMd5HashOfFile(string filePath)
        {
            // FileShare.Read lets other readers keep the file open. ComputeHash reads the stream
            // in chunks to the end, so large files are not loaded whole, and both objects are
            // disposed on exit.
            using (var fs = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
            using (var md5 = MD5.Create())
            {
                return md5.ComputeHash(fs);
            }
        }

        private byte[] ComputeSha1HashOfFile(string filePath)
        {
            using (var fs = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
            using (var sha1 = SHA1.Create())
            {
                return sha1.ComputeHash(fs);
            }
        }

        private byte[] ComputeSha256HashOfFile(string filePath)
        {
            using (var fs = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
            using (var sha256 = SHA256.Create())
            {
                return sha256.ComputeHash(fs);
            }
        }

        private byte[] ComputeSha384HashOfFile(string filePath)
        {
            using (var fs = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
            using (var sha384 = SHA384.Create())
            {
                return sha384.ComputeHash(fs);
            }
        }

        private byte[] ComputeSha512HashOfFile(string filePath)
        {
            using (var fs = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
            using (var sha512 = SHA512.Create())
            {
                return sha512.ComputeHash(fs);
            }
        }

        #region Dialog Support

        //--Generic Info Box
        private void Show_Message_Box(string strMessage, string strTitle = "Info")
        {
            // The enum is passed as an int. ShowDialog blocks until the box closes, and the owner
            // keeps it centred over this window.
            InfoBox ib = new InfoBox(strMessage, strTitle, (int)enumInfoBoxType.iftInfo);
            ib.Owner = this;
            ib.ShowDialog();
        }

        //--Generic Error Box
        private void Show_Error_Box(string strMessage, string strTitle = "Error")
        {
            InfoBox ib = new InfoBox(strMessage, strTitle, (int)enumInfoBoxType.iftError);
            ib.Owner = this;
            ib.ShowDialog();
        }

        //--Generic Warning Box
        private void Show_Warning_Box(string strMessage, string strTitle = "Warning")
        {
            InfoBox ib = new InfoBox(strMessage, strTitle, (int)enumInfoBoxType.iftWarning);
            ib.Owner = this;
            ib.ShowDialog();
        }

        //--Generic Yes/No Box
        private MessageBoxResult Show_Question_Box(string strMessage, string strTitle = "Question")
        {
            InfoBox ib = new InfoBox(strMessage, strTitle, (int)enumInfoBoxType.iftYesNo);
            ib.Owner = this;
            ib.ShowDialog();
            // mbrResult is set by the box's buttons or keys before it closes; closing it any other
            // way leaves the No it was given at construction.
            return ib.mbrResult;
        }
        #endregion //--Dialog Support

    }
}
