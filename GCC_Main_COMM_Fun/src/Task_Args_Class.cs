namespace GCC_Main_COMM_Fun
{
    /// <summary>
    /// One scheduled task: its name, the program (quoted when the path may hold spaces) and the
    /// program's arguments.
    /// </summary>
    public class Task_Args_Class
    {
        public string Task_Description = "";
        public string Program_Path = "";
        public string Args = "";
    }
}
