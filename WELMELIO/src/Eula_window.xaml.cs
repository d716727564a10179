/*
 * Shows a license agreement whose text file is picked by the system language, and stores the
 * user's answer as First_Run under SOFTWARE\NORRANO\Control Center in the 64-bit HKLM registry
 * view. Loading the window fills the text box. A button click then stores 1 for accept or 0 for
 * decline, sets DialogResult to match and closes the window. Check_First_Run reads the same value
 * back, so a caller can decide whether this window needs to be shown.
 */
using System;
using System.Drawing.Imaging;
using System.IO;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using GCC_Main_COMM_Fun;
using Microsoft.Web.WebView2.Core;
using Microsoft.Win32;

namespace WELMELIO
{
    /// <summary>
    /// Eula_window.xaml 的互動邏輯
    /// </summary>
    public partial class Eula_window : Window
    {
        public Eula_window()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Load_EULA();
        }
        /// <summary>
        /// Falls back to the en-US file when the language-specific one is missing, and to a fixed
        /// title when reading fails, so a read error still leaves visible text.
        /// </summary>
        private void Load_EULA()
        {
            try
            {
                string lang = Tool_Fun.Get_System_Lang();
                // For a language of "de-DE", this is EULA\NorranoEULA-de-DE.txt under the program
                // folder.
                string path = AppDomain.CurrentDomain.BaseDirectory + @"EULA\NorranoEULA-" + lang + ".txt";
                if (!File.Exists(path))
                {
                    path = AppDomain.CurrentDomain.BaseDirectory + @"EULA\NorranoEULA-en-US.txt";
                }
                EULA_Txt.Text = File.ReadAllText(path);
                
            }
            catch (Exception)
            {
                EULA_Txt.Text = "NORRANO EULA";
            }
        }

        /// <summary>
        /// Lets web content that asks to close its own window close this dialog too.
        /// </summary>
        private void CoreWebView2_WindowCloseRequested(object sender, object e)
        {
            this.Close();
        }

        private void Wview_NavigationCompleted(object sender, CoreWebView2NavigationCompletedEventArgs e)
        {
            String strError = e.WebErrorStatus.ToString();
        }

        /// <summary>
        /// The button's Uid picks the answer: "1" declines, and any other integer accepts. A Uid
        /// that is not an integer sets nothing and only closes the window.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            int Cursor_Index = 0;
            try
            {
                if (Int32.TryParse(((Button)sender).Uid, out Cursor_Index))
                {
                    if (Cursor_Index == 1)
                    {
                        this.DialogResult = false;
                        Set_EULA(0);
                    }
                    else
                    {
                        this.DialogResult = true;
                        Set_EULA(1);
                    }
                }
            }
            catch (Exception ex)
            {
                this.DialogResult = true;
                Log_Fun.Save_to_Log("EULA WINDOW", ex.Message);
            }
            this.Close();
        }
        /// <summary>
        /// Opens the key with write access, creating it if absent. Any failure, such as lacking the
        /// rights that HKLM writes usually need, is dropped silently, so the choice may go unsaved.
        /// </summary>
        private void Set_EULA(int Value)
        {
            try
            {
                using (RegistryKey Key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
                using (RegistryKey Sub_key = Key.CreateSubKey(@"SOFTWARE\NORRANO\Control Center"))
                {
                    if (Sub_key != null)
                    {
                        Sub_key.SetValue("First_Run", Value);
                    }
                }
            }
            catch (Exception)
            {

            }
        }
        public Boolean Check_First_Run()
        {
            Boolean R = false;
            try
            {
                using (RegistryKey Key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
                using (RegistryKey Sub_key = Key.OpenSubKey(@"SOFTWARE\NORRANO\Control Center"))
                {
                    // A missing key or First_Run value reads as not yet accepted, and decline
                    // writes 0, so all count as the agreement still being needed; only a stored 1
                    // ends it.
                    if ((Sub_key == null) || ((Int32)Sub_key.GetValue("First_Run", 0) == 0))
                        R = true;

                }
            }
            catch (Exception)
            {
                // Any failure reports that the agreement is not needed. This includes a First_Run
                // value that is not a 32-bit integer and so fails the cast.
                R = false;
            }

            return R;
        }

    }

}
