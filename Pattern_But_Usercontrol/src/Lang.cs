/*
 * Loads one culture's XAML string dictionary from this assembly's Lang folder through a pack URI,
 * and looks up text in it. Set_Lang_File_Resource builds the URI from the culture name and falls
 * back to en-US when that load fails. Get_Lang loads en-US if no dictionary is set yet, gives back
 * the key itself when no string is found, and swallows every exception.
 */
using System;
using System.Windows;

namespace Pattern_But_Usercontrol
{
    /// <summary>
    /// Holds one culture's string dictionary, loaded from the Lang folder of this assembly. The
    /// constructor loads en-US and swallows any failure.
    /// </summary>
    public class Lang
    {
        public ResourceDictionary Lang_Resource;
        string Lang_File_Name = "en-US";
        public Lang()
        {
            try
            {
                Set_Lang_File_Resource("en-US");
            }
            catch (Exception )
            {
            }
        }
        public  string Get_Lang(string Key)
        {
            string Result = Key;
            try
            {
                if (Lang_Resource == null)
                {
                    Set_Lang_File_Resource("en-US");
                }
                // The indexer returns null for a missing key, so the key itself is shown: with no
                // "Ok" entry, Get_Lang("Ok") returns "Ok".
                Result = (Lang_Resource[Key] as string) ?? Key;
                // Dictionary text stores line breaks as literal backslash-r and backslash-n pairs,
                // and these become real control characters.
                Result = Result.Replace("\\r", "\r");
                Result = Result.Replace("\\n", "\n");
            }
            catch (Exception )
            {
            }
            return Result;
        }

        public  void Set_Lang_File_Resource (string CurrentUICulture)
        {
            string Uri_string = "Lang/";
            Lang_File_Name = CurrentUICulture;
            try
            {
                Uri_string = Uri_string + Lang_File_Name + ".xaml";
                Uri MyResourceDictionaryUri = new Uri("pack://application:,,,/Pattern_But_Usercontrol;component/" + Uri_string, UriKind.RelativeOrAbsolute);

                Lang_Resource = new ResourceDictionary();
                Lang_Resource.Source = MyResourceDictionaryUri;
            }
            catch (Exception )
            {
                Uri_string = "Lang/";
                Lang_File_Name = "en-US";
                Uri_string = Uri_string + Lang_File_Name + ".xaml";
                Uri MyResourceDictionaryUri = new Uri("pack://application:,,,/Pattern_But_Usercontrol;component/" + Uri_string, UriKind.RelativeOrAbsolute);

                // The dictionary is assigned before its Source, so if en-US also fails, the
                // exception leaves this method and Lang_Resource stays an empty dictionary.
                Lang_Resource = new ResourceDictionary();
                Lang_Resource.Source = MyResourceDictionaryUri;
            }
         
        }
    }
}
