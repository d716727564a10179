using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using Microsoft.Win32;

namespace GCC_Main_COMM_Fun
{
    public static class Tool_Fun
    {
        // The settings key, the same one Setup_Page reads and writes.
        private const string Setting_Key = "SOFTWARE\\GCC";

        /// <summary>
        /// Reads a value under HKCU\SOFTWARE\GCC (64-bit view). Returns Default_Value when the
        /// value is missing or cannot be read.
        /// </summary>
        public static int Get_From_Key(string Key_Name, int Default_Value)
        {
            try
            {
                return Convert.ToInt32(Get_Key_Value(Key_Name, Default_Value));
            }
            catch (Exception)
            {
                return Default_Value;
            }
        }

        public static string Get_From_Key(string Key_Name, string Default_Value)
        {
            try
            {
                return Convert.ToString(Get_Key_Value(Key_Name, Default_Value));
            }
            catch (Exception)
            {
                return Default_Value;
            }
        }

        public static void Save_To_Key(string Key_Name, int Value)
        {
            Set_Key_Value(Key_Name, Value, RegistryValueKind.DWord);
        }

        public static void Save_To_Key(string Key_Name, string Value)
        {
            Set_Key_Value(Key_Name, Value, RegistryValueKind.String);
        }

        private static object Get_Key_Value(string Key_Name, object Default_Value)
        {
            using (RegistryKey mkey = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Registry64))
            using (RegistryKey mkey_2 = mkey.OpenSubKey(Setting_Key))
            {
                return mkey_2 == null ? Default_Value : mkey_2.GetValue(Key_Name, Default_Value);
            }
        }

        private static void Set_Key_Value(string Key_Name, object Value, RegistryValueKind Kind)
        {
            try
            {
                using (RegistryKey mkey = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Registry64))
                using (RegistryKey mkey_2 = mkey.CreateSubKey(Setting_Key))
                {
                    mkey_2.SetValue(Key_Name, Value, Kind);
                }
            }
            catch (Exception ex)
            {
                Log_Fun.Save_to_Log("Save_To_Key", ex.Message);
            }
        }

        /// <summary>
        /// The exe folder without a trailing separator.
        /// </summary>
        public static string Get_Current_Run_Path()
        {
            return AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\', '/');
        }

        /// <summary>
        /// Sets the current directory back to the exe folder (a plug-in may have changed it).
        /// </summary>
        public static void Reset_Current_Dir()
        {
            try
            {
                Directory.SetCurrentDirectory(Get_Current_Run_Path());
            }
            catch (Exception ex)
            {
                Log_Fun.Save_to_Log("Reset_Current_Dir", ex.Message);
            }
        }

        /// <summary>
        /// The UI culture name when it is one of the translated languages, else "en-US".
        /// </summary>
        public static string Get_System_Lang()
        {
            string lang_now = CultureInfo.CurrentUICulture.Name;
            if (lang_now != "zh-TW" && lang_now != "zh-CN" && lang_now != "ja-JP" && lang_now != "de-DE" && lang_now != "ko-KR" && lang_now != "fr-FR" && lang_now != "ru-RU" && lang_now != "es-ES")
            {
                lang_now = "en-US";
            }
            return lang_now;
        }

        /// <summary>
        /// Kills every other process named Process_Name; with Kill_Self the current process is
        /// killed last.
        /// </summary>
        public static void Kill_Process(string Process_Name, bool Kill_Self)
        {
            Process Self = Process.GetCurrentProcess();
            foreach (Process Each in Process.GetProcessesByName(Process_Name))
            {
                try
                {
                    if (Each.Id != Self.Id)
                    {
                        Each.Kill();
                    }
                }
                catch (Exception ex)
                {
                    Log_Fun.Save_to_Log("Kill_Process", ex.Message);
                }
            }
            if (Kill_Self)
            {
                Self.Kill();
            }
        }

        /// <summary>
        /// Deletes the "GCC" value under RunOnce in HKLM and HKCU (64-bit view).
        /// </summary>
        public static void Delete_Runonce()
        {
            foreach (RegistryHive Hive in new[] { RegistryHive.LocalMachine, RegistryHive.CurrentUser })
            {
                try
                {
                    using (RegistryKey mkey = RegistryKey.OpenBaseKey(Hive, RegistryView.Registry64))
                    using (RegistryKey mkey_2 = mkey.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\RunOnce", true))
                    {
                        if (mkey_2 != null)
                        {
                            mkey_2.DeleteValue("GCC", false);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Log_Fun.Save_to_Log("Delete_Runonce", ex.Message);
                }
            }
        }

        /// <summary>
        /// One "&lt;LIB&gt; Version: &lt;version&gt;" line per installed library, from the
        /// "&lt;LIB&gt; Version" values of HKLM\SOFTWARE\NORRANO\Control Center.
        /// </summary>
        public static List<string> Get_All_Lib_info()
        {
            List<string> Lib_info = new List<string>();
            try
            {
                using (RegistryKey mkey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
                using (RegistryKey mkey_2 = mkey.OpenSubKey("SOFTWARE\\NORRANO\\Control Center"))
                {
                    if (mkey_2 != null)
                    {
                        foreach (string Value_Name in mkey_2.GetValueNames())
                        {
                            if (Value_Name.EndsWith(" Version"))
                            {
                                Lib_info.Add(Value_Name + ": " + Convert.ToString(mkey_2.GetValue(Value_Name)));
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log_Fun.Save_to_Log("Get_All_Lib_info", ex.Message);
            }
            return Lib_info;
        }
    }
}
