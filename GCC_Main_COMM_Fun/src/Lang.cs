using System;
using System.Windows;

namespace GCC_Main_COMM_Fun
{
    /// <summary>
    /// Holds one culture's string dictionary, loaded from the Lang folder of the named assembly.
    /// A culture without a dictionary falls back to en-US.
    /// </summary>
    public class Lang
    {
        public ResourceDictionary Lang_Resource;

        /// <summary>
        /// Returns null when the key is missing, so callers can supply their own text.
        /// </summary>
        public string Get_Lang(string Key)
        {
            string Result = null;
            try
            {
                Result = Lang_Resource[Key] as string;
                // Dictionary text stores line breaks as literal backslash-r and backslash-n pairs,
                // and these become real control characters.
                if (Result != null)
                {
                    Result = Result.Replace("\\r", "\r").Replace("\\n", "\n");
                }
            }
            catch (Exception)
            {
            }
            return Result;
        }

        /// <summary>
        /// Loads /AP_Name;component/Lang/CurrentUICulture.xaml, or the en-US one when that fails.
        /// </summary>
        public void Set_Lang_File_Resource(string CurrentUICulture, string AP_Name)
        {
            try
            {
                Lang_Resource = Load_Dictionary(CurrentUICulture, AP_Name);
            }
            catch (Exception)
            {
                try
                {
                    Lang_Resource = Load_Dictionary("en-US", AP_Name);
                }
                catch (Exception XE)
                {
                    Log_Fun.Save_to_Log("Lang", XE.Message);
                }
            }
        }

        private ResourceDictionary Load_Dictionary(string Culture, string AP_Name)
        {
            ResourceDictionary Dictionary = new ResourceDictionary();
            Dictionary.Source = new Uri("pack://application:,,,/" + AP_Name + ";component/Lang/" + Culture + ".xaml", UriKind.Absolute);
            return Dictionary;
        }
    }
}
