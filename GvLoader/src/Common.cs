using System;

namespace GvLoader
{
    public static class Common
    {
        /// <summary>
        /// Cuts Count fixed slots of Item_Length characters from Buffer; each string ends at the
        /// first '\0' of its slot (or fills the slot when there is none).
        /// </summary>
        public static string[] getStrings(char[] Buffer, int Item_Length, int Count)
        {
            string[] Result = new string[Count];
            for (int i = 0; i < Count; i++)
            {
                string Item = new string(Buffer, i * Item_Length, Item_Length);
                int End = Item.IndexOf('\0');
                Result[i] = (End == -1) ? Item : Item.Substring(0, End);
            }
            return Result;
        }
    }
}
