using System.Windows.Controls;

// sub component could define capability ui
namespace LorroRen
{
    public interface IGBT_UWP_Capability_interface
    {
        // event callback
        event IXTELIO_Capability_Event_delegate Capability_Event;
        // Support Capabilty flag
        int Support_Flag { get; }
        // select support device
        bool IsSupport();
        /// <summary>act Universal Windows Platform Set/Get API</summary>
        /// <param name="Command"> Set/Get API coomand string</param>
        /// <param name="retDesc"> return Device_Capability_Desp object class</param>
        /// <returns>if success execute command API return true, or return false</returns>
        bool Get_SetCapability(string Command, out Device_Capability_Desp retDesc);
    }
}
