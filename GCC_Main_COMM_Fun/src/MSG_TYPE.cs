namespace GCC_Main_COMM_Fun
{
    /// <summary>
    /// Panel of a message dialog: EXIT shows the text with a single OK button, YES_NO asks a
    /// question with Yes and No.
    /// </summary>
    public enum MSG_TYPE
    {
        EXIT = 0,
        YES_NO = 1
    }
}
