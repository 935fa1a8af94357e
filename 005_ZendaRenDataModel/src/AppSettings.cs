/*
 * Holds application settings as one serializable object: URL suggestions, window layout per form
 * name, data-saver options and a downloads counter. FormSettings records a form's position, size
 * and window state, using the plain Point and Size holders. DownloadsCounter hands out a counter
 * that starts again from zero on each new day.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ZendaRen.DataModel
{
    [Serializable]
    public class AppSettings
    {
        public List<string> UrlSuggestions { get; set; }
        public Dictionary<string, FormSettings> Forms { get; set; }
        public DataSaverSettings DataSaverSettings { get; set; }

        /// <summary>
        /// Backing field for DownloadsCounter; the getter may swap it for a new counter before
        /// returning it.
        /// </summary>
        private DateCounter counter = new DateCounter();

        public AppSettings()
        {
            UrlSuggestions = new List<string>();
            Forms = new Dictionary<string, FormSettings>();
            DataSaverSettings = new DataSaverSettings();
        }

        /// <summary>
        /// Returns null rather than throwing when formName has no entry.
        /// </summary>
        public FormSettings GetFormSettings(string formName)
        {
            if (Forms.ContainsKey(formName))
            {
                return Forms[formName];
            }
            return null;
        }

        /// <summary>
        /// Inserts or overwrites, so only the last FormSettings stored for a form name is kept.
        /// </summary>
        public void SetFormSettings(string formName, FormSettings fs)
        {
            if (Forms.ContainsKey(formName))
            {
                Forms[formName] = fs;
            }
            else
            {
                Forms.Add(formName, fs);
            }
        }

        /// <summary>
        /// The setter stores any value as given; the getter checks it again on the next read.
        /// </summary>
        public DateCounter DownloadsCounter
        {
            get
            {
                if (counter == null)
                {
                    counter = new DateCounter();
                }
                // Compares both day of year and year. A counter dated Jan 5 of last year and read
                // on Jan 5 is still replaced by one with Count 0.
                if (counter.Date.DayOfYear != DateTime.Today.DayOfYear || counter.Date.Year != DateTime.Today.Year)
                {
                    counter = new DateCounter();
                }
                return counter;
            }
            set
            {
                counter = value;
            }
        }
    }

    [Serializable]
    public class FormSettings
    {
        public FormSettings()
        {
            Location = null;
            Size = null;
            // Location and Size stay null until a layout is recorded; "Normal" is the default
            // state string.
            WindowState = "Normal";
        }
        public Point Location { get; set; }
        public Size Size { get; set; }
        public string WindowState { get; set; }
    }

    [Serializable]
    public class Point
    {
        public int X { get; set; }
        public int Y { get; set; }
    }

    [Serializable]
    public class Size
    {
        public int Width { get; set; }
        public int Height { get; set; }
    }

    [Serializable]
    public class DateCounter
    {
        public DateCounter()
        {
            Count = 0;
            Date = DateTime.Today;
        }
        public int Count { get; set; }

        public DateTime Date { get; set; }

        /// <summary>
        /// Increments before returning, so the first call on a new counter returns 1.
        /// </summary>
        public int GetNext()
        {
            Count += 1;
            return Count;
        }

    }
}
