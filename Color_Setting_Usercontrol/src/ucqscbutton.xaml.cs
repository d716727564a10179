/*
 * A clickable colour swatch: an ellipse shows the stored ARGB colour, and a background image
 * switches between normal, hover and click pictures by mouse state. A left press and release on an
 * unselected swatch shows the click image, raises NotifySelectedEvent with the swatch index and
 * marks it selected. Once selected, mouse input leaves it alone until outside code sets bSelected
 * to false, which restores the normal image. When the fixed-colour flag is set, both SetFg methods
 * return without touching the ellipse.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Imaging;
using System;
using System.Drawing;

namespace Color_Setting_Usercontrol
{
    /// <summary>
    /// Carries the index of the swatch that was clicked.
    /// </summary>
    public class QscBtnSelectedEventArgs : EventArgs
    {
        public int BtnIdx { get; }
        public QscBtnSelectedEventArgs(int btnIdx)
        {
            BtnIdx = btnIdx;
        }
    }

    /// <summary>
    /// ucQscButton.xaml 的互動邏輯
    /// </summary>
    public partial class ucQSCButton : UserControl
    {
        private uint uFg;
        private bool bFixedColor;
        private int iBtnIdx;
        private bool _selected;
        /// <summary>
        /// Set by a left press on an unselected swatch and cleared on release or when the mouse
        /// leaves; a click needs it set.
        /// </summary>
        private bool bBtnDwn;

        public event EventHandler<QscBtnSelectedEventArgs> NotifySelectedEvent;

        public ucQSCButton()
        {
            InitializeComponent();
            this.bSelected = false;
        }

        public string Fg
        {
            get
            {
                // Uppercase hex with no prefix or leading zeros, e.g. "FF112233".
                return string.Format("{0:X}", uFg);
            }
            set
            {
                // Alpha is forced on, so "112233" stores 0xFF112233; text that is not hex makes
                // Parse throw. uFg changes even when the colour is fixed, though SetFg then leaves
                // the ellipse as it was.
                uFg = UInt32.Parse(value, System.Globalization.NumberStyles.HexNumber) | 0xFF000000;
                this.SetFg();
            }
        }

        /// <summary>
        /// Only the exact text "True" sets the flag; any other text, including "true", clears it.
        /// </summary>
        public string FixedColor
        {
            get
            {
                return FixedColor_get_value();
            }
            set
            {
                FixedColor_set_value(value);
            }
        }

        public string BtnIdx
        {
            get
            {
                return this.iBtnIdx.ToString();
            }
            set
            {
                // Parses decimal text; text that is not a number makes Parse throw.
                iBtnIdx = Int32.Parse(value);
            }
        }
        public bool bSelected
        {
            get
            {
                return _selected;
            }
            set
            {
                // Only a change to false swaps the image back to normal; a change to true sets no
                // image, since the click handler has already shown the click picture.
                if(_selected != value)
                {
                    _selected = value;
                    if(_selected == false)
                    {
                        ClearSelectedState();
                    }
                }
            }
        }

        public void SetFg()
        {
            if(bFixedColor == true)
            {
                return;
            }
            System.Windows.Media.Color _color = Color_Fun.Int_To_Color(uFg);
            ell_Fg.Fill = new SolidColorBrush(_color);
            // Hides the ellipse only when uFg is exactly zero; a value set through Fg has alpha
            // forced on and is always shown.
            if (uFg > 0)
            {
                if (ell_Fg.Visibility == Visibility.Hidden)
                {
                    ell_Fg.Visibility = Visibility.Visible;
                }
            }
            else
            {
                ell_Fg.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Unlike SetFg(), this tests only the RGB bits, so 0xFF000000 hides the ellipse instead of
        /// showing black. The fixed check comes before the store, so a fixed swatch keeps its old
        /// uFg.
        /// </summary>
        public void SetFg(uint _color)
        {
            if (bFixedColor == true)
            {
                return;
            }
            uFg = _color;
            if ((_color & 0x00FFFFFF) > 0)
            {
                System.Windows.Media.Color _pcolor = Color_Fun.Int_To_Color(_color);
                ell_Fg.Fill = new SolidColorBrush(_pcolor);
                if (ell_Fg.Visibility == Visibility.Hidden)
                {
                    ell_Fg.Visibility = Visibility.Visible;
                }
            }
            else
            {
                ell_Fg.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Uses the stored uFg made opaque, so it works even when the ellipse is fixed or hidden.
        /// </summary>
        public System.Windows.Media.SolidColorBrush GetColorBrush()
        {
            return new SolidColorBrush(Color_Fun.Int_To_Color(uFg));
        }

        public int GetBtnIndex()
        {
            return iBtnIdx;
        }

        private void ClearSelectedState()
        {
            img_Bg.Source = new BitmapImage( new System.Uri("pack://application:,,,/Color_Setting_Usercontrol;component/Images/normal/color_sel.png"));
        }

        private string FixedColor_get_value()
        {
            if(bFixedColor == false)
            {
                return "False";
            }
            else
            {
                return "True";
            }
        }

        private void FixedColor_set_value(string _val)
        {
            if (_val == "True")
            {
                bFixedColor = true;
            }
            else
            {
                bFixedColor = false;
            }
        }
        private void UserControl_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // A selected swatch keeps its click image while hovered.
            if (_selected == false) 
            {
                img_Bg.Source = new BitmapImage(new Uri("pack://application:,,,/Color_Setting_Usercontrol;component/Images/hover/color_sel.png"));
            }
            this.Cursor = System.Windows.Input.Cursors.Hand;
            e.Handled = true;
        }

        private void UserControl_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (_selected == false)
            {
                img_Bg.Source = new BitmapImage(new Uri("pack://application:,,,/Color_Setting_Usercontrol;component/Images/normal/color_sel.png"));
            }
            // A press that leaves the swatch is dropped, so a later release here is no click.
            bBtnDwn = false;
            this.Cursor = System.Windows.Input.Cursors.Arrow;
            e.Handled = true;
        }

        private void UserControl_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // A press on a selected swatch is not recorded, so releasing it raises nothing.
            if (_selected == false)
            {
                bBtnDwn = true;
            }
            e.Handled = true;
        }

        private void UserControl_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Handlers run before bSelected becomes true, so during the event this swatch still
            // reads as unselected.
            if((_selected == false)&&(bBtnDwn == true))
            {
                img_Bg.Source = new BitmapImage(new Uri("pack://application:,,,/Color_Setting_Usercontrol;component/Images/click/color_sel.png"));
                QscBtnSelectedEventArgs qscBtnEvent = new QscBtnSelectedEventArgs(iBtnIdx);
                OnQscBtnSelectedNotify(qscBtnEvent);
                bBtnDwn = false;
                this.bSelected = true;
            }
            e.Handled = true;
        }

        protected virtual void OnQscBtnSelectedNotify(QscBtnSelectedEventArgs e)
        {
            // Copying the delegate first means a handler removed after the null check cannot make
            // the call fail.
            var handler = NotifySelectedEvent;
            if(handler != null)
            {
                handler(this, e);
            }
        }
    }
}
