/*
 * Plain holder of four public strings with no behavior.
 */
namespace MB_Update_Lib
{
    public class MB_BDR_Info_Class
    {
        public string BiosPartNumber;
        public string BiosVersion;
        public string ProjectID;
        public string ModelName;
    }
}
