using System;
using System.Diagnostics;

namespace GCC_Main_COMM_Fun
{
    /// <summary>
    /// Creates and removes Windows scheduled tasks through schtasks.exe.
    /// </summary>
    public static class TaskScheduler_Fun
    {
        /// <summary>
        /// Creates, or replaces, a task that runs the program with its arguments at every logon,
        /// with the highest privileges.
        /// </summary>
        public static void Set_To_Task(Task_Args_Class Task_Args)
        {
            string Command = Task_Args.Program_Path;
            if (!string.IsNullOrEmpty(Task_Args.Args))
            {
                Command += " " + Task_Args.Args;
            }
            // Quotes inside the /TR value are escaped with a backslash.
            Run_Schtasks("/Create /F /SC ONLOGON /RL HIGHEST /TN \"" + Task_Args.Task_Description + "\" /TR \"" + Command.Replace("\"", "\\\"") + "\"");
        }

        public static void Remove_Task(string Task_Description)
        {
            Run_Schtasks("/Delete /F /TN \"" + Task_Description + "\"");
        }

        private static void Run_Schtasks(string Arguments)
        {
            try
            {
                ProcessStartInfo Start_Info = new ProcessStartInfo("schtasks.exe", Arguments);
                Start_Info.UseShellExecute = false;
                Start_Info.CreateNoWindow = true;
                using (Process Schtasks = Process.Start(Start_Info))
                {
                    Schtasks.WaitForExit();
                    if (Schtasks.ExitCode != 0)
                    {
                        Log_Fun.Save_to_Log("TaskScheduler_Fun", "schtasks " + Arguments + " exit " + Schtasks.ExitCode);
                    }
                }
            }
            catch (Exception XE)
            {
                Log_Fun.Save_to_Log("TaskScheduler_Fun", XE.Message);
            }
        }
    }
}
