/*
 * Numbers the four strip selections from 1, so the default value 0 matches no named member.
 */
namespace RGBFI
{
    public enum StripLight
    {
        LED_C1 = 1,
        LED_C2 = 2,
        D_LED1 = 3, 
        D_LED2 = 4,
    }

}
