/*
 * Runs file and process operations through the ZendaRen.Broker.exe process next to this assembly.
 * Each public method builds a pipe-separated "verb|arg|arg" string and hands it to SendCommand,
 * which encrypts it, passes it as one quoted argument, waits for the broker to exit and collects
 * its standard output into a static buffer for the log. A non-zero exit code becomes a
 * BrokerException.
 */
using System;
using System.IO;
using System.Reflection;
using ZendaRen.DataModel;
using System.Web.Script.Serialization;
using System.ComponentModel;
using System.Diagnostics;
using System.Text;

namespace ZendaRen.DataAccess
{
    public class BrokerException : Exception
    {
        public BrokerException()
        { }

        public BrokerException(string message)
            : base(message)
        { }
    }

    /// <summary>
    /// Sends file and process commands to ZendaRen.Broker.exe as one encrypted "verb|arg|arg"
    /// string, then waits for the broker to exit.
    /// </summary>
    public class BrokerAccess
    {
        private static StringBuilder netOutput;


        public static void MoveFiles(string sourceFolder, string destinationFolder, bool async)
        {
            // For example, moving C:\a to C:\b sends "movedirectory|C:\a|C:\b".
            string command = "movedirectory|" + sourceFolder + "|" + destinationFolder;
            SendCommand(command);
        }

        public static void MoveFile(string source, string destination)
        {
            string command = "movefile|" + source + "|" + destination;
            SendCommand(command);
        }

        public static void OpenFile(string fileName)
        {
            string command = "openfile|" + fileName;
            SendCommand(command);
        }

        public static void StartProcess(string process)
        {
            // Sends the same openfile verb as OpenFile.
            string command = "openfile|" + process;
            SendCommand(command);
        }

        private static void SendCommand(string command)
        {
            int exitCode = 0;

            try
            {
                // The machine name is passed to Crypto.EncryptStringAES as its key argument.
                command = Crypto.EncryptStringAES(command, Environment.MachineName);

                // CodeBase is a file URI; LocalPath converts it to a file path, so the broker is
                // looked up in this assembly's folder.
                Uri uri = new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase);
                string currentDirectory = Path.GetDirectoryName(uri.LocalPath);

                string brokerPath = Path.Combine(currentDirectory, "ZendaRen.Broker.exe");

                Process process = new Process();

                // Redirecting standard output requires UseShellExecute to be false.
                process.StartInfo.UseShellExecute = false;
                process.StartInfo.RedirectStandardOutput = true;
                process.OutputDataReceived += new DataReceivedEventHandler(NetOutputDataHandler);

                // The buffer is static and reset here, so calls running at the same time would
                // share and clear it.
                netOutput = new StringBuilder();

                process.StartInfo.FileName = brokerPath;
                // The quotes make the encrypted command reach the broker as a single argument.
                process.StartInfo.Arguments = Quote(command);
                process.StartInfo.CreateNoWindow = true;

                process.EnableRaisingEvents = true;

                process.Start();

                // Asynchronous reading must start after Start. The parameterless WaitForExit also
                // waits for redirected output events, so netOutput is complete when it is logged.
                process.BeginOutputReadLine();
                process.WaitForExit();
                exitCode = process.ExitCode;

                Log.WriteLine("Broker exit code " + exitCode.ToString() + " Message:" + netOutput.ToString());

                process.Close();

            }
            catch (Win32Exception w32x)
            {
                Log.WriteLine(w32x.Message + " Errorcode: " + w32x.NativeErrorCode.ToString());
                // Failures are logged and rethrown, so the exit-code check below runs only after a
                // normal exit.
                throw;
            }
            catch (Exception x)
            {
                Log.WriteLine(x.Message);
                throw;
            }


            // The broker's output appears only in the log, not in the exception.
            if (exitCode != 0)
                throw new BrokerException("Access denied or input/output error.");

        }

        private static void NetOutputDataHandler(Object sendingProcess, DataReceivedEventArgs outLine)
        {
            // Data is null when the output stream ends; empty lines are skipped too.
            if (!String.IsNullOrEmpty(outLine.Data))
            {
                // Each line goes on its own indented line, e.g. "Broker exit code 1 Message:\r\n
                // text".
                netOutput.Append(Environment.NewLine + "  " + outLine.Data);
            }
        }

        private static string Quote(string val)
        {
            return "\"" + val + "\"";
        }
    }
}
