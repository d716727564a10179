/*
 * Shows a loading window with a message in one of two layouts and closes it once a pipe server
 * call on a worker thread returns or throws. Window_Loaded starts that thread. Close_Wait_Window
 * runs on it and hands each close to the UI thread through the dispatcher, because window members
 * may only be touched there. The public members let outside code set the text, pick the layout, or
 * close the window at once.
 */
using GCC_Main_COMM_Fun;
using System;
using System.Windows;
using System.Windows.Input;
using System.Threading;


namespace WELMELIO
{
    /// <summary>
    /// LoadWindow.xaml 的互動邏輯
    /// </summary>
    public partial class LoadWindow : Window
    {
        /// <summary>
        /// Assigned in Window_Loaded before Start, so it is set by the time the queued close action
        /// reads it.
        /// </summary>
        private Thread Wait_Thread;
        private Pipe_Fun_Class Pipe_Server = new Pipe_Fun_Class();

        public LoadWindow()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Fun_Sel is not read, so any value closes the window.
        /// </summary>
        public void LoadWindows_Message(int Fun_Sel)
        {
            this.Close();
        }

        public void Set_Mesage(string Message_str)
        {
            // Both text elements get the same string, so whichever grid Set_Style shows carries
            // the message.
            Wait_Text.Text = Message_str;
            Start_text.Text = Message_str;
        }

        public void Set_Style(bool IS_Start)
        {
            this.Visibility = Visibility.Visible;
            if (IS_Start)
            {
                Wait_Grid.Visibility = Visibility.Hidden;
                Start_Grid.Visibility = Visibility.Visible;
            }
            else
            {
                Wait_Grid.Visibility = Visibility.Visible;
                Start_Grid.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Runs on the worker thread; the close is queued after Create_PipeServer("Load_server")
        /// returns, or when it fails.
        /// </summary>
        private void Close_Wait_Window()
        {
            try
            {
                Pipe_Server.Create_PipeServer("Load_server");
                Dispatcher.BeginInvoke(new Action(() =>
                {
                    this.Close();
                    Wait_Thread.Abort();
                }));
            }
            catch (Exception ex)
            {
                Log_Fun.Save_to_Log("Close_Wait_Window", ex.Message);
                // Without the pipe nothing can signal the end, so the window is closed here.
                Dispatcher.BeginInvoke(new Action(() => this.Close()));
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Wait_Thread = new Thread(new ThreadStart(Close_Wait_Window));
            // A background thread does not keep the process alive once the foreground threads end.
            Wait_Thread.IsBackground = true;
            Wait_Thread.Start();
        }

        private void TitleBar_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }
    }
}
