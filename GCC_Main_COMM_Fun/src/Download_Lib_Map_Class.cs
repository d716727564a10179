namespace GCC_Main_COMM_Fun
{
    /// <summary>
    /// One JSON line of the server's GCC/ver2.ini: the plug-in class and its server folder.
    /// </summary>
    public class Download_Lib_Map_Class
    {
        public string Class_name { get; set; }
        public string LIB { get; set; }
    }
}
