using System;
using LorroRen;

namespace GCC_Main_COMM_Fun
{
    public class Delegate_Fun_Class
    {
        public delegate void Card_Page_Event_delegate(Capability_Keys Query_Cap, Device_Capability_Desp Device_Cap);
        public delegate void Message_handler_delegate(int message, IntPtr wParam, IntPtr lParam);
        public delegate void Post_to_UI_delegate(object Args);
        public delegate void Setting_Page_Event_delegate();
    }
}
