/*
 * Two callback contracts: one receives a string, and one updates brightness and light-type UI by
 * index.
 */
namespace LannoRen.Global
{
    public interface LannoRen_Interface
    {
        void doAction(string myData);
    }

    public interface BrightnessLightType_Interface
    {
        void SynchBrightnessUi(int myIndex,int myVaule);
        void SynchLightTypeUi(int myIndex);
    }
}
