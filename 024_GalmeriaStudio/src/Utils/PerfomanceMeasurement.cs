/*
 * Collects timing and memory records for nested operations and for named accumulators, all in
 * static state, and shows them in a PerfomanceResults dialog. Nothing is measured unless the flag
 * toggled by SwitchPerfomanceMeasurement is on; the measuring methods return at once otherwise.
 * StartPerfomanceMeasure and EndPerfomanceMeasure are paired and may nest: the shared counter
 * starts on the outermost start, each end writes a record, and the outermost end stops the counter
 * and shows the records plus the accumulator totals. Accumulators are looked up by name and time
 * separate stretches of work with their own counters.
 */
using System;
using System.Collections.Generic;

namespace Galmeria.Studio.Utils
   {
   public static class PerfomanceMeasurement
      {
      private static string _startUpPerfomanceMessage = string.Empty;
      /// <summary>
      /// Starts false, so measuring is off until SwitchPerfomanceMeasurement is called; the
      /// HasPerfomanceMeasurement property reads it.
      /// </summary>
      private static bool _hasPerfomanceMeasurement = false;
      private static List<MeasureRecord> _measureRecs = new List<MeasureRecord>();
      private static List<MeasureAccumulator> _MeasureAccumulators = new List<MeasureAccumulator>();
      /// <summary>
      /// Counter reading at the previous record, subtracted to get each record's OpTime.
      /// </summary>
      private static int _lastTotalTime = 0;
      private static long _startMemUsage = 0;
      private static PerformanceCounter _counter = new PerformanceCounter();
      /// <summary>
      /// Nesting depth of StartPerfomanceMeasure calls not yet matched by EndPerfomanceMeasure.
      /// </summary>
      private static int _startCount = 0;

      /// <summary>
      /// Initialized objects
      /// </summary>
      static PerfomanceMeasurement()
         {
         // At type initialization the flag is still false, so this call returns before touching
         // the counter or lists.
         ResetPerfomance();
         }

      /// <summary>
      /// Set StartUp Performance Message.
      /// </summary>
      /// <param name="startUpMsg">Start Up Msg</param>
      public static void SetStartUpPerfomanceMessage(string startUpMsg)
         {
         PerfomanceMeasurement._startUpPerfomanceMessage = startUpMsg;
         }

      /// <summary>
      /// Show StartUp Performance Message.
      /// </summary>
      public static void ShowStartUpPerfomanceMessage()
         {
         ShowPerfomanceResults(_startUpPerfomanceMessage);
         }

      /// <summary>
      /// if has not, dont call other functions
      /// </summary>
      public static bool HasPerfomanceMeasurement
         {
         get
            {
            return _hasPerfomanceMeasurement;
            }
         }

      /// <summary>
      /// Change Perfomance Measurement state
      /// </summary>
      public static void SwitchPerfomanceMeasurement()
         {
         _hasPerfomanceMeasurement = !_hasPerfomanceMeasurement;
         }

      /// <summary>
      /// Measure label, for example: Login, Load Navigator, *Engine Schema Building*;
      /// </summary>
      public static string PerfomanceMessage
         {
         get
            {
            string str = @"";
            // Per-record percentages are taken against the counter's total; a reading of zero or
            // less is replaced by 1 to avoid dividing by zero.
            double processMs = _counter.GetMs();

            if (processMs <= 0)
               {
               processMs = 1;
               }
            foreach (MeasureRecord msrRec in _measureRecs)
               {
               // OpTime is an int but processMs a double, so the division is floating point: 250
               // of 1000 gives 25, rounded to two decimals. The getter stores the percentage back
               // into each record.
               msrRec.PercentTime = msrRec.OpTime / processMs * 100;
               msrRec.PercentTime = Math.Round(msrRec.PercentTime, 2);
               str += string.Format("[{0}%] {1}: optime {2}, time {3}, objects: {4}, Memory: {5}\n",
                  msrRec.PercentTime, msrRec.RecLabel, msrRec.OpTime, msrRec.TotalTime, msrRec.NodeCount, Format.FormatMemory(msrRec.UsedMem));
               }

            return str;
            }
         }

      /// <summary>
      /// Clear perfomance data, call before starting any activity
      /// </summary>
      public static void ResetPerfomance()
         {
         // Clears records and accumulators and restarts the memory baseline; with measuring off it
         // does nothing.
         if (!_hasPerfomanceMeasurement)
            {
            return;
            }

         _counter.Reset();
         _measureRecs.Clear();
         _MeasureAccumulators.Clear();
         _lastTotalTime = 0;
         _startMemUsage = GC.GetTotalMemory(true);
         }

      /// <summary>
      /// Start perfomance measuring. Use even in multiple calls
      /// </summary>
      public static void StartPerfomanceMeasure()
         {
         if (!_hasPerfomanceMeasurement)
            {
            return;
            }

         // Only the outermost start starts the counter, so nested starts share one running
         // interval.
         if (_startCount == 0)
            {
            _counter.Start();
            }

         _startCount++;
         }

      /// <summary>
      /// Stop perfomance measuring. Use at the end of measure
      /// </summary>
      /// <param name="label">Message</param>
      /// <param name="nodesCount">Node Count</param>
      public static void EndPerfomanceMeasure(string label, int nodesCount = 0)
         {
         if (!_hasPerfomanceMeasurement)
            {
            return;
            }

         // A record is written at every level. An End without a matching Start leaves the count
         // below zero, so that call shows no results.
         _startCount--;

         DoPerfomanceRecord(label, nodesCount);

         // Back at depth zero, the counter is stopped and both the record list and the accumulator
         // totals go into one modal dialog, which blocks until closed.
         if (_startCount == 0)
            {
            _counter.Stop();

            // output perfomance results
            ShowPerfomanceResults(PerfomanceMessage + Environment.NewLine + AccumulatorMessage);
            }
         }

      /// <summary>
      /// Preformance record
      /// </summary>
      /// <param name="label">Message</param>
      /// <param name="nodesCount">Node Count</param>
      public static void DoPerfomanceRecord(string label, int nodesCount = 0)
         {
         if (!_hasPerfomanceMeasurement)
            {
            return;
            }

         // Stopping the counter around the write keeps the record's own work, including the forced
         // collection in GC.GetTotalMemory(true), out of the running periods.
         _counter.Stop();
         WritePerfomanceRecord(label, nodesCount);
         _counter.Start();
         }

      private static void WritePerfomanceRecord(string label, int nodesCount)
         {
         if (!_hasPerfomanceMeasurement)
            {
            return;
            }
         MeasureRecord rec = new MeasureRecord();
         rec.RecLabel = label;
         rec.NodeCount = nodesCount;
         rec.TotalTime = _counter.GetMs();
         // Records at total times 300 and 750 get OpTime 300 and 450.
         rec.OpTime = rec.TotalTime - _lastTotalTime;
         // Passing true makes the figure be read after a garbage collection rather than including
         // unreachable objects.
         rec.UsedMem = GC.GetTotalMemory(true);
         _lastTotalTime = rec.TotalTime;
         _measureRecs.Add(rec);
         }

      /// <summary>
      /// Start measuring
      /// </summary>
      /// <param name="name">Name of accumulator</param>
      public static void StartPerfomanceAccumulator(string name)
         {
         if (!_hasPerfomanceMeasurement)
            {
            return;
            }

         MeasureAccumulator accumulator = null;
         // Names are compared with ==, so lookups are ordinal and case-sensitive. At most one
         // accumulator exists per name, because a new one is added only when none matches.
         foreach (MeasureAccumulator acc in _MeasureAccumulators)
            {
            if (acc.Name == name)
               {
               accumulator = acc;
               break;
               }
            }
         if (accumulator == null)
            {
            accumulator = new MeasureAccumulator(name);
            _MeasureAccumulators.Add(accumulator);
            }
         // Each start, including one on an existing accumulator, counts as one call.
         accumulator.StartAccumulator();
         }

      /// <summary>
      /// Stop measuring
      /// </summary>
      /// <param name="name">Name of accumulator</param>
      public static void StopPerfomanceAccumulator(string name)
         {
         if (!_hasPerfomanceMeasurement)
            {
            return;
            }

         // Stopping an unknown name does nothing; the first match is the only one.
         foreach (MeasureAccumulator accumulator in _MeasureAccumulators)
            {
            if (accumulator.Name == name)
               {
               accumulator.StopAccumulator();
               return;
               }
            }
         }

      /// <summary>
      /// Show results
      /// </summary>
      public static string AccumulatorMessage
         {
         get
            {
            string res = string.Empty;
            foreach (MeasureAccumulator accumulator in _MeasureAccumulators)
               {
               // Each accumulator adds a line with its name, counter time and call count, in the
               // order the names were first started.
               res += accumulator.GetResult();
               }

            return res;
            }
         }

      /// <summary>
      /// Show results
      /// </summary>
      private static void ShowPerfomanceResults(string text)
         {
         // Shows nothing while measuring is off, including for ShowStartUpPerfomanceMessage.
         if (_hasPerfomanceMeasurement)
            {
            using (PerfomanceResults form = new PerfomanceResults())
               {
               form.SetText(text);
               form.ShowDialog();
               }
            }
         }

      #region Private
      /// <summary>
      /// Record data structure
      /// </summary>
      class MeasureRecord
         {
         private string _recLabel = "";
         /// <summary>
         /// Counter time between this record and the previous one.
         /// </summary>
         private int _opTime = 0;
         private int _totalTime = 0;
         /// <summary>
         /// Share of the total counter time; it is filled in by PerfomanceMessage, not when the
         /// record is written.
         /// </summary>
         private double _percentTime = 0;
         private int _nodeCount = 0;
         private long _usedMem = 0;


         public string RecLabel
            {
            get
               {
               return _recLabel;
               }
            set
               {
               _recLabel = value;
               }
            }

         public int OpTime
            {
            get
               {
               return _opTime;
               }
            set
               {
               _opTime = value;
               }
            }

         public int TotalTime
            {
            get
               {
               return _totalTime;
               }
            set
               {
               _totalTime = value;
               }
            }

         public double PercentTime
            {
            get
               {
               return _percentTime;
               }
            set
               {
               _percentTime = value;
               }
            }

         public int NodeCount
            {
            get
               {
               return _nodeCount;
               }
            set
               {
               _nodeCount = value;
               }
            }

         public long UsedMem
            {
            get
               {
               return _usedMem;
               }
            set
               {
               _usedMem = value;
               }
            }
         }

      class MeasureAccumulator
         {
         private int _callCount = 0;
         private string _name;
         /// <summary>
         /// Each accumulator has its own counter, independent of the shared one used for records.
         /// </summary>
         private PerformanceCounter _counter = new PerformanceCounter();

         public MeasureAccumulator(string name)
            {
            _name = name;
            _callCount = 0;
            }

         public string Name
            {
            get
               {
               return _name;
               }
            }

         internal void StartAccumulator()
            {
            _callCount++;
            _counter.Start();
            }

         internal void StopAccumulator()
            {
            _counter.Stop();
            }

         internal string GetResult()
            {
            return string.Format("Name: {0} Time: {1} Calls: {2}\n", Name, _counter.GetMs(), _callCount);
            }
         }
      #endregion
      }

   }
