using System;
using System.Collections.Generic;
using System.Security.Principal;
using Microsoft.Win32.TaskScheduler;
using ZendaRen.DataModel;

namespace ZendaRen.DataAccess
{
    /// <summary>
    /// Registers daily extraction tasks in the "MelvoVia" task folder, or in the root folder when
    /// folders are unsupported.
    /// </summary>
    public class TaskSchedulerAccess
    {
        #region Declarations
        /// <summary>
        /// Name of the folder that holds the program tasks.
        /// </summary>
        public const string Folder = "MelvoVia";
        #endregion

        #region Advanced Schedule Tasks
        /// <summary>
        /// Adds, lists and deletes a test task that runs Notepad.
        /// </summary>
        [STAThreadAttribute]
        static int Main(string[] args)
        {
            TaskSchedulerAccess task = new TaskSchedulerAccess();
            TaskToSchedule dtbtask = new TaskToSchedule()
                                  {
                                      Name = "Test",
                                      Command = "Notepad.exe",
                                      StartDateTime = DateTime.Today,
                                      Interval = 1
                                  };
            task.AddTask(dtbtask);
            task.GetTasks();
            task.DeleteTask(GetFullTaskName(dtbtask.Name));

            return 0;
        }
        #endregion
        #region Scheduled Task Methods

        /// <summary>
        /// Get list of tasks in MelvoVia folder (Vista and later) or root folder (XP)
        /// </summary>
        public List<string> GetTasks()
        {
            string user = WindowsIdentity.GetCurrent().Name;
            List<string> tasks = new List<string>();
            //get the folder that holds all the tasks

            using (TaskService ts = new TaskService())
            {
                TaskFolder fdr2 = GetMelvoViaFolder(ts);



                foreach (Task t in fdr2.Tasks)
                {
                    // Only names starting with "MelvoVia" are listed. AddTask names tasks through
                    // GetFullTaskName, so its tasks always match.
                    if (t.Name.StartsWith(Folder))
                    {
                        tasks.Add(t.Name);
                    }
                }
            }
            return tasks;

        }

        /// <summary>
        /// Create a new task at the given date/time with [name]
        /// </summary>
        public void AddTask(TaskToSchedule dtbtask)
        {
            using (TaskService ts = new TaskService())
            {
                TaskDefinition td = ts.NewTask();
                td.RegistrationInfo.Description = "Extract web data";
                // InteractiveToken runs the task only while the user is logged on, in their
                // session, without a stored password.
                td.Principal.LogonType = TaskLogonType.InteractiveToken;

                TriggerCollection triggers = td.Triggers;
                // Interval 1 runs daily and 2 every other day. StartDateTime sets the first run
                // and the time of day.
                DailyTrigger dt = (DailyTrigger)triggers.Add(new DailyTrigger
                {
                    DaysInterval = dtbtask.Interval,
                    StartBoundary = dtbtask.StartDateTime
                });

                td.Actions.Add(new ExecAction(dtbtask.Command, dtbtask.Arguments, null));


                string fullTaskName = GetFullTaskName(dtbtask.Name);
                var folder = GetMelvoViaFolder(ts);
                folder.RegisterTaskDefinition(fullTaskName, td);

            }

        }

        /// <summary>
        /// For example, "Test" becomes "MelvoVia Test". DeleteTask expects this full name, not the
        /// short one.
        /// </summary>
        private static string GetFullTaskName(string name)
        {
            string fullTaskName = "MelvoVia " + name;
            return fullTaskName;
        }

        /// <summary>
        /// Delete the task with the given name
        /// </summary>
        /// <param name="taskName">Task name to delete</param>
        public bool DeleteTask(string taskName)
        {
            bool ret = false;

            using (TaskService ts = new TaskService())
            {
                var fdr = GetMelvoViaFolder(ts);
                foreach (Task t in fdr.Tasks)
                {
                    // The name must match exactly, including case.
                    if (t.Name == taskName)
                    {
                        fdr.DeleteTask(taskName);
                        ret = true;
                    }
                }
            }
            return ret;
        }
        #endregion

        #region Scheduled Task Helper Methods
        /// <summary>
        /// Gets the MelvoVia task folder, creating it when needed. Before Vista the root folder is used.
        /// </summary>
        /// <param name="ts">The task service.</param>
        private TaskFolder GetMelvoViaFolder(TaskService ts)
        {
            // check if windows vista or above.
            Version osv = ts.HighestSupportedVersion;
            // HighestSupportedVersion 1.2 marks Task Scheduler 2.0. Lower versions have no
            // subfolders, so the root folder is used.
            var isVistaOrLater = osv >= new Version(1, 2);

            if (!isVistaOrLater)
            {
                return ts.RootFolder;
            }

            //newer library, create a "MelvoVia" sub folder to keep the program tasks 
            TaskFolder fd1 = null;

            // Only direct subfolders of the root are searched, and the name must match
            // case-sensitively.
            foreach (TaskFolder fold in ts.RootFolder.SubFolders)
            {
                if (fold.Name == Folder)
                {
                    fd1 = fold;
                    break;
                }
            }


            if (fd1 == null)
            {
                try
                {
                    // A null security descriptor gives the new folder default permissions.
                    fd1 = ts.RootFolder.CreateFolder(Folder, (string)null);
                }
                catch (Exception exc)
                {

                    Log.WriteLine(exc.Message);
                    throw;
                }
            }
            return fd1;

        }
        #endregion
    }
}
