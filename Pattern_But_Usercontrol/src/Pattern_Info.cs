/*
 * Backs one effect button: PatternType selects which PNG the three image properties load, each
 * from its own Default, Click or Hover folder, and PatternName translates a resource key through
 * Lang_Resource into display text. Nothing is cached, so every read of an image property builds a
 * new brush and every read of PatternName repeats the dictionary lookup. Each setter raises
 * PropertyChanged with its own property name only, so a change of PatternType announces
 * PatternType and not the image properties that depend on it.
 */
namespace Pattern_But_Usercontrol {
    using System;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    /// <summary>
    /// View model for one effect button. _Type starts at 23, the SELTEVIA image case, and _Name
    /// holds a resource key, not display text.
    /// </summary>
    public class Pattern_Info : INotifyPropertyChanged {
        private int _Type = 23;
        private string _Name = "SELTEVIA";
        private bool _IsSelected;
        /// <summary>
        /// A plain public field, so assigning a dictionary raises no notification; PatternName
        /// reads it on each get and shows the untranslated key while it is null.
        /// </summary>
        public ResourceDictionary Lang_Resource;
        // SELTEVIA,STATIC,PULSE,FLASH,DuoFlash,CYCLE,BREATHING,WAVE,OFF,INTELLIGENT

        public ImageBrush Default_Image {
            // Rebuilt on every read from the Default folder for the current _Type; the empty
            // setter accepts and discards any value written through a binding.
            get {
                return Get_Image_From_Resource("Default", _Type);
            }

            set { }
        }
        public ImageBrush Click_Image {
            get {
                // Same per-read lookup as Default_Image, from the Click folder.
                return Get_Image_From_Resource("Click", _Type);
            }

            set { }
        }
        public ImageBrush Hover_Image {
            get {
                return Get_Image_From_Resource("Hover", _Type);
            }

            set { }
        }
        /// <summary>
        /// Maps an effect code to a file name inside Image\&lt;Image_Folder&gt;\. Several codes
        /// share one file: 33, 43 and 60 all give button_WAVE.png. Any code not listed, including
        /// negative ones, falls back to button_STATIC.png. Example: ("Click", 44) yields
        /// Image\Click\button_CYCLE.png.
        /// </summary>
        private ImageBrush Get_Image_From_Resource(string Image_Folder, int Pattern_Type) {
            string img_path = "";
            // Created before the try so that a failed load still returns a brush, just with no
            // ImageSource set.
            ImageBrush img = new ImageBrush();
            try {
                
                switch(Pattern_Type) {
                    case 23:
                        img_path = @"Image\" + Image_Folder + @"\button_aoruslight.png";
                        break;
                    case 0: //STATIC
                        img_path = @"Image\" + Image_Folder + @"\button_STATIC.png";
                        break;
                    case 1: //PULSE
                        img_path = @"Image\" + Image_Folder + @"\button_PULSE.png";
                        break;
                    case 4: //FLASH
                        img_path = @"Image\" + Image_Folder + @"\button_FLASH.png";
                        break;
                    case 11: //DuoFlash
                        img_path = @"Image\" + Image_Folder + @"\button_DuoFlash.png";
                        break;
                    case 9: //CYCLE
                    case 44:
                    case 59:
                        img_path = @"Image\" + Image_Folder + @"\button_CYCLE.png";
                        break;
                    case 32: //GAME
                        img_path = @"Image\" + Image_Folder + @"\button_GAME.png";
                        break;
                    case 2: //MUSIC
                        img_path = @"Image\" + Image_Folder + @"\button_MUSIC.png";
                        break;
                    case 6: //WAVE
                    case 33:
                    case 34:
                    case 36:
                    case 37:
                    case 43:
                    case 53:
                    case 54:
                    case 60:
                        img_path = @"Image\" + Image_Folder + @"\button_WAVE.png";
                        break;
                    case 8: //OFF
                        img_path = @"Image\" + Image_Folder + @"\button_OFF.png";
                        break;
                    case 10: //INTELLIGENT
                    case 63:
                    case 64:
                        img_path = @"Image\" + Image_Folder + @"\button_INTELLIGENT.png";
                        break;
                    case 39: //COLORSHIFT
                    case 52:
                        img_path = @"Image\" + Image_Folder + @"\button_COLORSHIFT.png";
                        break;
                    case 58: //DAZZLING
                        img_path = @"Image\" + Image_Folder + @"\button_DAZZLING.png";
                        break;
                    case 38: //GRADIENT
                    case 51:
                        img_path = @"Image\" + Image_Folder + @"\button_GRADIENT.png";
                        break;
                    case 5: //RANDOM
                    case 35:
                        img_path = @"Image\" + Image_Folder + @"\button_RANDOM.png";
                        break;
                    case 42:
                    case 50:
                    case 66:
                        img_path = @"Image\" + Image_Folder + @"\button_Tricolor.png";
                        break;
                    case 40:
                        img_path = @"Image\" + Image_Folder + @"\button_Claws.png";
                        break;
                    case 41: //RAINBOW
                        img_path = @"Image\" + Image_Folder + @"\button_RAINBOW.png";
                        break;
                    case 30: //RIPPLE
                        img_path = @"Image\" + Image_Folder + @"\button_RIPPLE.png";
                        break;
                    case 31: //REACTIVE
                        img_path = @"Image\" + Image_Folder + @"\button_Reactive.png";
                        break;
                    case 55: //TRACE
                        img_path = @"Image\" + Image_Folder + @"\button_TRACE.png";
                        break;

                    // From code 24 on, the file names drop the button_ prefix and end in _BN.png
                    // instead.
                    case 24: //COLOR_STROBE
                        img_path = @"Image\" + Image_Folder + @"\COLOR_STROBE_BN.png";
                        break;
                    case 25: //DROPLET
                        img_path = @"Image\" + Image_Folder + @"\DROPLET_BN.png";
                        break;
                    case 26: //COLOR_DROPLET
                        img_path = @"Image\" + Image_Folder + @"\COLOR_DROPLET_BN.png";
                        break;
                    case 27: //CASCADE
                        img_path = @"Image\" + Image_Folder + @"\CASCADE_BN.png";
                        break;
                    case 28: //COLOR_CASCADE
                        img_path = @"Image\" + Image_Folder + @"\COLOR_CASCADE_BN.png";
                        break;
                    case 56: //SPIN
                        img_path = @"Image\" + Image_Folder + @"\SPIN_BN.png";
                        break;
                    case 57: //SWITCH
                        img_path = @"Image\" + Image_Folder + @"\SWITCH_BN.png";
                        break;
                    case 61: //LEGO
                        img_path = @"Image\" + Image_Folder + @"\LEGO_BN.png";
                        break;
                    case 62: //AORURA
                        img_path = @"Image\" + Image_Folder + @"\AORURA_BN.png";
                        break;
                    default:
                        img_path = @"Image\" + Image_Folder + @"\button_STATIC.png";
                        break;
                }
                // The path is resolved against the Pattern_But_Usercontrol assembly by Comm_Fun;
                // any exception raised there is swallowed by the empty catch below.
                img.ImageSource = Comm_Fun.doGetImageSourceFromResource("Pattern_But_Usercontrol", img_path);
            } catch(Exception) {
                
            }
            return img;
        }
        public bool IsSelected {
            get {
                if(_IsSelected) {
                    return true;
                }
                return false;
            }

            set {
                // Unlike the image properties, this value is stored; the setter notifies on every
                // assignment, even when the value is unchanged.
                _IsSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }
        public string PatternName {
            get {
                // Starts from the key so that the key itself is shown when there is no dictionary.
                string retstring = _Name;

                try {
                    if(Lang_Resource != null) {
                        // The as cast turns a non-string entry into null, which the else branch
                        // below handles by falling back to the key.
                        retstring = Lang_Resource[_Name] as string;
                        if(retstring != null) {
                            // Resource text may hold the two-character sequences backslash-r and
                            // backslash-n; these become a real carriage return and line feed, so
                            // an entry written as STATIC\nMODE renders on two lines.
                            retstring = retstring.Replace("\\r", "\r");
                            retstring = retstring.Replace("\\n", "\n");
                        } else {
                            retstring = _Name;
                        }
                    }
                } catch(Exception) {
                    // Any failure during the lookup shows the key instead of throwing into the
                    // binding.
                    retstring = _Name;
                }


                return retstring;
            }

            set {
                // Stores the key, not display text; translation happens on each read.
                _Name = value;
                OnPropertyChanged("PatternName");
            }
        }
        public int PatternType {
            get {
                return _Type;
            }

            set {
                // Only PatternType is announced; the image getters read _Type afresh, so they show
                // the new image once the view rereads them.
                _Type = value;
                OnPropertyChanged("PatternType");
            }
        }
        // 實現介面成員
        protected virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null) {
            // Every setter passes its own name explicitly; when nothing has subscribed, the
            // null-conditional skips the call.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
