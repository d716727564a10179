using System.Threading;
using System.Windows.Threading;

namespace GCC_Main_COMM_Fun
{
    /// <summary>
    /// Runs work on the UI thread. Initialize must be called once on that thread.
    /// </summary>
    public static class Adapter
    {
        private static Dispatcher UI_Dispatcher;

        public static void Initialize()
        {
            UI_Dispatcher = Dispatcher.CurrentDispatcher;
        }

        /// <summary>
        /// Runs the callback on the UI thread and returns when it has finished. On the UI thread
        /// itself the callback runs directly.
        /// </summary>
        public static void Invoke(SendOrPostCallback Callback, object State)
        {
            if (UI_Dispatcher.CheckAccess())
            {
                Callback(State);
            }
            else
            {
                UI_Dispatcher.Invoke(Callback, State);
            }
        }
    }
}
