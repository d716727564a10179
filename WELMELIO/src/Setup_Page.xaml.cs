/*
 * Shows and stores the application's settings page. Setup_Page_ini must run after construction. It
 * loads the saved values from the per-user registry into one Setup_info_Class instance, builds the
 * localized texts and binds the check boxes and path text to that instance. Control handlers then
 * write the whole set back through Save_To_Key, and some of them add or remove scheduled tasks.
 * The two small descriptor classes fill in a loader entry for an external UI library, taking the
 * library path from a key lookup on a fixed class name.
 */
using LorroRen;
using GCC_Main_COMM_Fun;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace WELMELIO
{
    /// <summary>
    /// Holds the current navigation state: the selected capability, the device entry and the page.
    /// It has no logic, and a new instance starts on Card_Page, the enum's zero value.
    /// </summary>
    public class Nav_Class {

        public LorroRen.Capability_Keys Current_Cap;

        public Device_Capability_Desp Current_Device_But;

        public Page_Nav_enum Current_Page_Nav;

        public Nav_Class()
        {
        }

        public enum Page_Nav_enum
        {
            Card_Page,
            Cap_Page,
            File_Drop_Page,
            Update_Page,
            Update_Page_2,
            Setting_Page,
            Cap_Page_2
        }
    }

    /// <summary>
    /// Fills in a loader descriptor for the RGB sync control. If anything throws, the message is
    /// logged and the object is left partly filled, so RGB_Sync_Control can still be null.
    /// </summary>
    public class RGB_Syn_Object_Class
    {
        public ExtLIB_Loader_Lib.UserControl_Obj_Class RGB_Sync_Control;

        public string Class_Name = "";

        public RGB_Syn_Object_Class()
        {
            try
            {
                Class_Name = "IXTELIO_RGB_Sync_Control.RGB_Sync_UI";
                RGB_Sync_Control = new ExtLIB_Loader_Lib.UserControl_Obj_Class();
                RGB_Sync_Control.Class_Name = Class_Name;
                RGB_Sync_Control.LIB_Path = ExtLIB_Loader_Lib.GCC_Lib_Loader_Class.Get_Ext_WIN32_Lib_From_Key(Class_Name);
            }
            catch (Exception ex)
            {
                GCC_Main_COMM_Fun.Log_Fun.Save_to_Log("RGB_Syn_Fun", ex.Message);
            }
        }
    }

    public partial class Setup_Page : Page
    {

        /// <summary>
        /// Set by Set_Current_Lib before its try block, so a null argument is still stored here.
        /// </summary>
        private ExtLIB_Loader_Lib.UserControl_Obj_Class mCurrent_Lib;

        private Lang Lang_Obj;

        public event Delegate_Fun_Class.Setting_Page_Event_delegate Setting_Event;

        /// <summary>
        /// The single source object for every binding made in Setup_Page_ini. Replacing this
        /// instance afterwards would leave the controls bound to the old one.
        /// </summary>
        public Setup_info_Class Setup_info_obj = new Setup_info_Class();

        public List<string> Lib_info_list = new List<string>();

        public Setup_Page()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Order matters. Get_From_Key fills Setup_info_obj before the bindings read it. Set_Lang
        /// must add the six schedule items before setting_p04 can take an index. Setting that index
        /// fires setting_p04_SelectionChanged, but the index equals No_Update_Flag, so nothing is
        /// saved.
        /// </summary>
        public void Setup_Page_ini(Lang mLang_Obj)
        {
            Get_From_Key();
            Lang_Obj = mLang_Obj;
            Set_Lang();
            // ToggleButton.IsChecked binds two-way by default, so a click writes the new state
            // into Setup_info_obj. This happens before the Click event reaches Check_Click.
            Binding Binding_Flag = new Binding("Reboot_Flag");
            Binding_Flag.Source = Setup_info_obj;
            Reboot_Flag_Check.SetBinding(ToggleButton.IsCheckedProperty, Binding_Flag);
            Binding_Flag = new Binding("Startup_Flag");
            Binding_Flag.Source = Setup_info_obj;
            Startup_Flag_Check.SetBinding(ToggleButton.IsCheckedProperty, Binding_Flag);
            Binding_Flag = new Binding("RGB_Sync_Flag");
            Binding_Flag.Source = Setup_info_obj;
            RGB_Sync_Flag_Check.SetBinding(ToggleButton.IsCheckedProperty, Binding_Flag);

             // TextBlock.Text binds one-way, so the path shown only changes when Button_Click
             // assigns Profile_Path.
             Binding Path_Binding = new Binding("Profile_Path");
            Path_Binding.Source = Setup_info_obj;
            settingpath.SetBinding(TextBlock.TextProperty, Path_Binding);

            Binding GDPR_Binding_Flag = new Binding("Cloud_Check");
            GDPR_Binding_Flag.Source = Setup_info_obj;
            Cloud_Check.SetBinding(ToggleButton.IsCheckedProperty, GDPR_Binding_Flag);
            setting_p04.SelectedIndex = Setup_info_obj.No_Update_Flag;
            // The handler is detached while the loaded scale is applied, so loading does not save
            // the settings again or raise Setting_Event.
            setting_p06.SelectionChanged -= Setting_p06_SelectionChanged;
            setting_p06.SelectedIndex =Setup_info_obj.Scale_Flag;
            setting_p06.SelectionChanged += Setting_p06_SelectionChanged;
        }

        /// <summary>
        /// Saves every setting, not only the scale, and then notifies subscribers. Any exception,
        /// including one from a subscriber, is swallowed.
        /// </summary>
        private void Setting_p06_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                Setup_info_obj.Scale_Flag = setting_p06.SelectedIndex;
                Save_To_Key();
                Setting_Event?.Invoke();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Each call appends another frame and never removes earlier ones, so calling it twice
        /// shows two settings pages. A null argument throws inside the try block, and the error is
        /// logged.
        /// </summary>
        public void Set_Current_Lib(ExtLIB_Loader_Lib.UserControl_Obj_Class Current_Lib)
        {
            mCurrent_Lib = Current_Lib;
            try
            {
                if (mCurrent_Lib.Get_Setting_Page_Fun != null)
                {
                    // The library's settings page is appended after the built-in controls, hosted
                    // in a Frame (a Page can only be a child of a Window or a Frame); a null result
                    // adds nothing.
                    Page mpage = (Page)mCurrent_Lib.Get_Setting_Page_Fun.Invoke(mCurrent_Lib.UI_Controler, null);
                    if (mpage != null)
                    {
                        Frame mframe = new Frame();
                        mframe.NavigationUIVisibility = System.Windows.Navigation.NavigationUIVisibility.Hidden;
                        mframe.Content = mpage;
                        Setting_Panel.Children.Add(mframe);
                    }
                }
            }
            catch (Exception ex)
            {
                Log_Fun.Save_to_Log("Get_From_Key", ex.Message);
            }
        }

        /// <summary>
        /// Any exception is swallowed, so the labels after the failing lookup keep their previous
        /// text.
        /// </summary>
        private void Set_Lang()
        {
            try
            {
                this.setting_p00.Text = Lang_Obj.Get_Lang("Preference");
                Reboot_Flag_Check.Content = Lang_Obj.Get_Lang("Setting1");
                this.setting_p02.Text = Lang_Obj.Get_Lang("Setting2");
                this.Startup_Flag_Check.Content = Lang_Obj.Get_Lang("Setting3");
                this.RGB_Sync_Flag_Check.Content = Lang_Obj.Get_Lang("Setting4");
                this.Update_lib.Text = Lang_Obj.Get_Lang("Update Schedule");
                // The handler is detached while the list is rebuilt. Items.Clear drops the
                // selection to -1, which would otherwise be written into No_Update_Flag and saved.
                // The six items map to indexes 0 (at boot) through 5 (off). After a rebuild
                // nothing is selected until Setup_Page_ini assigns the index.
                setting_p04.SelectionChanged -= setting_p04_SelectionChanged;
                setting_p04.Items.Clear();
                ComboBoxItem mbox;
                mbox = new ComboBoxItem();
                mbox.Content = Lang_Obj.Get_Lang("While windows boot");
                setting_p04.Items.Add(mbox);
                mbox = new ComboBoxItem();
                mbox.Content = Lang_Obj.Get_Lang("Once a day");
                setting_p04.Items.Add(mbox);
                mbox = new ComboBoxItem();
                mbox.Content = Lang_Obj.Get_Lang("Once a week");
                setting_p04.Items.Add(mbox);
                mbox = new ComboBoxItem();
                mbox.Content = Lang_Obj.Get_Lang("Monthly");
                setting_p04.Items.Add(mbox);
                mbox = new ComboBoxItem();
                mbox.Content = Lang_Obj.Get_Lang("Once every 3 months");
                setting_p04.Items.Add(mbox);
                mbox = new ComboBoxItem();
                mbox.Content = Lang_Obj.Get_Lang("Turn off");
                setting_p04.Items.Add(mbox);
                setting_p04.SelectionChanged += setting_p04_SelectionChanged;
                setting_p05.Text = Lang_Obj.Get_Lang("Default Profile Path");
                this.But_Change.Content = Lang_Obj.Get_Lang("Change");
                this.setting_p10.Text = Lang_Obj.Get_Lang("Privacy Notices");
                this.setting_p11.Text = Lang_Obj.Get_Lang("strGdprRun3");
                this.setting_p18.Text = Lang_Obj.Get_Lang("Setting6");
                this.Cloud_Check.Content = Lang_Obj.Get_Lang("Setting7");
                this.setting_p13.Text = Lang_Obj.Get_Lang("Norrano Privacy Policy");
                this.setting_p14.Text = Lang_Obj.Get_Lang("Legal Notices");
                this.setting_p15.Text = Lang_Obj.Get_Lang("Terms Of Use");
                this.setting_p16.Text = Lang_Obj.Get_Lang("EULA");
            }
            catch (Exception ex)
            {
            }
        }

        private void Show_Lib_info()
        {
        }

        /// <summary>
        /// Passes the link's absolute address to Process.Start. On failure e.Handled stays false
        /// and the error is ignored.
        /// </summary>
        private void Hyperlink_RequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(e.Uri.AbsoluteUri));
                e.Handled = true;
            }
            catch {}
        }

        /// <summary>
        /// Saves all values and then syncs both scheduled tasks, whichever box was clicked. It
        /// relies on the two-way bindings having already updated Setup_info_obj.
        /// </summary>
        private void Check_Click(object sender, RoutedEventArgs e)
        {
            Save_To_Key();
            Set_Restart_action();
            Set_Cloud_action();
        }

        /// <summary>
        /// The task runs GCC.exe from the application folder with "-b". The path is quoted so that
        /// a folder containing spaces still resolves. When the flag is off, the task named "GCC" is
        /// removed and Tool_Fun.Delete_Runonce is called as well.
        /// </summary>
        public void Set_Restart_action()
        {
            Task_Args_Class mtask = new Task_Args_Class();
            mtask.Task_Description = "GCC";
            mtask.Program_Path = "\"" + AppDomain.CurrentDomain.BaseDirectory + "GCC.exe\"";
            mtask.Args = "-b";

            if (Setup_info_obj.Reboot_Flag)
            {
                TaskScheduler_Fun.Set_To_Task(mtask);
            }
            else
            {
                TaskScheduler_Fun.Remove_Task(mtask.Task_Description);
                Tool_Fun.Delete_Runonce();
            }
        }

        /// <summary>
        /// Same pattern as Set_Restart_action, for a task named "Cloud" that runs LannoRen.exe with
        /// no arguments. Turning it off also calls Delete_Runonce.
        /// </summary>
        public void Set_Cloud_action()
        {
            Task_Args_Class mtask = new Task_Args_Class();
            mtask.Task_Description = "Cloud";
            mtask.Program_Path = "\"" + AppDomain.CurrentDomain.BaseDirectory + "LannoRen.exe\"";
            mtask.Args = "";

            if (Setup_info_obj.Cloud_Check)
            {
                TaskScheduler_Fun.Set_To_Task(mtask);
            }
            else
            {
                TaskScheduler_Fun.Remove_Task(mtask.Task_Description);
                Tool_Fun.Delete_Runonce();
            }
        }

        /// <summary>
        /// Maps the screen's horizontal DPI to a level. For example, 96 (100%) gives 4, 120 or 144
        /// gives 3, 168 or 192 gives 2, and any other value, such as 240, gives 1. If the Graphics
        /// call throws, the result is 0.
        /// </summary>
        public int Get_DPI_Scale()
        {
            int mscaling = 0;
            try
            {
                Graphics graphics = Graphics.FromHwnd(IntPtr.Zero);
                float dpi = graphics.DpiX;
                graphics.Dispose();
                switch (dpi)
                {
                    case 96: 
                        mscaling = 4;
                        break;
                    case 120: 
                        mscaling = 3;
                        break;
                    case 144: 
                        mscaling = 3;
                        break;
                    case 168:
                        mscaling = 2;
                        break;
                    case 192:
                        mscaling = 2;
                        break;
                    default:
                        mscaling = 1;
                        break;
                }
            }
            catch (Exception ex)
            {
            }
            return mscaling;
        }

        /// <summary>
        /// Buckets the primary screen height, measured in WPF device-independent units. For
        /// example, 768 gives 0, 1080 gives 2 and 1200 gives 3. Heights above 2160 fall through
        /// every branch and stay 0, the same as 800 or below. Get_From_Key uses this value as the
        /// default for Scale_Flag.
        /// </summary>
        public int Get_Screen_Value()
        {
            int mscaling = 0;
            try
            {
                double w = SystemParameters.PrimaryScreenWidth;
                double h = SystemParameters.PrimaryScreenHeight;
                Graphics graphics = Graphics.FromHwnd(IntPtr.Zero);
                graphics.Dispose();
                if (h <= 800)
                {
                    mscaling = 0;
                }
                else if (h <= 1024)
                {
                    mscaling = 1;
                }
                else if (h <= 1080)
                {
                    mscaling = 2;
                }
                else if (h <= 1440)
                {
                    mscaling = 3;
                }
                else if (h <= 2160)
                {
                    mscaling = 4;
                }
            }
            catch (Exception ex)
            {
            }
            return mscaling;
        }

        /// <summary>
        /// CreateSubKey opens the key or creates it, so a first run reads only defaults. Booleans
        /// are stored as DWORDs, and any non-zero value reads as true; both flags default to 1,
        /// meaning on. If a value has an unexpected type, the cast or conversion throws and is
        /// logged. Fields read before the failure keep their new values, and the later ones keep
        /// their old values.
        /// </summary>
        private void Get_From_Key()
        {
            try
            {
                RegistryKey mkey = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Registry64);
                RegistryKey mkey_2 = mkey.CreateSubKey("SOFTWARE\\GCC");
                if (mkey_2 != null)
                {
                    Setup_info_obj.Reboot_Flag = Convert.ToBoolean(mkey_2.GetValue("SettingPre0",1));
                    Setup_info_obj.Startup_Flag = Convert.ToBoolean(mkey_2.GetValue("SettingPre1", 1));
                    Setup_info_obj.RGB_Sync_Flag = Convert.ToBoolean(mkey_2.GetValue("SettingPre3",1));
                    Setup_info_obj.No_Update_Flag = Convert.ToInt32(mkey_2.GetValue("SettingPre4", 0));
                    Setup_info_obj.Profile_Path = (string)mkey_2.GetValue("SettingPath", AppDomain.CurrentDomain.BaseDirectory);
                    // DataCollect is stored as the text "true" or "false", which Convert.ToBoolean
                    // parses without regard to case.
                    string mvalue = (string)mkey_2.GetValue("DataCollect", "false");
                    Setup_info_obj.Cloud_Check = Convert.ToBoolean(mvalue);
                    // Get_Screen_Value runs on every call because the default argument is
                    // evaluated eagerly, even when a stored value exists.
                    Setup_info_obj.Scale_Flag = Convert.ToInt32(mkey_2.GetValue("Scale_Flag", Get_Screen_Value()));
                }

                mkey_2.Close();
                mkey.Close();
            }
            catch (Exception ex)
            {
                Log_Fun.Save_to_Log("Get_From_Key", ex.Message);
            }
        }

        /// <summary>
        /// Writes all seven values on every call. Booleans given as DWORD are stored as 1 or 0,
        /// which Get_From_Key reads back as the same flags. DataCollect is written in lower case to
        /// match the string that Get_From_Key parses.
        /// </summary>
        private void Save_To_Key()
        {
            try
            {
                RegistryKey mkey = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Registry64);
                RegistryKey mkey_2 = mkey.CreateSubKey("SOFTWARE\\GCC");
                if (mkey_2 != null)
                {
                    mkey_2.SetValue("SettingPre0", Setup_info_obj.Reboot_Flag, RegistryValueKind.DWord);
                    mkey_2.SetValue("SettingPre1", Setup_info_obj.Startup_Flag, RegistryValueKind.DWord);
                    mkey_2.SetValue("SettingPre3", Setup_info_obj.RGB_Sync_Flag, RegistryValueKind.DWord);
                    mkey_2.SetValue("SettingPre4", Setup_info_obj.No_Update_Flag, RegistryValueKind.DWord);
                    mkey_2.SetValue("SettingPath", Setup_info_obj.Profile_Path, RegistryValueKind.String);
                    mkey_2.SetValue("DataCollect", Setup_info_obj.Cloud_Check.ToString().ToLower(), RegistryValueKind.String);
                    mkey_2.SetValue("Scale_Flag", Setup_info_obj.Scale_Flag, RegistryValueKind.DWord);
                }

                mkey_2.Close();
                mkey.Close();
            }
            catch (Exception ex)
            {
                Log_Fun.Save_to_Log("Save_To_Key", ex.Message);
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string mPath = Setup_info_obj.Profile_Path;
                string dest = "";
                // The file list comes from the current folder before the dialog opens, so it names
                // the files to move. Only top-level files are included, and a missing folder
                // throws here, before any dialog is shown. The default path is the application
                // folder; its files are the program's own, so none of them are moved.
                string[] mPathList = string.Equals(Path.GetFullPath(mPath).TrimEnd('\\'), Path.GetFullPath(AppDomain.CurrentDomain.BaseDirectory).TrimEnd('\\'), StringComparison.OrdinalIgnoreCase)
                    ? new string[0] : Directory.GetFiles(mPath);
                System.Windows.Forms.FolderBrowserDialog folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
                folderBrowserDialog.RootFolder = System.Environment.SpecialFolder.Desktop;
                // On Cancel nothing changes. After OK, the new path is saved before any file
                // moves, so a failed move leaves the new path stored and the remaining files in
                // the old folder.
                if (folderBrowserDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    Setup_info_obj.Profile_Path = folderBrowserDialog.SelectedPath;
                    Save_To_Key();
                    foreach (string mPath_iteam in mPathList)
                    {
                        // For example, C:\Old\a.xml moved to D:\New gives fileName "\a.xml" and
                        // dest "D:\New\a.xml". An existing file with that name is deleted first,
                        // because File.Move refuses to overwrite.
                        int mindex = mPath_iteam.LastIndexOf('\\');
                        if (mindex != -1)
                        {
                            string fileName = mPath_iteam.Substring(mindex);
                            dest = folderBrowserDialog.SelectedPath + fileName;
                            if (string.Equals(mPath_iteam, dest, StringComparison.OrdinalIgnoreCase)) { continue; }
                            if (File.Exists(dest)) { File.Delete(dest); }
                        }
                        File.Move(mPath_iteam, dest);
                    }
                }
            }
            catch (Exception ex)
            {
                Log_Fun.Save_to_Log("Change path", ex.Message);
            }
        }

        /// <summary>
        /// The comparison skips a save when the index already matches. This covers the programmatic
        /// assignment in Setup_Page_ini. Choosing "Turn off" stores 5.
        /// </summary>
        private void setting_p04_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (setting_p04.SelectedIndex != Setup_info_obj.No_Update_Flag)
            {
                Setup_info_obj.No_Update_Flag = setting_p04.SelectedIndex;
                Save_To_Key();
            }
        }
    }

    /// <summary>
    /// Same descriptor pattern as RGB_Syn_Object_Class, for the update center control. A failure is
    /// logged under this class name.
    /// </summary>
    public class UpdateCenter_Object_Class
    {
        public ExtLIB_Loader_Lib.UserControl_Obj_Class Update_Center_Control;

        public string Class_Name = "";

        public UpdateCenter_Object_Class()
        {
            try
            {
                Class_Name = "Update_Center.UpdateCenterControl";
                Update_Center_Control = new ExtLIB_Loader_Lib.UserControl_Obj_Class();
                Update_Center_Control.Class_Name = Class_Name;
                Update_Center_Control.LIB_Path = ExtLIB_Loader_Lib.GCC_Lib_Loader_Class.Get_Ext_WIN32_Lib_From_Key(Class_Name);
            }
            catch (Exception ex)
            {
                GCC_Main_COMM_Fun.Log_Fun.Save_to_Log("UpdateCenter_Object_Class", ex.Message);
            }
        }
    }
}
