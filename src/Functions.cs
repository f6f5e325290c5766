using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;    //Use for DispatcherTimer
using System.Runtime.InteropServices;   //Use for system app execution
using System.Diagnostics;
using BradeRo.InsertUSBFolder;
using BradeRo.MessageFolder;
using BradeRo.ConfirmFolder;
using System.IO;

namespace BradeRo
{
    class Functions
    {
        /// <summary>
        /// Does nothing if path does not exist. Otherwise it blocks until the process exits.
        /// exited may be null: adding a null handler to an event adds nothing.
        /// </summary>
        public static void ProcessHandle(string path, string argument, EventHandler exited)
        {
            if (File.Exists(path))
            {
                Process process = new Process();
                process.StartInfo.FileName = path;
                process.StartInfo.Arguments = argument;
                process.StartInfo.RedirectStandardInput = true;    // Redirect the input
                process.StartInfo.RedirectStandardOutput = true;   // Redirect the output
                process.StartInfo.RedirectStandardError = true;    // Redirect StandardError
                //Invoke the function while the application is finished
                process.EnableRaisingEvents = true;
                process.Exited += exited;        // Handle our overridden event
                //Hide it
                process.StartInfo.CreateNoWindow = true;
                //To start or stop the process
                process.StartInfo.UseShellExecute = false;
                // An exception while starting or reading reaches the caller; the process is closed
                // either way.
                try
                {
                    process.Start();                                // run it
                    process.StandardOutput.ReadToEnd();  // Read the output
                    process.WaitForExit();
                }
                finally
                {
                    process.Close();
                }
            }
        }
    }
}
