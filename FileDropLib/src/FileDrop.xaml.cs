/*
 * Pairs this machine with one peer on the local network and exchanges texts and files with it.
 * Both sides broadcast pipe-separated UTF-16 commands over UDP and listen on the same port in a
 * background worker, whose handler runs each command on the UI thread to update the device list,
 * the pairing screens and the file list. Pairing succeeds when the six characters typed on one
 * side equal the code shown on the other, answered by VerifyResult. An upload is queued in Lfo,
 * then a thread logs on to the partner's FileDrop share and copies the file through file_bgw,
 * while FakeTimer on/off drives a simulated bar on the receiver and finally makes it move the file
 * into the chosen folder. The static fields self_filepath, self_filename and dName, together with
 * SelectedFile, carry the active copy from the queue thread to DoDownload and the worker.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.ComponentModel;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Principal;
using Microsoft.Win32;

using Forms = System.Windows.Forms;
using System.IO;
using System.Diagnostics;

namespace FileDropLib
{
    public partial class FileDrop : UserControl
    {
        #region class for output string and object variable

        //obj string
        private LinkObject SelectedTarget = null;
        /// <summary>
        /// The file being copied now; set by DownloadArray and read by the worker's progress,
        /// cancel and completion handlers and by CancelUpload.
        /// </summary>
        private FileObject SelectedFile = null;
        /// <summary>
        /// This machine's IPv4 address, set when the trigger is switched on; packets from it are
        /// ignored, and addressed commands are handled only when their third field equals it.
        /// </summary>
        private string ip = null;
        /// <summary>
        /// Becomes File_Owner of each local upload, while received rows carry the sender's machine
        /// name, so comparing File_Owner with this value tells sent rows from received ones.
        /// </summary>
        private string selfstring = null;
        /// <summary>
        /// The second line of the pairing prompt that cbox_Click builds; enterText below starts its
        /// first line.
        /// </summary>
        private string verifyText = null;
        private string enterText = null;
        /// <summary>
        /// Runs the endless receive loop so the UI thread is never blocked by ReceiveFrom.
        /// </summary>
        private BackgroundWorker ReceiveBgw;
        /// <summary>
        /// Assigned inside the using block of the receive loop, so CloseEvent can reach and close
        /// the listening socket from outside.
        /// </summary>
        private static Socket sock = null; //for listen port9527
        /// <summary>
        /// Source path of the active upload, handed from DownloadArray to file_bgw_DoWork and
        /// cleared when the worker completes.
        /// </summary>
        private static string self_filepath = null; //use for receive file
        private static string self_filename = null;
        /// <summary>
        /// Destination UNC file path built in DoDownload and opened by file_bgw_DoWork.
        /// </summary>
        private static string dName = null;
        /// <summary>
        /// One worker shared by all uploads; calling RunWorkerAsync while it is busy throws, which
        /// DoDownload turns into false.
        /// </summary>
        private static BackgroundWorker file_bgw;
        /// <summary>
        /// Highest percentage reported so far for the active copy, so the bar never moves
        /// backwards; reset to 0 once 100 is seen.
        /// </summary>
        private int ProgressValue = 0;
        /// <summary>
        /// Simulated receive percentage, shared by FakeDownloadArray and the FakeTimer off handler.
        /// </summary>
        private int f_percent = 0;

        //obj variable
        private ObservableCollection<LinkObject> linkgroup = new ObservableCollection<LinkObject>();
        /// <summary>
        /// Rows for both sent and received files, bound to SendView and told apart by File_Owner.
        /// </summary>
        private ObservableCollection<FileObject> filegroup = new ObservableCollection<FileObject>();
        /// <summary>
        /// Download folders offered in PathBox; index 0 is the default folder added in
        /// FunctionInitial.
        /// </summary>
        private ObservableCollection<SelectedPathObject> pathgroup = new ObservableCollection<SelectedPathObject>();

        /// <summary>
        /// opj.string default brush color
        /// </summary>
        public static SolidColorBrush ColorHex(int input)
        {
            //default color
            //1:Orange => ff6400
            //2:Black => 2e3034
            //3:Gray => 707070
            //0:Gray => adb5b8
            string hex = null;
            
            // Only inputs 0 to 3 map to a colour; any other value leaves hex null.
            if (input == 0)
            {
                hex = "#ADB5B8";
            }
            else if (input == 1)
            {
                hex = "#FF6400";
            }
            else if (input == 2)
            {
                hex = "#2E3034";
            }
            else if (input == 3)
            {
                hex = "#707070";
            }

            hex = hex.Replace("#", string.Empty);
            // Each pair of hex digits is one channel, e.g. "FF6400" gives r = 255, g = 100, b = 0.
            byte r = (byte)(Convert.ToUInt32(hex.Substring(0, 2), 16));
            byte g = (byte)(Convert.ToUInt32(hex.Substring(2, 2), 16));
            byte b = (byte)(Convert.ToUInt32(hex.Substring(4, 2), 16));

            // Alpha is fixed at 255, so every brush returned is opaque.
            return new SolidColorBrush(Color.FromArgb(255, r, g, b));
        }

        #endregion

        /// <summary>
        /// The order matters: InitializeComponent creates the named elements the next calls write
        /// to, and FunctionInitial binds the collections before NetInitial starts the listener
        /// whose handler changes them.
        /// </summary>
        public FileDrop()
        {
            InitializeComponent();
            LangUiDisplay();
            FunctionInitial();
            NetInitial();
        }
        
        /// <summary>
        /// Language decision
        /// </summary>
        private void LangUiDisplay()
        {
            // Clearing first means a repeated call does not stack a second set of dictionaries.
            this.Resources.MergedDictionaries.Clear();

            // Cultures outside the eight listed fall back to en-US, e.g. "en-GB" or "zh-HK" become
            // "en-US", so only nine culture names ever reach CommResource.
            string lang_now = System.Globalization.CultureInfo.CurrentUICulture.Name;
            //determine language from local os
            if (lang_now != "zh-TW" && lang_now != "zh-CN" && lang_now != "ja-JP" && lang_now != "de-DE" && lang_now != "ko-KR" && lang_now != "fr-FR" && lang_now != "ru-RU" && lang_now != "es-ES")
            {
                lang_now = "en-US";
            }

            // FindResource throws when a key is not found, so the dictionaries have to be merged
            // before the lookups below.
            CommResource(lang_now);

            // These three strings are kept in fields because they are used long after load:
            // selfstring in ownership checks, the other two when cbox_Click builds its prompt.
            selfstring = this.FindResource("strMe") as string; //please don't change this
            verifyText = this.FindResource("strVerify") as string;
            enterText = this.FindResource("strEnter") as string;

            codetext1.Text = this.FindResource("strVerifyCode") as string;
            textDownload.Text = this.FindResource("strDownloadTo") as string;
            textSend.Text = this.FindResource("strSend") as string;
            Uploadtxt.Text = this.FindResource("strUploadtxt") as string;
            btn_Upload0.Content = this.FindResource("strUpload") as string;
            btn_Upload1.Content = this.FindResource("strUpload") as string;
            selectalltext.Text = this.FindResource("strSelectAll") as string;
            header0.Header = this.FindResource("strHeader0") as string;
            header1.Header= this.FindResource("strHeader1") as string;
            header2.Header = this.FindResource("strHeader2") as string;
            header3.Header = this.FindResource("strHeader3") as string;
            btn_Upload1.Content = this.FindResource("strUpload") as string;
            btn_Open.Content = this.FindResource("strOpen") as string;
            btn_Refresh.Content = this.FindResource("strRefresh") as string;
            btn_Deleteall.Content = this.FindResource("strDeleteAll") as string;
            TxtParing.Text = this.FindResource("strPairing") as string;
        }
        private void CommResource(string lang)
        {
            // In MergedDictionaries a later dictionary wins for a duplicate key, so the
            // per-language style and string files come after the shared styles.
            foreach (string strName in new string[] {
                "/FileDropLib;component/Styles/UiStyle.xaml",
                "/GCC.CommonResources;component/Themes/Controls.SwitchToggleButton.xaml",
                "/GCC.CommonResources;component/Themes/Controls.Button.xaml",
                "/FileDropLib;component/Styles/UIStyle_" + lang + ".xaml",
                "/FileDropLib;component/Lang/" + lang + ".xaml" })
            {
                var rs = new ResourceDictionary();
                // Relative pack URIs of the form "/Assembly;component/path" load XAML resources
                // compiled into the named assembly.
                rs.Source = new Uri(strName, UriKind.Relative);
                this.Resources.MergedDictionaries.Add(rs);
            }
        }

        /// <summary>
        /// initial objects
        /// </summary>
        private void FunctionInitial()
        {   
            // The machine name shown here is also sent as the second field of every command, and
            // peers use it to find rows by name.
            OwnerName.Text = Environment.MachineName;
            PathBox.ItemsSource = pathgroup;
            // PathBox shows each SelectedPathObject through its SelectedPath property.
            PathBox.DisplayMemberPath = "SelectedPath";
            LinkView.ItemsSource = linkgroup;
            SendView.ItemsSource = filegroup;
            // The default download folder becomes index 0, the entry btn_Open falls back to when a
            // chosen folder is gone.
            pathgroup.Add(new SelectedPathObject(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile) + "\\Downloads")); //path to C:\Users\* as default, local test initialized here
            PathBox.SelectedIndex = 0;

            // The worker is wired once here; DoDownload only starts it.
            file_bgw = new BackgroundWorker() { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            file_bgw.ProgressChanged += new ProgressChangedEventHandler(file_bgw_ProgressChanged);
            file_bgw.DoWork += new DoWorkEventHandler(file_bgw_DoWork);
            file_bgw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(file_bgw_RunWorkerCompleted);
        }

        #region services

        //networks
        private int port = 9527;
        /// <summary>
        /// Starts signalled so the receive loop runs; fd_trigger_Click resets it to pause the loop
        /// after the packet in hand is handled and sets it to resume.
        /// </summary>
        private ManualResetEvent manualReset = new ManualResetEvent(true); //initial value: start, active thread
        private void NetInitial()
        {
            // The listener starts with the control, whatever the trigger state; packets are
            // dropped in the handler while fd_trigger is unchecked.
            ReceiveBgw = new BackgroundWorker() { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            ReceiveBgw.DoWork += new DoWorkEventHandler(ReceiveBgw_DoWork);
            ReceiveBgw.RunWorkerAsync();
        }

        private void ReceiveBgw_DoWork(object sender, DoWorkEventArgs e)
        {
            // The callback runs once per datagram and returns only after the UI-thread handler and
            // the pause check below have run.
            ReceiveBroadcastMessage((ep, data) =>
            {
                // Invoke blocks the receive thread until the handler returns, so commands are
                // handled one at a time in arrival order and may touch UI elements and the bound
                // collections.
                Dispatcher.Invoke(() =>
                {
                    if (fd_trigger.IsChecked == true)
                    {
                        // The endpoint string ends in ":port"; cutting at the last colon leaves
                        // the bare IPv4 address used for all comparisons.
                        string _ip = ep.ToString().Substring(0, ep.ToString().LastIndexOf(":"));
                        // Drops this machine's own broadcasts, which arrive here too, and any
                        // packet without a separator.
                        if (data != null && _ip != ip && data.Contains("|"))
                        {
                            // Fields as written by CommandGroup: 0 command, 1 sender's machine
                            // name, 2 target IP, 3 and 4 payload.
                            string[] Command = data.Split('|');
                            //commands of a pairing are taken from the partner only, the handshake from any host
                            bool fromPartner = SelectedTarget != null && SelectedTarget.ComputerIp == _ip;
                            // Add announces a host. Each new host is answered with this machine's
                            // own Add, and the duplicate check ends the exchange: A announces, B
                            // lists A and replies, A lists B and replies, and B, already listing
                            // A, does nothing more.
                            if (Command[0] == "Add")
                            {
                                if (_ip != ip && Command[1] != OwnerName.Text && linkgroup.Where(X => X.ComputerIp == _ip).FirstOrDefault() == null)
                                {
                                    CommandGroup(Command[0], "null", "null", "null");
                                    // A new row starts checked, which this control treats as not
                                    // selected, with the default icon and colour index 0.
                                    linkgroup.Add(new LinkObject(Command[1], _ip, true, 0));
                                }
                            }
                            else if (Command[0] == "Del")
                            {
                                // Del removes the sender's row; when it is the partner, the
                                // pairing ends and OnOffUiControl(false) also empties the file
                                // list.
                                LinkObject temp_link = linkgroup.Where(X => X.ComputerIp == _ip).FirstOrDefault();
                                if (temp_link != null)
                                {
                                    linkgroup.Remove(temp_link);
                                    if (temp_link == SelectedTarget)
                                    {
                                        SelectedTarget = null;
                                        OnOffUiControl(false);
                                    }
                                }
                            }
                            else if (Command[0] == "Verify")
                            {
                                // Only the host whose IP the code was sent to answers; the typed
                                // code in field 3 is compared, case-sensitively, with the code
                                // shown in codetext2.
                                if (Command[2] == ip)
                                {
                                    if (Command[3] == codetext2.Text)
                                    {
                                        CommandGroup("VerifyResult", _ip, "true", "null");
                                        // The partner row is found by machine name from field 1,
                                        // not by IP; the first match wins.
                                        foreach (LinkObject obj in linkgroup)
                                        {
                                            if (obj.ComputerName == Command[1])
                                            {
                                                SelectedTarget = obj;
                                                // IsChecked false with the clicked icon and colour
                                                // index 1 marks the paired row.
                                                obj.IsChecked = false;
                                                obj.Img = new BitmapImage(new Uri(@"Resources\Click\icon_Devices.png", UriKind.Relative));
                                                obj.Textcolor = ColorHex(1);
                                                btn_Refresh.Visibility = Visibility.Collapsed;
                                                break;
                                            }
                                        }

                                        UploadArea0.Visibility = Visibility.Visible;
                                        OnOffUiControl(true);
                                    }
                                    else
                                    {
                                        // A wrong code is answered with false so the typing side
                                        // returns to the device list.
                                        CommandGroup("VerifyResult", _ip, "false", "null");
                                    }
                                }
                            }
                            else if (Command[0] == "VerifyResult")
                            {
                                // VerifyResult reaches the side that typed the code; either way
                                // the six boxes are cleared and the device list comes back.
                                if (Command[2] == ip)
                                {
                                    ResetNumberText();
                                    SelectedGrid.Visibility = Visibility.Collapsed;
                                    CodeGrid.Visibility = Visibility.Collapsed;
                                    VerifyText.Visibility = Visibility.Collapsed;
                                    LinkView.Visibility = Visibility.Visible;

                                    // SelectedTarget was set by cbox_Click when the row was
                                    // picked; true marks it paired, false releases it through
                                    // SyncBackWithUI(0) so a new pick starts from the list.
                                    if (Command[3] == "true")
                                    {
                                        btn_Refresh.Visibility = Visibility.Collapsed;
                                        SyncBackWithUI(1);
                                        UploadArea0.Visibility = Visibility.Visible;
                                        OnOffUiControl(true);
                                    }
                                    else if (Command[3] == "false" && SelectedTarget != null)
                                    {
                                        btn_Refresh.Visibility = Visibility.Visible;
                                        SyncBackWithUI(0);
                                    }
                                }
                            }
                            else if (Command[0] == "BreakUp")
                            {
                                // BreakUp is honoured only from the current partner; every row
                                // with the sender's name is reset to unselected and the file
                                // controls are disabled.
                                if (Command[2] == ip && fromPartner)
                                {
                                    foreach (LinkObject obj in linkgroup)
                                    {
                                        if (obj.ComputerName == Command[1])
                                        {
                                            //set search value do not repeat
                                            SelectedTarget = null;

                                            //reset ui after break up
                                            obj.IsChecked = true;
                                            obj.Img = new BitmapImage(new Uri(@"Resources\Default\icon_Devices.png", UriKind.Relative));
                                            obj.Textcolor = ColorHex(0);
                                            btn_Refresh.Visibility = Visibility.Visible;
                                            OnOffUiControl(false);
                                        }
                                    }
                                }
                            }
                            else if (Command[0] == "SendText")
                            {
                                if (Command[2] == ip && fromPartner)
                                {
                                    // E.g. "SendText|PC|ip|a|b|null" splits into six parts;
                                    // joining 2 parts from index 3 gives "a|b" and drops the
                                    // trailing "null" field.
                                    ReceivedBox.Text = string.Join("|", Command, 3, Command.Length - 4); //the text may hold the separator
                                }
                            }
                            else if (Command[0] == "AddFile")
                            {
                                // IsPlainFileName rejects any name holding an invalid file-name
                                // character, which includes the directory separators, so field 3
                                // is one segment under Helper.path; field 4 is the size text.
                                if (Command[2] == ip && fromPartner && IsPlainFileName(Command[3]))
                                {
                                    UploadArea0.Visibility = Visibility.Collapsed;
                                    UploadArea1.Visibility = Visibility.Visible;

                                    // A row is added unless one with the same name and the same
                                    // owner is already listed; a same-named file from another
                                    // owner still gets its own row.
                                    if (filegroup.Count == 0)
                                    {
                                        filegroup.Add(new FileObject(false, Command[3], Path.Combine(Helper.path, Command[3]), Command[1], Command[4], false));
                                    }
                                    else
                                    {
                                        FileObject fo_check = filegroup.ToList().Find(f => f.File_Name == Command[3]);
                                        if (fo_check != null)
                                        {
                                            if (fo_check.File_Owner != Command[1])
                                            {
                                                filegroup.Add(new FileObject(false, Command[3], Path.Combine(Helper.path, Command[3]), Command[1], Command[4], false));
                                            }
                                        }
                                        else
                                        {
                                            filegroup.Add(new FileObject(false, Command[3], Path.Combine(Helper.path, Command[3]), Command[1], Command[4], false));
                                        }
                                    }
                                }
                            }
                            else if (Command[0] == "DelFile")
                            {
                                //command from file owner only
                                if (Command[2] == ip && fromPartner)
                                {
                                    // The break right after Remove is required: moving on in a
                                    // foreach over a changed ObservableCollection throws
                                    // InvalidOperationException.
                                    foreach (FileObject fo in filegroup)
                                    {
                                        if (fo.File_Name == Command[3])
                                        {
                                            // Only a partly received file is deleted from disk; a
                                            // row this side uploaded keeps its source file.
                                            if (fo.File_Owner != selfstring)
                                            {
                                                Helper.FileDelete(fo.File_Path);
                                            }
                                            // HalfCancel is the flag the polling queue threads and
                                            // the copy worker watch to stop.
                                            fo.HalfCancel = true;
                                            filegroup.Remove(fo);
                                            break;
                                        }
                                    }
                                }
                            }
                            else if (Command[0] == "RejectFile")
                            {
                                //reject file is command from file receiver only
                                if (Command[2] == ip && fromPartner)
                                {
                                    foreach (FileObject fo in filegroup)
                                    {
                                        // Only a row this side uploaded is dropped; if it is the
                                        // active copy, HalfCancel also makes file_bgw_DoWork stop
                                        // writing.
                                        if (fo.File_Name == Command[3] && fo.File_Owner == selfstring)
                                        {
                                            fo.HalfCancel = true;
                                            filegroup.Remove(fo);
                                            break;
                                        }
                                    }
                                }
                            }
                            else if (Command[0] == "FakeTimer")
                            {
                                // FakeTimer comes from the uploader; the row must match both the
                                // file name and the sender's name in File_Owner.
                                if (Command[2] == ip && fromPartner)
                                {
                                    //if the command goes from receiver
                                    foreach (FileObject obj in filegroup)
                                    {
                                        if (obj.File_Name == Command[3] && obj.File_Owner == Command[1])
                                        {
                                            //waiting for fakearray
                                            if (Command[4] == "on")
                                            {
                                                // "on" queues a simulated-progress thread for this
                                                // received row.
                                                WaitForFakeArray(obj);
                                            }
                                            //fakearray end
                                            else if (Command[4] == "off" && obj.File_Complete == false)
                                            {
                                                //download completed with path count
                                                f_percent = 100;

                                                // "off" means the copy into this machine's share
                                                // finished, so the file is moved to the selected
                                                // download folder and the row is completed, which
                                                // ends its simulated-progress thread.
                                                SelectedPathObject path = PathBox.SelectedValue as SelectedPathObject;
                                                Helper.FileMove(obj.File_Name, path.SelectedPath);

                                                //set completed settings
                                                obj.DValue = 100;
                                                obj.File_Complete = true;
                                                f_percent = 0;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                });

                // While the trigger is off the event is reset and the receive thread waits here;
                // later datagrams stay unread in the socket until it is switched on again.
                manualReset.WaitOne();
            }, port);
        }
        //networks end

        private void ReceiveBroadcastMessage(Action<EndPoint, string> receivedAction, int port)
        {
            // Unicode here is UTF-16, the encoding CommandGroup uses, so each character takes two
            // bytes.
            ReceiveBroadcastMessage((ep, data) =>
            {
                var text = Encoding.Unicode.GetString(data); //decode as Unicode
                receivedAction(ep, text);
            }, port);
        }

        /// <summary>
        /// Binds on every IPv4 interface at the given port. localEndPoint doubles as the ref
        /// argument of ReceiveFrom, which overwrites it with the sender's endpoint, so the callback
        /// gets the sender and not the local address.
        /// </summary>
        private void ReceiveBroadcastMessage(Action<EndPoint, byte[]> receivedAction, int port)
        {
            using (sock = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp))
            {
                EndPoint localEndPoint = new IPEndPoint(IPAddress.Any, port);
                sock.Bind(localEndPoint);
                while (true)
                {
                    // 1024 bytes hold at most 512 UTF-16 characters of one command.
                    var buf = new byte[1024];
                    var receivedLenght = sock.ReceiveFrom(buf, ref localEndPoint);
                    var data = new byte[receivedLenght];
                    // Only the received bytes are copied, so decoding never sees the unused tail
                    // of the buffer.
                    Array.Copy(buf, 0, data, 0, receivedLenght);
                    receivedAction(localEndPoint, data);
                    // Each datagram is followed by a half-second pause after its handler returns.
                    Thread.Sleep(500);
                    Forms.Application.DoEvents();
                }
            }
        }

        /// <summary>
        /// True for a single plain file name: not empty, not "." or "..", and without any character
        /// Windows forbids in file names.
        /// </summary>
        private static bool IsPlainFileName(string name)
        {
            return !string.IsNullOrEmpty(name)
                && name != "." && name != ".."
                && name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
        }

        /// <summary>
        /// Builds "cmd0|machine name|cmd2|cmd3|cmd4" and broadcasts it; e.g. ("Verify", target IP,
        /// "Ab3456", "null") becomes "Verify|name|target IP|Ab3456|null". Every host on the port
        /// receives it, and targeting depends only on receivers comparing field 2 with their own
        /// IP.
        /// </summary>
        private void CommandGroup(string cmd0, string cmd2, string cmd3, string cmd4)
        {
            // Unused fields carry the literal "null", so every packet has five fields.
            string temp_string = cmd0 + "|" + OwnerName.Text + "|" + cmd2 + "|" + cmd3 + "|" + cmd4;
            BroadcastMessage(Encoding.Unicode.GetBytes(temp_string), port); //change to Unicode
        }

        /// <summary>
        /// Sends one datagram to IPAddress.Broadcast on the port with a socket created and disposed
        /// per message.
        /// </summary>
        private static void BroadcastMessage(byte[] message, int port)
        {
            using (var client = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp))
            {
                // Sending to the broadcast address needs the broadcast option on the socket, or
                // SendTo fails.
                client.EnableBroadcast = true;
                client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, true);
                IPEndPoint remoteEP = new IPEndPoint(IPAddress.Broadcast, port);
                client.SendTo(message, remoteEP);
            }
        }
        #endregion

        #region get click object contorl

        /// <summary>
        /// Every button of the control is dispatched here by its Name; the button stays disabled
        /// while its case runs and is re-enabled at the end.
        /// </summary>
        private void BtnClick(object sender, RoutedEventArgs e)
        {
            Button button = (Button)sender;
            button.IsEnabled = false;
            //for ofd
            Forms.OpenFileDialog ofd;
            int i;

            switch (button.Name)
            {
                // action pathpicker
                case "btn_PathPicker":
                    // A chosen folder is appended to PathBox's list but not selected; the same
                    // folder may be added more than once.
                    Forms.FolderBrowserDialog fbd = new Forms.FolderBrowserDialog();
                    fbd.RootFolder = Environment.SpecialFolder.Desktop;
                    if (fbd.ShowDialog() == Forms.DialogResult.OK)
                    {
                        pathgroup.Add(new SelectedPathObject(fbd.SelectedPath));
                    }
                    break;
                
                // action sendtxt
                case "btn_SendText":
                    // Text is sent only while paired and when not empty; the box is cleared either
                    // way.
                    if ((SendBox.Text != null && SendBox.Text != "" && SelectedTarget != null))
                    {
                        CommandGroup("SendText", SelectedTarget.ComputerIp, SendBox.Text, "null"); 
                    }
                    SendBox.Text = "";
                    break;

                case "btn_CopyText":
                    if (ReceivedBox.Text != null && ReceivedBox.Text != "")
                    {
                        Clipboard.SetText(ReceivedBox.Text);
                    }
                    break;

                // action refresh
                case "btn_Refresh":
                    // Refresh broadcasts Del, empties the list, blocks the UI thread for 500 ms,
                    // then broadcasts Add so peers answer with their own Add and the list fills
                    // again.
                    ResetNumberText();
                    CommandGroup("Del", "null", "null", "null");
                    linkgroup.Clear();
                    // Refresh is hidden once pairing succeeds, so a target here is normally a pick
                    // still waiting for its code, which SyncBackWithUI(0) releases.
                    if (SelectedTarget != null)
                    {
                        SelectedGrid.Visibility = Visibility.Collapsed;
                        CodeGrid.Visibility = Visibility.Collapsed;
                        VerifyText.Visibility = Visibility.Collapsed;
                        LinkView.Visibility = Visibility.Visible;
                        SyncBackWithUI(0);
                    }
                    Thread.Sleep(500);
                    CommandGroup("Add", "null", "null", "null");
                    break;

                // action open folder
                case "btn_Open":
                    // No SelectedValuePath is set, so SelectedValue is the SelectedPathObject
                    // itself.
                    SelectedPathObject path_open = PathBox.SelectedValue as SelectedPathObject;
                    if (Directory.Exists(path_open.SelectedPath))
                    {
                        Process.Start(path_open.SelectedPath);
                    }
                    else
                    {
                        // A folder that no longer exists is removed from the list after the
                        // selection moves back to the default entry.
                        PathBox.SelectedIndex = 0;
                        pathgroup.Remove(path_open);
                    }
                    break;

                ///action upload
                //local variable
                case "btn_Upload0":
                case "btn_Upload1":
                    // SafeFileNames holds bare names and FileNames full paths in the same order,
                    // so index i pairs them.
                    ofd = new Forms.OpenFileDialog();
                    ofd.Multiselect = true;
                    ofd.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                    if (ofd.ShowDialog() == Forms.DialogResult.OK)
                    {
                        // A name already listed, from any owner, is skipped.
                        for (i = 0; i < ofd.SafeFileNames.Length; i++)
                        {
                            //skip exist file
                            if (filegroup.ToList().Find(f => f.File_Name == ofd.SafeFileNames[i]) == null)
                            {
                                // The size text is computed once here and sent to the receiver in
                                // the AddFile command.
                                FileInfo info = new FileInfo(ofd.FileNames[i]);
                                string size = Helper.FileSizeConvert(info.Length);

                                //because of senderside, true initialized for showing upload need other value false
                                FileObject fileobj = new FileObject(false, ofd.SafeFileNames[i], ofd.FileNames[i], selfstring, size, false);

                                // The row is listed before the receiver is told, and DownloadArray
                                // later finds it by name.
                                filegroup.Add(fileobj);
                                // Needs SelectedTarget; the upload buttons are made visible only
                                // in pairing paths.
                                CommandGroup("AddFile", SelectedTarget.ComputerIp, ofd.SafeFileNames[i], size);
                                //create thread for download
                                WaitForDownload(fileobj);
                            }
                        }
                        // The first upload switches from the empty upload area to the file list.
                        UploadArea0.Visibility = Visibility.Collapsed;
                        UploadArea1.Visibility = Visibility.Visible;
                    }
                    break;

                case "btn_Deleteall":
                    // Iterating a ToArray copy lets rows be removed from filegroup inside the
                    // loop.
                    if (filegroup.Count != 0)
                    {
                        foreach (FileObject fo in filegroup.ToArray())
                        {
                            // Only ticked rows are removed; a completed row just leaves the list
                            // and its file stays on disk.
                            if (fo.FileIsChecked == true)
                            {
                                // An unfinished upload tells the receiver to delete its partial
                                // file, while an unfinished receive deletes the partial file here
                                // and tells the sender to stop.
                                if (fo.File_Complete == false)
                                {
                                    if (fo.File_Owner == selfstring)
                                    {
                                        //command to deliver receiver to delete file
                                        CommandGroup("DelFile", SelectedTarget.ComputerIp, fo.File_Name, "null");
                                        // Makes this upload's queue thread and, if it is the
                                        // active copy, the worker stop.
                                        fo.HalfCancel = true;
                                    }
                                    else
                                    {
                                        //delete when not complete
                                        Helper.FileDelete(fo.File_Path);
                                        CommandGroup("RejectFile", SelectedTarget.ComputerIp, fo.File_Name, "null");
                                    }
                                }
                                filegroup.Remove(fo);
                            }
                        }
                        tb_SelectAll.IsChecked = false;
                        btn_Deleteall.Visibility = Visibility.Collapsed;
                    }
                    break;

                // action delete one
                case "btn_Delete":
                    // The row's FileObject is carried in the button's Tag, and it follows the same
                    // rules as the delete-all case.
                    FileObject check = button.Tag as FileObject;
                    if (check.File_Complete == false)
                    {
                        if (check.File_Owner == selfstring)
                        {
                            CommandGroup("DelFile", SelectedTarget.ComputerIp, check.File_Name, "null");
                            check.HalfCancel = true;
                        }
                        else
                        {
                            Helper.FileDelete(check.File_Path);
                            CommandGroup("RejectFile", SelectedTarget.ComputerIp, check.File_Name, "null");
                        }
                    }
                    filegroup.Remove(check);
                    break;    
            }

            button.IsEnabled = true;
        }

        // action verify dialog
        private void fd_trigger_Click(object sender, RoutedEventArgs e)
        {
            // The six code boxes are cleared on every switch, on or off.
            ResetNumberText();
            if (fd_trigger.IsChecked == true)
            {
                // Turning on resumes the receive loop, shows this machine's code, takes its IP and
                // announces it with Add.
                manualReset.Set(); //set to receive from other
                Helper.CreateAccount(); //create account to other computer
                Helper.FolderCheck(); //for account security
                // The code shown here is what incoming Verify commands are compared with.
                codetext2.Text = Helper.pw();
                ip = Helper.IP();

                // Without an IP the switch is turned back off and the on-steps undone; nothing is
                // broadcast.
                if (ip != null)
                {
                    CommandGroup("Add", "null", "null", "null");
                    UiShow();
                }
                else
                {
                    //IP error alert, triggeroff and reset
                    fd_trigger.IsChecked = false;
                    manualReset.Reset();
                    Helper.DeleteAccount();
                    linkgroup.Clear();
                }
            }
            else if (fd_trigger.IsChecked == false)
            {
                // Turning off pauses the receive loop, broadcasts Del so peers drop this machine,
                // and hides and disables everything.
                manualReset.Reset();
                Helper.DeleteAccount();
                linkgroup.Clear();
                CommandGroup("Del", "null", "null", "null");
                UiCollapsed();
                OnOffUiControl(false);
            }
        }

        //ui transformion method
        private void UiShow()
        {
            // The device list, the code display and the refresh button are shown while the trigger
            // is on; UiCollapsed hides them together with the pairing screens.
            LinkView.Visibility = Visibility.Visible;
            CodeDisplay.Visibility = Visibility.Visible;
            btn_Refresh.Visibility = Visibility.Visible;
        }

        private void UiCollapsed()
        {
            LinkView.Visibility = Visibility.Collapsed;
            CodeDisplay.Visibility = Visibility.Collapsed;
            btn_Refresh.Visibility = Visibility.Collapsed;
            SelectedGrid.Visibility = Visibility.Collapsed;
            VerifyText.Visibility = Visibility.Collapsed;
            CodeGrid.Visibility = Visibility.Collapsed;
        }

        //set target in linknameview
        private void cbox_Click(object sender, RoutedEventArgs e)
        {
            // Rows start checked, so unchecking means the user picked this row and checking again
            // means it is given up. Before either branch, the clicked row gets the default look.
            LinkObject last_target = (sender as CheckBox).Tag as LinkObject;
            if (last_target != null)
            {
                last_target.Img = new BitmapImage(new Uri(@"Resources\Default\icon_Devices.png", UriKind.Relative));
                last_target.Textcolor = ColorHex(0);
            }

            CheckBox checkBox = sender as CheckBox;
            if (checkBox.IsChecked == false)
            {
                //reset last select, change color
                if (SelectedTarget != null)
                {
                    // A previous partner gets BreakUp before the new pick replaces it.
                    CommandGroup("BreakUp", SelectedTarget.ComputerIp, "null", "null");
                    SelectedTarget.IsChecked = false;
                    SelectedTarget.Img = new BitmapImage(new Uri(@"Resources\Default\icon_Devices.png", UriKind.Relative));
                    SelectedTarget.Textcolor = ColorHex(0);
                    SelectedTarget = null;
                }

                //set new value
                SelectedTarget = (sender as CheckBox).Tag as LinkObject;
                TargetObject.Text = SelectedTarget.ComputerName;
                LinkView.Visibility = Visibility.Collapsed;
                SelectedGrid.Visibility = Visibility.Visible;
                // Setting Text replaces all inlines, then a line break and a run are appended,
                // giving two lines: the enter text with the host name, then the verify text.
                VerifyText.Text = enterText + " " + SelectedTarget.ComputerName;
                VerifyText.Inlines.Add(new LineBreak());
                Run rRun = new Run();
                rRun.Text = verifyText;
                VerifyText.Inlines.Add(rRun);
                VerifyText.Visibility = Visibility.Visible;
                CodeGrid.Visibility = Visibility.Visible;
            }
            else if (checkBox.IsChecked == true)
            {
                // Re-checking the row ends the pairing: the partner gets BreakUp, refresh returns
                // and the file controls are disabled and emptied.
                CommandGroup("BreakUp", SelectedTarget.ComputerIp, "null", "null");
                SelectedTarget = null;
                btn_Refresh.Visibility = Visibility.Visible;
                OnOffUiControl(false);
            }

        }

        //for exit app, reset network socket
        public void CloseEvent()
        {
            //exit app, socket receive close
            if (sock != null)
            {
                // Closing the static listening socket ends the blocking ReceiveFrom in the receive
                // loop.
                sock.Close();
            }
        }
        #endregion

        /// <summary>
        /// text_changed event detect number or text
        /// </summary>
        private void number_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The six code boxes share this handler.
            TextProc((TextBox)sender);
        }

        private void TextProc(TextBox input)
        {
            // The caret is put after the first character, so the invalid branch removes the
            // character at index 0; e.g. "$" becomes "", and that change raises the handler again
            // with empty text.
            input.SelectionStart = 1;

            //[0-9] [A-Z] [a-z], no code from sender control
            if (Regex.IsMatch(input.Text, "^[A-Za-z0-9]+$") == false && input.Text != "")
            {
                // Only ASCII letters and digits pass the regex, and empty text goes to the focus
                // logic.
                int i = input.SelectionStart - 1;
                input.Text = input.Text.Remove(i, 1);
                input.SelectionStart = i;
            }
            else
            {
                // Focus moves to the first empty box, in order from number1 to number6, unless it
                // is the box being edited.
                if (number1.Text == "")
                {
                    if (input.Name != "number1")
                    {
                        number1.Focus();
                    }
                }
                else if (number2.Text == "")
                {
                    if (input.Name != "number2")
                    {
                        number2.Focus();
                    }
                }
                else if (number3.Text == "")
                {
                    if (input.Name != "number3")
                    {
                        number3.Focus();
                    }
                }
                else if (number4.Text == "")
                {
                    if (input.Name != "number4")
                    {
                        number4.Focus();
                    }
                }
                else if (number5.Text == "")
                {
                    if (input.Name != "number5")
                    {
                        number5.Focus();
                    }
                }
                else if (number6.Text == "")
                {
                    if (input.Name != "number6")
                    {
                        number6.Focus();
                    }
                }
                else
                {
                    //if 6 numbers are filled, then send to check from receiver
                    string Result = number1.Text + number2.Text + number3.Text + number4.Text + number5.Text + number6.Text;
                    // All six boxes filled: their characters are joined in order, e.g.
                    // "A","b","3","4","5","6" gives "Ab3456", and sent as Verify to the picked
                    // host; each later change while all six are filled sends again.
                    CommandGroup("Verify", SelectedTarget.ComputerIp, Result, "null");
                }
            }
        }

        /// <summary>
        /// reset all number textbox to null
        /// </summary>
        private void ResetNumberText()
        {
            // Each assignment raises number_TextChanged, which only moves focus for empty text.
            number1.Text = "";
            number2.Text = "";
            number3.Text = "";
            number4.Text = "";
            number5.Text = "";
            number6.Text = "";
        }

        private void OnOffUiControl(bool trigger)
        {
            // true shows and enables the file and text controls with colour index 3; false hides
            // them with colour index 2, hides both upload areas and empties the file list,
            // in-progress rows included.
            if (trigger == true)
            {
                //linkview
                SendView.Visibility = Visibility.Visible;
                tb_SelectAll.Visibility = Visibility.Visible;
                selectalltext.Visibility = Visibility.Visible;
                btn_Open.Visibility = Visibility.Visible;
                btn_Upload1.Visibility = Visibility.Visible;
                textSend.Foreground = ColorHex(3);
                SendBox.Foreground = ColorHex(3);
                textDownload.Foreground = ColorHex(3);
                PathBox.Foreground = ColorHex(3);
                ReceivedBox.Foreground = ColorHex(3);
            }
            else if (trigger == false)
            {
                //linkview
                SendView.Visibility = Visibility.Collapsed;
                tb_SelectAll.Visibility = Visibility.Collapsed;
                btn_Deleteall.Visibility = Visibility.Collapsed;
                selectalltext.Visibility = Visibility.Collapsed;
                btn_Open.Visibility = Visibility.Collapsed;
                btn_Upload1.Visibility = Visibility.Collapsed;
                textSend.Foreground = ColorHex(2);
                SendBox.Foreground = ColorHex(2);
                textDownload.Foreground = ColorHex(2);
                PathBox.Foreground = ColorHex(2);
                ReceivedBox.Foreground = ColorHex(2);
                UploadArea0.Visibility = Visibility.Collapsed;
                UploadArea1.Visibility = Visibility.Collapsed;
                filegroup.Clear();
            }

            // The whole content panel is enabled or disabled with the pairing state.
            OnOffContent.IsEnabled = trigger;

        }

        private void SyncBackWithUI(int result)
        {
            // 0 puts SelectedTarget back to the unselected look and clears it; 1 gives it the
            // paired look. SelectedTarget must be set before either call.
            if (result == 0)
            {
                SelectedTarget.IsChecked = true;
                SelectedTarget.Img = new BitmapImage(new Uri(@"Resources\Default\icon_Devices.png", UriKind.Relative));
                SelectedTarget.Textcolor = ColorHex(0);
                SelectedTarget = null;
            }
            else if (result == 1)
            {
                SelectedTarget.IsChecked = false;
                SelectedTarget.Img = new BitmapImage(new Uri(@"Resources\Click\icon_Devices.png", UriKind.Relative));
                SelectedTarget.Textcolor = ColorHex(1);
            }
        }

        private void tb_SelectAll_Click(object sender, RoutedEventArgs e)
        {
            // Every row's tick follows the select-all toggle, and delete-all is shown only while
            // that toggle is on.
            if (filegroup.Count != 0)
            {
                foreach (FileObject fileobj in filegroup)
                {
                    if (tb_SelectAll.IsChecked == true)
                    {
                        fileobj.FileIsChecked = true;
                    }
                    else
                    {
                        fileobj.FileIsChecked = false;
                    }
                }

                if (tb_SelectAll.IsChecked == true)
                {
                    btn_Deleteall.Visibility = Visibility.Visible;
                }
                else
                {
                    btn_Deleteall.Visibility = Visibility.Collapsed;
                }
            }
        }

        private void TB2_Click(object sender, RoutedEventArgs e)
        {
            // Delete-all appears once at least two rows are ticked; e.g. three rows with two
            // ticked show it, one ticked hides it. With one row or none nothing changes here.
            if (filegroup.Count > 1)
            {
                int i = 0;
                foreach (FileObject fileobj in filegroup)
                {
                    if (fileobj.FileIsChecked == true)
                    {
                        i++;
                    }
                    if (i >= 2)
                    {
                        btn_Deleteall.Visibility = Visibility.Visible;
                        break;
                    }
                }

                if (i < 2)
                {
                    btn_Deleteall.Visibility = Visibility.Collapsed;
                }

            }
        }

        #region check for download progress

        /// <summary>
        /// check if there is a download progress running in the programme
        /// </summary>
        private List<Thread> Lfo = new List<Thread>();
        /// <summary>
        /// One thread per upload joins the Lfo queue; DownloadArray keeps scanning the list until
        /// it finds itself at the front.
        /// </summary>
        private void WaitForDownload(FileObject fo_download)
        {

            Thread startWorker = new Thread(DownloadArray);

            //start receive progress array
            startWorker.Start(fo_download);
            //wait for input multiple object
            Lfo.Add(startWorker);
        }

        /// <summary>
        /// check download progress thread wait turn
        /// </summary>
        private void DownloadArray(object obj)
        {
            // Only the thread at index 0 goes past this loop. Threads further back sleep 300 ms
            // per scan, and each finished thread removes index 0; e.g. with uploads A, B and C
            // queued, B starts when A removes itself.
            bool breakarray = false;
            
            while (breakarray == false)
            {
                for(int i = 0; i < Lfo.Count; i++)
                {
                    if (Thread.CurrentThread == Lfo[i])
                    {
                        if (i == 0)
                        {
                            breakarray = true;
                            break;
                        }
                        else
                        {
                            Thread.Sleep(300);
                        }
                    }
                }
            }

            //get the procedure from group
            FileObject fo_input = obj as FileObject;
            // The row is looked up again by name; if it was deleted while queued, the thread just
            // leaves the queue.
            FileObject fo_reflist = filegroup.ToList().Find(f => f.File_Name == fo_input.File_Name);

            if (fo_reflist != null)
            {
                // From here the worker handlers, CancelUpload and the FakeTimer messages all act
                // on this row.
                SelectedFile = fo_reflist;

                Dispatcher.Invoke(() =>
                {
                    // Tells the receiver to start its simulated progress for this file.
                    CommandGroup("FakeTimer", SelectedTarget.ComputerIp, SelectedFile.File_Name, "on");
                });

                //wait for receive from host

                self_filepath = SelectedFile.File_Path;
                self_filename = SelectedFile.File_Name;
                // The partner's machine name becomes the UNC host; false means the copy never
                // started, and CancelUpload sets HalfCancel so the wait below ends at once.
                if (DoDownload(SelectedTarget.ComputerName) == false)
                {
                    //no copy started
                    CancelUpload();
                }

                // Polls every 300 ms until the worker completes the row or the upload is
                // cancelled.
                while (fo_input.File_Complete == false)
                {
                    //when host receive complete
                    if (fo_input.File_Complete == true)
                    {
                        Dispatcher.Invoke(() =>
                        {
                            CommandGroup("FakeTimer", SelectedTarget.ComputerIp, SelectedFile.File_Name, "off");
                        });

                        //remove array object for index 0
                        Lfo.RemoveAt(0);
                        break;
                    }
                    else if (fo_input.HalfCancel == true)
                    {
                        //command from host cancel it
                        Lfo.RemoveAt(0);
                        // File_Complete ends the loop, while HalfCancel stays true so the test
                        // after the loop does not leave the queue a second time.
                        fo_input.File_Complete = true;
                        break;
                    }
                    else
                    {
                        Thread.Sleep(300);
                    }
                }
                //host 2/5 cancel the download, 5/5 complete download
                if (fo_input.File_Complete == true && fo_input.HalfCancel == false)
                {
                    // A finished copy sends FakeTimer off so the receiver moves the file, then the
                    // thread leaves the queue; the partner may have gone in the meantime.
                    Dispatcher.Invoke(() =>
                    {
                        if (SelectedTarget != null)
                        {
                            CommandGroup("FakeTimer", SelectedTarget.ComputerIp, SelectedFile.File_Name, "off");
                        }
                    });

                    //remove array object for index 0
                    Lfo.RemoveAt(0);
                }

            }
            else
            {
                // The row was deleted before its turn, so the thread only leaves the queue.
                Lfo.RemoveAt(0);
            }
        }

        //API of windows
        [DllImport("advapi32.dll", SetLastError = true)]
        static extern bool LogonUser(string lpszUsername, string lpszDomain, string lpszPassword, int dwLogonType, int dwLogonProvider, out SafeTokenHandle phToken);

        /// <summary>
        /// do file copy alternative, false when the copy could not be started
        /// </summary>
        private static bool DoDownload(string object_name)
        {
            // Logs on with logon type 9 and provider 3, the values of
            // LOGON32_LOGON_NEW_CREDENTIALS and LOGON32_PROVIDER_WINNT50, whose token uses the
            // given credentials for outbound network access, then builds the destination path and
            // starts the copy worker.
            try
            {
                SafeTokenHandle safeTokenHandle;
                // E.g. partner "PC1" gives "\\PC1\FileDrop", and dName later becomes
                // "\\PC1\FileDrop\report.txt".
                string unc_path = @"\\" + object_name + @"\FileDrop";

                const int LOGON32_LOGON_NEW_CREDENTIALS = 9;
                const int LOGON32_PROVIDER_WINNT50 = 3;

                bool result = LogonUser(Helper._user, unc_path, Helper._password, LOGON32_LOGON_NEW_CREDENTIALS, LOGON32_PROVIDER_WINNT50, out safeTokenHandle);

                if (result == false)
                {
                    // The failure code travels in a Win32Exception, which the catch below turns
                    // into false.
                    throw new Win32Exception(Marshal.GetLastWin32Error());
                }

                using (safeTokenHandle)
                {
                    using (WindowsIdentity newId = new WindowsIdentity(safeTokenHandle.DangerousGetHandle()))
                    {
                        using (WindowsImpersonationContext impersonatedUser = newId.Impersonate())
                        {
                            dName = unc_path + @"\" + self_filename;

                            // RunWorkerAsync returns at once, so true means the copy started, not
                            // that it finished.
                            file_bgw.RunWorkerAsync();
                        }

                    }
                }
                return true;
            }
            catch
            {
                //error: logon failed or the copy worker is still busy
                return false;
            }
        }

        /// <summary>
        /// Raised on the UI thread, where file_bgw was created. Only rising values reach the row;
        /// e.g. reports 30, 30, 65, 100 set DValue to 30, 65 and 100, and the counter then goes
        /// back to 0 for the next file.
        /// </summary>
        private void file_bgw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if(ProgressValue < e.ProgressPercentage)
            {
                ProgressValue = e.ProgressPercentage;
                SelectedFile.DValue = ProgressValue;
                
                if(e.ProgressPercentage == 100)
                {
                    ProgressValue = 0;
                }
            }
        }

        private void file_bgw_DoWork(object sender, DoWorkEventArgs e)
        {
            // CreateNew throws when the destination already exists; the error reaches
            // RunWorkerCompleted, which cancels the upload.
            using (FileStream fs = new FileStream(dName, FileMode.CreateNew))
            using (FileStream fd = new FileStream(self_filepath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                byte[] bytes = new byte[1048756];
                int read;

                // Reading stops when Read returns 0; a zero-length source reports no progress and
                // leaves an empty destination.
                while ((read = fd.Read(bytes, 0, bytes.Length)) > 0)
                {
                    // Cancellation is checked after each chunk is read; breaking leaves a partial
                    // destination file behind.
                    if(SelectedFile.HalfCancel == true)
                    {
                        break;
                    }
                    fs.Write(bytes, 0, read);
                    // Percentage of the source read so far; e.g. a file exactly twice the buffer
                    // size reports 50, then 100.
                    file_bgw.ReportProgress((int)(fd.Position * 100 / fd.Length));
                }
            }
        }

        /// <summary>
        /// The static path fields are cleared for the next upload. A failed copy is cancelled, and
        /// a copy not cancelled is marked complete, which the polling DownloadArray thread picks
        /// up.
        /// </summary>
        private void file_bgw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            self_filename = null;
            self_filepath = null;
            dName = null;
            
            if (e.Error != null)
            {
                //copy failed
                CancelUpload();
            }
            else if(SelectedFile.HalfCancel == false)
            {
                SelectedFile.File_Complete = true;
            }
        }

        /// <summary>
        /// the receiver drops its row and partial file, the queue goes on
        /// </summary>
        private void CancelUpload()
        {
            // Invoke lets this run both from the queue thread and from the worker's completion
            // handler. DelFile makes the receiver drop its row and partial file, and HalfCancel
            // ends the polling loop in DownloadArray.
            Dispatcher.Invoke(() =>
            {
                if (SelectedTarget != null)
                {
                    CommandGroup("DelFile", SelectedTarget.ComputerIp, SelectedFile.File_Name, "null");
                }
            });
            SelectedFile.HalfCancel = true;
        }
        #endregion

        #region fake download progress

        /// <summary>
        /// fake download progress  because of receiver no path know
        /// </summary>
        private List<Thread> f_Lfo = new List<Thread>();
        /// <summary>
        /// Each FakeTimer on queues one thread in f_Lfo, the receiver-side counterpart of Lfo.
        /// </summary>
        private void WaitForFakeArray(FileObject f_obj)
        {

            Thread startWorker = new Thread(FakeDownloadArray);

            //start receive progress array
            startWorker.Start(f_obj);
            //wait for input multiple object
            f_Lfo.Add(startWorker);
        }

        /// <summary>
        /// check download progress thread wait turn
        /// </summary>
        private void FakeDownloadArray(object obj)
        {
            // Only the thread at index 0 of f_Lfo goes past this loop, the same scheme as
            // DownloadArray.
            bool breakarray = false;

            while (breakarray == false)
            {
                for (int i = 0; i < f_Lfo.Count; i++)
                {
                    if (Thread.CurrentThread == f_Lfo[i])
                    {
                        if (i == 0)
                        {
                            breakarray = true;
                            break;
                        }
                        else
                        {
                            Thread.Sleep(300);
                        }
                    }
                }
            }

            //get the procedure from group
            FileObject fo_input = obj as FileObject;
            // A row deleted while queued makes the thread reset the shared percentage and leave
            // the queue.
            FileObject fo_reflist = filegroup.ToList().Find(f => f.File_Name == fo_input.File_Name);

            if (fo_reflist != null)
            {
                //count to 80%, if receive validate from sender, then count to 100%(if 100%, then change to complete status); else if 5/5 cancel receiving, break.
                //SelectedFile belongs to the own upload's copy worker, so it is not set here

                while(fo_input.DValue < 101)
                {
                    // One pass per second: a cancelled row leaves the queue, a completed row is
                    // set to 100 and leaves, otherwise the percentage climbs by one while it is 80
                    // or less, so the bar rises to 81 after about 81 seconds and holds there.
                    if (fo_input.HalfCancel == true)
                    {
                        f_Lfo.RemoveAt(0);
                        break;
                    }
                    else if (fo_input.File_Complete == true)
                    {
                        //use foreground to change object value, the file was moved when FakeTimer off came
                        f_percent = 100;

                        // The queue change runs on the UI thread together with the final value.
                        Dispatcher.Invoke(() =>
                        {
                            fo_input.DValue = 100;
                            f_Lfo.RemoveAt(0);
                        });
                        f_percent = 0;
                        break;
                    }
                    else if (fo_input.File_Complete == false && f_percent <= 80)
                    {
                        f_percent++;

                        Dispatcher.Invoke(() =>
                        {
                            // f_percent is shared by all rows, but only the thread at the front of
                            // the queue increments it.
                            fo_input.DValue = f_percent;
                        });
                    }

                    Thread.Sleep(1000);
                }
            }
            else
            {
                f_percent = 0;
                f_Lfo.RemoveAt(0);
            }

        }

        #endregion

        #region class for inotify object

        /// <summary>
        /// One host row in the device list; the setters of IsChecked, Img and Textcolor raise
        /// PropertyChanged so the bound checkbox, icon and text colour update.
        /// </summary>
        public class LinkObject : INotifyPropertyChanged
        {
            public event PropertyChangedEventHandler PropertyChanged;
            public string ComputerName { get; set; }
            public string ComputerIp { get; set; }

            private bool isChecked { get; set; }
            public bool IsChecked
            {
                get
                {
                    return isChecked;
                }
                set
                {
                    isChecked = value;
                    OnPropertyChanged("IsChecked");
                }
            }

            private ImageSource img { get; set; }
            public ImageSource Img
            {
                get { return img; }
                set
                {
                    img = value;
                    OnPropertyChanged("Img");
                }
            }

            private SolidColorBrush textcolor { get; set; }
            public SolidColorBrush Textcolor
            {
                get { return textcolor; }
                set
                {
                    textcolor = value;
                    OnPropertyChanged("Textcolor");
                }
            }

            /// <summary>
            /// The constructor writes the backing members directly, so no change events fire while
            /// the row is built; source 0 or 1 picks the icon, and ColorHex(source) picks the text
            /// colour.
            /// </summary>
            public LinkObject(string name, string ip, bool ischecked, int source)
            {
                ComputerName = name;
                ComputerIp = ip;
                IsChecked = ischecked;
                if (source == 0)
                {
                    img = new BitmapImage(new Uri(@"Resources\Default\icon_Devices.png", UriKind.Relative));
                }
                else if (source == 1)
                {
                    img = new BitmapImage(new Uri(@"Resources\Click\icon_Devices.png", UriKind.Relative));
                }
                
                textcolor = ColorHex(source);
            }

            /// <summary>
            /// The setters pass their property names explicitly, so CallerMemberName only matters
            /// for calls without an argument.
            /// </summary>
            public void OnPropertyChanged([CallerMemberName] string propertyName = null)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// One file row, sent or received. DValue drives the bound progress bar from 0 to 100,
        /// while File_Complete and HalfCancel are plain flags, without change events, that the
        /// queue threads and the copy worker poll.
        /// </summary>
        public class FileObject : INotifyPropertyChanged
        {
            public event PropertyChangedEventHandler PropertyChanged;
            private bool File_IsChecked { get; set; }
            public string File_Name { get; set; }
            public string File_Path { get; set; }
            public string File_Owner { get; set; }
            public string File_Size { get; set; }
            private double D_Value { get; set; }
            /// <summary>
            /// Set by the worker's completion, the FakeTimer off handler or the cancel paths in the
            /// queue threads.
            /// </summary>
            public bool File_Complete { get; set; } //!=finalvalue
            public bool HalfCancel { get; set; }//if != completevalue, to cancel it

            public bool FileIsChecked
            {
                get
                {
                    return File_IsChecked;
                }
                set
                {
                    File_IsChecked = value;
                    OnPropertyChanged("FileIsChecked");
                }
            }
            public double DValue
            {
                get
                {
                    return D_Value;
                }
                set
                {
                    D_Value = value;
                    OnPropertyChanged("DValue");
                }
            }

            /// <summary>
            /// Fields are written directly, so a new row starts with DValue 0 and HalfCancel false
            /// and raises no events.
            /// </summary>
            public FileObject(bool ischecked, string name, string path, string owner, string size, bool complete)
            {
                File_IsChecked = ischecked;
                File_Name = name;
                File_Path = path;
                File_Owner = owner;
                File_Size = size;
                File_Complete = complete;
            }

            public void OnPropertyChanged([CallerMemberName] string propertyName = null)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }

        }

        /// <summary>
        /// A download folder entry; SelectedPath is a plain property, so it is meant to be set once
        /// at construction.
        /// </summary>
        public class SelectedPathObject : INotifyPropertyChanged
        {
            public event PropertyChangedEventHandler PropertyChanged;
            public string SelectedPath { get; set; }

            public SelectedPathObject(string _path)
            {
                SelectedPath = _path;
            }

            public void OnPropertyChanged([CallerMemberName] string propertyName = null)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion 
    }

}
