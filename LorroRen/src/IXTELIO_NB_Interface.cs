/*
 * Two interfaces that each expose one WMI_Event of the same delegate type, through which an
 * implementer passes NB_WMI_Notify_Data to its subscribers.
 */
using System.Windows.Controls;


namespace LorroRen
{
    // callback delegat handler
    public delegate void IXTELIO_WMI_Method_delegate(NB_WMI_Method_Data data);
    public delegate void IXTELIO_WMI_Event_delegate(NB_WMI_Notify_Data data);   //WMI event delegat handler

    public interface IGBT_WMI_NB_Interface
    {
        event IXTELIO_WMI_Event_delegate WMI_Event;
    }

    public interface IGBT_WMI_NOTIFY_NB_Interface
    {
        event IXTELIO_WMI_Event_delegate WMI_Event;
    }
}
