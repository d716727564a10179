/*
 * Holds a set of settings as properties, each with a default, and raises PropertyChanged with the
 * property's name on every set, so bound views can refresh. The event fires on each assignment
 * even when the new value equals the old one. Because nothing is checked on set, out-of-range
 * numbers and a null path are all stored and reported as given.
 */
using System.ComponentModel;

namespace WELMELIO
{
    public class Setup_info_Class : INotifyPropertyChanged
    {
        /// <summary>
        /// Starts at 2, and any int is accepted on set.
        /// </summary>
        private int mScale_Flag = 2;
        public int Scale_Flag
        {
            get
            {
                return this.mScale_Flag;
            }
            set
            {
                this.mScale_Flag = value;
                this.OnPropertyChanged("Scale_Flag");
            }
        }

        private bool mCloud_Check = false;
        public bool Cloud_Check
        {
            get
            {
                return this.mCloud_Check;
            }
            set
            {
                this.mCloud_Check = value;
                this.OnPropertyChanged("Cloud_Check");
            }
        }

        /// <summary>
        /// Reboot_Flag, Startup_Flag and RGB_Sync_Flag all default to true, and Cloud_Check
        /// defaults to false.
        /// </summary>
        private bool mReboot_Flag = true;
        public bool Reboot_Flag
        {
            get {
                return this.mReboot_Flag;
            }
            set
            {
                this.mReboot_Flag = value;
                this.OnPropertyChanged("Reboot_Flag");
            }
        }

        private bool mStartup_Flag = true;
        public bool Startup_Flag
        {
            get
            {
                return this.mStartup_Flag;
            }
            set
            {
                this.mStartup_Flag = value;
                this.OnPropertyChanged("Startup_Flag");
            }

        }

        private bool mRGB_Sync_Flag = true;
        public bool RGB_Sync_Flag
        {
            get
            {
                return this.mRGB_Sync_Flag;
            }
            set
            {
                this.mRGB_Sync_Flag = value;
                this.OnPropertyChanged("RGB_Sync_Flag");
            }
        }

        /// <summary>
        /// Starts empty, not null, so readers get a string until something else is assigned.
        /// </summary>
        private string mProfile_Path = "";
        public string Profile_Path
        {
            get
            {
                return this.mProfile_Path;
            }
            set
            {
                this.mProfile_Path = value;
                this.OnPropertyChanged("Profile_Path");
            }
        }

        private int mNo_Update_Flag = 0;
        public int No_Update_Flag
        {
            get
            {
                return this.mNo_Update_Flag;
            }
            set
            {
                this.mNo_Update_Flag = value;
                this.OnPropertyChanged("No_Update_Flag");
            }
        }

        /// <summary>
        /// Raised from whatever thread runs the setter; handlers run on that same thread.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string info)
        {
            // Copied to a local so that a listener unsubscribing between the null check and the
            // call cannot leave a null delegate to invoke.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                // The name string must match the property's name exactly, or bindings listening
                // for that property will not update.
                handler(this, new PropertyChangedEventArgs(info));
            }
        }
    }
}
