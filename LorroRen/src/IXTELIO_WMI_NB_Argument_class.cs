/*
 * WMI payload interfaces: a notification carries a type name and an unsigned value, a method call
 * a number, a signed value, a string and a dictionary.
 */
using System.Collections.Generic;


namespace LorroRen
{
    public interface IGBT_NB_WMI_Notify_Data_Interface
    {
        string WMI_Type_Name { get; set; }
        uint WMI_Data { get; set; }
    }

    public interface IGBT_NB_WMI_Method_Data_Interface
    {
        int WMI_Number { get; set; }
        int WMI_Data { get; set; }
        string WMI_String { get; set; }
        Dictionary<string, int> WMI_Dictionary { get; set; }
    }
}
