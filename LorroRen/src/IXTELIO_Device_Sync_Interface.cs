namespace LorroRen
{
    /// <summary>
    /// Receives a colour packed into one uint.
    /// </summary>
    public delegate void SyncRGB(uint uiColor);

    public interface IGBT_Device_Sync_Interface
    {
        SyncRGB syncRGB { get; set; }
        /// <summary>
        /// May hold several Capability_Keys bits OR-ed together.
        /// </summary>
        Capability_Keys Support_Flag { get; set; }      //for capibility bit flag
        int Device_ID { get; set; } // if any , ex: lightlist.json
        Category_ID_Enum Device_Category_ID { get; set; } // if any , ex: lightlist.json
    }
}
