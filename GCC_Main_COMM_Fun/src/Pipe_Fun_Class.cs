using System.IO.Pipes;

namespace GCC_Main_COMM_Fun
{
    public class Pipe_Fun_Class
    {
        /// <summary>
        /// Opens a named pipe server and returns once a client has connected to it.
        /// </summary>
        public void Create_PipeServer(string Pipe_Name)
        {
            using (NamedPipeServerStream Pipe_Server = new NamedPipeServerStream(Pipe_Name, PipeDirection.InOut))
            {
                Pipe_Server.WaitForConnection();
            }
        }
    }
}
