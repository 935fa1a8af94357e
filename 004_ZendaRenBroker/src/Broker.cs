/*
 * Runs one file command given as the first command-line argument: the text is decrypted, split on
 * '|' and sent to a directory move, a single-file move or a file launch. ExecuteCommand turns each
 * outcome into the exit code: 0 for success, 1 for an unknown command or wrong argument count, 2
 * for other exceptions and 4 for an IOException. Main returns 3 when there is no argument.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using ZendaRen.DataAccess;

namespace ZendaRen.Broker
{
    class Broker
    {

        /// <summary>
        /// Only args[0] is read, and any further arguments are ignored.
        /// </summary>
        private static int Main(string[] args)
        {
            int ExitCode = 0;

            if (args.Length > 0)
                ExitCode = ExecuteCommand(args[0]);
            else
            {
                ExitCode = 3;
                Console.WriteLine("Broker Error: Empty Command");
            }

            return ExitCode;
        }       

        private static int ExecuteCommand(string command)
        {

            // The machine name is the second argument, so the value used for decrypting differs
            // from one computer to another.
            command = Crypto.DecryptStringAES(command, Environment.MachineName);

            string[] commandArguments;


            Log.WriteLine("Broker command: " + command);


            // For example, "movefile|C:\a.txt|D:\b.txt" splits into three parts, and ToLower lets
            // "MoveFile" match as well.
            if ((commandArguments = command.Split('|')).Length > 0)
                try
                {
                    switch (commandArguments[0].ToLower())
                    {
                        case "movedirectory":
                            if (commandArguments.Length == 3)
                            {
                                MoveFiles(commandArguments[1], commandArguments[2]);
                                return 0;
                            }
                            // A known name with the wrong part count breaks out here and ends at
                            // exit 1.
                            break;
                        case "movefile":
                            if (commandArguments.Length == 3)
                            {
                                MoveFile(commandArguments[1], commandArguments[2]);
                                return 0;
                            }
                            break;
                        case "openfile":
                            if (commandArguments.Length == 2)
                            {
                                OpenFile(commandArguments[1]);
                                return 0;
                            }
                            break;
                    }
                }
                catch (System.IO.IOException)
                {
                    return 4;
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                    Log.WriteLine("Broker Exception: " + e.Message);
                    return 2;
                }

            Console.WriteLine("Unknown command:" + command);
            return 1;

        }

        private static void OpenFile(string fileName)
        {
            // The process is not waited on, so exit 0 means only that it was started.
            Process p = new Process();

            p.StartInfo.FileName = fileName;          
            p.StartInfo.CreateNoWindow = true;
            p.Start();
        }

        private static void MoveFiles(string sourceFolder, string destinationFolder)
        {
            // Top-level files already in the destination are deleted first. Each source file is
            // then copied with overwrite and deleted, and subfolders are not moved.
            Directory.CreateDirectory(destinationFolder);

            foreach (string fileName in Directory.GetFiles(destinationFolder))
            {
                FileInfo fileInf = new FileInfo(fileName);
                fileInf.Delete();
            }


            foreach (string fileName in Directory.GetFiles(sourceFolder))
            {
                FileInfo fileInf = new FileInfo(fileName);
                fileInf.CopyTo(Path.Combine(destinationFolder, fileInf.Name), true);
                fileInf.Delete();
            }

            // Directory.Delete without recursion throws IOException if subfolders remain, and
            // ExecuteCommand reports this as exit 4.
            if (Directory.GetFiles(sourceFolder).Length == 0)
                Directory.Delete(sourceFolder);

        }

        private static void MoveFile(string source, string destination)
        {

            byte[] Source = FileToByteArray(source);

            if (Source != null)
            {
                // The destination is written before the source is deleted, so the source is kept
                // if the write throws.
                ByteArrayToFile(destination, Source);
                File.Delete(source);
            }
        }      

        public static byte[] FileToByteArray(string _FileName)
        {
            byte[] _Buffer = null;

            FileStream _FileStream = new FileStream(_FileName, FileMode.Open, FileAccess.Read);
            BinaryReader _BinaryReader = new BinaryReader(_FileStream);

            long _TotalBytes = new FileInfo(_FileName).Length;

            // If the stream ends early, ReadBytes returns fewer bytes than requested.
            _Buffer = _BinaryReader.ReadBytes((Int32)_TotalBytes);

            _FileStream.Close();
            _FileStream.Dispose();

            _BinaryReader.Close();

            return _Buffer;
        }

        public static void ByteArrayToFile(string _FileName, byte[] _ByteArray)
        {
            // FileMode.Create truncates an existing file, so the destination is replaced
            // completely.
            FileStream _FileStream = new FileStream(_FileName, FileMode.Create, FileAccess.Write);

            _FileStream.Write(_ByteArray, 0, _ByteArray.Length);

            _FileStream.Close();
        }        

    }

}
