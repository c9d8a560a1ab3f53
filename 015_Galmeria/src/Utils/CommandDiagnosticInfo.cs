/*
 * Holds the readings for one command: object create and delete counts, memory before and after,
 * managed and unmanaged memory, start and end times, and per-type counters. ToString formats them
 * as an aligned table row. GetStringForLog gives the multi-line start or end record that
 * UserExperienceService writes. The static name width is shared by all instances, so rows from
 * different commands line up.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Galmeria.Utils
{
    public class CommandDiagnosticInfo
    {
        /// <summary>
        /// Length of the longest CommandName set on any instance so far. It only grows.
        /// </summary>
        private static int _maxCommandName;

        private string _commandName;
        public string CommandName
        {
            get
            {
                return _commandName;
            }
            // Every name widens the shared column if needed, so a name must not be null; reading
            // Length on null throws.
            private set
            {
                _commandName = value;
                if (_maxCommandName < _commandName.Length)
                {
                    _maxCommandName = _commandName.Length;
                }
            }
        }

        public CommandDiagnosticInfo(string commandName)
        {
            CommandName = commandName;
        }

		private int _woObjectCreated;
        public int WoObjectCreated
        {
            get
            {
                return _woObjectCreated;
            }
            internal set
            {
                _woObjectCreated = value;
            }
        }

        private int _woObjectDeleted;
        public int WoObjectDeleted
        {
            get
            {
                return _woObjectDeleted;
            }
            internal set
            {
                _woObjectDeleted = value;
            }
        }
        
        private int _doObjectCreated;
        public int DoObjectCreated
        {
            get
            {
                return _doObjectCreated;
            }
            internal set
            {
                _doObjectCreated = value;
            }
        }

        private int _doObjectDeleted;
        public int DoObjectDeleted
        {
            get
            {
                return _doObjectDeleted;
            }
            internal set
            {
                _doObjectDeleted = value;
            }
        }

        private double _memoryUsedBefore;
        public double MemoryUsedBefore
        {
            get
            {
                return _memoryUsedBefore;
            }
            internal set
            {
                _memoryUsedBefore = value;
            }
        }

        public double MemoryUsedBeforePrp
        {
            // Divides by 1024 twice and rounds to 2 places: 5242880 becomes 5.0.
            get { return Math.Round(MemoryUsedBefore/1024/1024, 2); }
        }

        private double _memoryUsedAfter;
        public double MemoryUsedAfter
        {
            get
            {
                return _memoryUsedAfter;
            }
            internal set
            {
                _memoryUsedAfter = value;
            }
        }

        public double MemoryUsedAfterPrp
        {
            get { return Math.Round(MemoryUsedAfter/1024/1024, 2); }
        }

        public double MemoryUsed
        {
            // Can be negative when memory after is lower than before, e.g. 4 MB before and 3 MB
            // after gives a -1 MB difference.
            get { return MemoryUsedAfter - MemoryUsedBefore; }
        }

        public double ManagedMemoryUsed { get; set; }

        public double ManagedMemoryUsedPrp
        {
            get { return Math.Round(ManagedMemoryUsed / 1024.0 / 1024, 2); }
        }

        public double UnManagedMemoryUsed { get; set; }

        public double UnManagedMemoryUsedPrp
        {
            get { return Math.Round(UnManagedMemoryUsed / 1024.0 / 1024, 2); }
        }

        public double MemoryUsedPrp
        {
            get { return Math.Round(MemoryUsed/1024/1024, 2); }
        }

        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }

        public override string ToString()
        {
            // Pads the name with spaces to the longest name seen so far: with a widest name of 7
            // characters, "Open" gets 3 spaces.
            string curCommandName = CommandName + new string(' ', _maxCommandName - CommandName.Length);
            // Each number is right-aligned in 7 characters and formatted with the current culture,
            // unlike GetStringForLog.
            string retVal = string.Format("{0} {1,7} {2,7} {3,7} {4,7} {5,7} {6,7} {7,7} {8,7} {9,7}", curCommandName, 
                    WoObjectCreated, WoObjectDeleted, DoObjectCreated, DoObjectDeleted, MemoryUsedBeforePrp, MemoryUsedAfterPrp, MemoryUsedPrp, ManagedMemoryUsedPrp, UnManagedMemoryUsedPrp);
            foreach (KeyValuePair<Type, CustomTypeRefCounter> pair in CustomTypeRefCounters)
            {
                // Appends " [TypeName:Used]" for each tracked type, in dictionary order.
                retVal +=  string.Format(" [{0}:{1}]", pair.Key.Name, pair.Value.Used);
            }
            return retVal;
        }

        public class CustomTypeRefCounter
        {
            public int Before { get; set; }
            public int After { get; set; }
            /// <summary>
            /// After minus Before, e.g. 12 after and 10 before gives 2.
            /// </summary>
            public int Used { get { return After - Before; } }
        }

        private Dictionary<Type, CustomTypeRefCounter> _customTypeRefCounters = new Dictionary<Type, CustomTypeRefCounter>();

        public Dictionary<Type, CustomTypeRefCounter> CustomTypeRefCounters
        {
            get
            {
                return _customTypeRefCounters;
            }
        }

        public enum CustomTypeRefValType
        {
            BEFORE,
            AFTER
        }

        /// <summary>
        /// Finds the counter by full type name, then returns Before for "BEFORE" and After for
        /// "AFTER". Matching is case-sensitive, so "after" fails to parse and gives 0.
        /// </summary>
        public int this[string clName, string par]
        {
            get
            {
                CustomTypeRefCounter ctRCount = null;
                foreach (KeyValuePair<Type, CustomTypeRefCounter> pair in _customTypeRefCounters)
                {
                    if (pair.Key.FullName == clName)
                    {
                        ctRCount = pair.Value;
                        break;
                    }
                }
                // An unknown type name gives 0, the same as a counter that did not change.
                if (ctRCount == null) return 0;
                CustomTypeRefValType parRes;
                if (Enum.TryParse(par, out parRes))
                {
                    return parRes == CustomTypeRefValType.BEFORE ? ctRCount.Before : ctRCount.After;
                }
                return 0;
            }
        }

        /// <summary>
        /// Returns Used for the first counter whose type full name matches, or 0 if none does.
        /// </summary>
        public int this[string clName]
        {
            get
            {
                foreach (KeyValuePair<Type, CustomTypeRefCounter> pair in _customTypeRefCounters)
                {
                    if (pair.Key.FullName == clName)
                        return pair.Value.Used;
                }
                return 0;
            }
        }


        public string GetStringForLog()
        {
            // A fixed comma decimal separator and invariant date patterns make the log text the
            // same on every machine.
            NumberFormatInfo numberFormatInfo = new NumberFormatInfo();
            numberFormatInfo.NumberDecimalSeparator = ",";
            DateTimeFormatInfo dateTimeFormatInfo = new DateTimeFormatInfo();
            dateTimeFormatInfo.DateSeparator = ".";
            dateTimeFormatInfo.TimeSeparator = ":";
            // MemoryUsedAfter still 0 means the command has not finished, so only the start fields
            // are written. Any non-zero value gives the end record.
            if (MemoryUsedAfter == 0)
            {
                return String.Format("StartCommandName:{1}{0}StartTime:{2}{0}MemoryUsedBefore:{3}", 
                    Environment.NewLine, this.CommandName, this.StartTime.ToString(dateTimeFormatInfo), this.MemoryUsedBeforePrp.ToString(numberFormatInfo));
            }

            return String.Format("EndCommandName:{1}{0}EndTime:{2}{0}MemoryUsedAfter:{3}{0}ManagedMemoryUsed:{4}{0}UnManagedMemoryUsed:{5}",
                   Environment.NewLine, this.CommandName, this.EndTime.ToString(dateTimeFormatInfo),
                    this.MemoryUsedAfterPrp.ToString(numberFormatInfo), this.ManagedMemoryUsedPrp.ToString(numberFormatInfo),
                    this.UnManagedMemoryUsedPrp.ToString(numberFormatInfo));
        }
    }
}
