namespace GCC_Main_COMM_Fun
{
    /// <summary>
    /// Button ids of the message dialogs. The values are the Uids the dialog buttons carry in XAML.
    /// </summary>
    public enum BTN_TYPE
    {
        Yes = 2,
        OK = 3,
        No = 4
    }
}
