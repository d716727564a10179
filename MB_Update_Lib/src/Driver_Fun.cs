/*
 * Reads a text file line by line and splits each line on every comma, with no quote handling,
 * giving one string array per line; an empty line becomes one empty field.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace MB_Update_Lib
{
    public class Driver_Fun
    {
        public static List<string[]> Get_Driver_info(string File_Path)
        {
            List<string[]> Driver_Info = new List<string[]>();
            string Line = "";
            using (StreamReader sr = new StreamReader(File_Path))
            {
                while ((Line = sr.ReadLine()) != null)
                {
                    string[] RAW = Line.Split(',');
                    Driver_Info.Add(RAW);
                }
            }

            return Driver_Info;
        }
    }
}
