/*
 * Holds the settings, progress flags, counters and collected data of one named session as plain
 * read-write properties with no checks. The constructor gives every field a starting value, so a
 * new session has empty lists rather than nulls. Later, SetData swaps in whole result and log
 * lists and stamps the update time; nothing else in the class changes state on its own.
 */
using System;
using System.Collections.Generic;

namespace Obsalin
{
    public class AppSession
    {
        private string code;
        private string name;
        private string lastProcess;
        private string searchKeyword;
        private string category;
        /// <summary>
        /// An upper count set by callers. It starts at 10 in the constructor and is not checked
        /// against the size of any list here.
        /// </summary>
        private int targetLimit;
        private bool isDebug;
        private bool isLoadImage;
        /// <summary>
        /// Page and ScrollKe both start at 1, so they count from one rather than zero.
        /// </summary>
        private int page;
        private int scrollKe;
        private bool isProcessing;
        private bool isStopScroll;
        private AppSettings cfg;
        private List<LeadTarget> targets;
        private List<Lead> results;
        private List<Log> logs;
        private List<string> listIds;
        private List<string> listIdsStr;
        /// <summary>
        /// The insert, update and ignored tallies start at 0 and change only through their setters.
        /// </summary>
        private int jmlInsert;
        private int jmlUpdate;
        private int jmlIgnored;
        /// <summary>
        /// Both the constructor and SetData set this in UTC.
        /// </summary>
        private DateTime lastUpdate;

        public string Code { get => code; set => code = value; }
        public string Name { get => name; set => name = value; }
        public string LastProcess { get => lastProcess; set => lastProcess = value; }
        public string SearchKeyword { get => searchKeyword; set => searchKeyword = value; }
        public string Category { get => category; set => category = value; }
        public int TargetLimit { get => targetLimit; set => targetLimit = value; }
        public bool IsDebug { get => isDebug; set => isDebug = value; }
        public bool IsLoadImage { get => isLoadImage; set => isLoadImage = value; }
        public int Page { get => page; set => page = value; }
        public int ScrollKe { get => scrollKe; set => scrollKe = value; }
        public bool IsProcessing { get => isProcessing; set => isProcessing = value; }
        public bool IsStopScroll { get => isStopScroll; set => isStopScroll = value; }
        public AppSettings Cfg { get => cfg; set => cfg = value; }
        public List<LeadTarget> Targets { get => targets; set => targets = value; }
        public List<Lead> Results { get => results; set => results = value; }
        public List<Log> Logs { get => logs; set => logs = value; }
        public List<string> ListIds { get => listIds; set => listIds = value; }
        public List<string> ListIdsStr { get => listIdsStr; set => listIdsStr = value; }
        public int JmlInsert { get => jmlInsert; set => jmlInsert = value; }
        public int JmlUpdate { get => jmlUpdate; set => jmlUpdate = value; }
        public int JmlIgnored { get => jmlIgnored; set => jmlIgnored = value; }
        public DateTime LastUpdate { get => lastUpdate; set => lastUpdate = value; }

        public AppSession(string code, string name, AppSettings cfg)
        {
            Code = code;
            Name = name;
            // These text fields start as empty strings rather than null, so callers can read them
            // without a null check.
            LastProcess = "";
            SearchKeyword = "";
            Category = global::Module1.SERT("", 1590561571);
            TargetLimit = 10;
            IsDebug = false;
            IsLoadImage = false;
            Page = 1;
            ScrollKe = 1;
            IsProcessing = false;
            IsStopScroll = false;
            Cfg = cfg;
            Targets = new List<LeadTarget>();
            Results = new List<Lead>();
            Logs = new List<Log>();
            ListIds = new List<string>();
            ListIdsStr = new List<string>();
            JmlInsert = 0;
            JmlUpdate = 0;
            JmlIgnored = 0;
            LastUpdate = DateTime.UtcNow;
        }

        public void SetData(List<Lead> results, List<Log> logs)
        {
            // The given list references are stored as they are, so later changes made through the
            // caller's lists show up here. A null argument is stored as null.
            Results = results;
            Logs = logs;
            LastUpdate = DateTime.UtcNow;
        }
    }
}
