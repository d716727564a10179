using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;


namespace LorroRen
{
    /// <summary>
    /// Device UI control component interface.
    /// </summary>
    public interface IXTELIO_UI_Control_Fun_Interface
    {
        UserControl UI_Control { get; set; }
        Device_Capability_Desp Eventargs { get; set; }        // control setering structure
        /// <summary>
        /// Receives the device list together with the delegate the control raises to report events
        /// back.
        /// </summary>
        bool Ini_User_Control(List<Device_Capability_Desp> mEventargs, IXTELIO_Capability_Event_delegate mUI_Event);
        void Sync_UI(object obUI);
    }

}
