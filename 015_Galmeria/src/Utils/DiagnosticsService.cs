/*
 * Tracks application commands and memory use: StartCommand and EndCommand bracket each run,
 * recording memory and timing into a per-run CommandDiagnosticInfo and adding totals into a
 * per-name CommandAverageDiagnosticInfo. Nested commands work by pushing the open run onto a list
 * when a new one starts and popping it back when the inner one ends. Managed memory comes from the
 * CLR heap performance counter, unmanaged memory is the working set minus that figure, and after
 * each command a MemoryFailPoint probe decides whether to show a low-memory warning.
 */
using System;
using System.IO;
using System.Text;
using System.Windows;
using System.Diagnostics;
using System.ComponentModel;
using System.Collections.Generic;
using System.Threading;
using System.Collections.ObjectModel;
using System.Runtime;
using Galmeria.Platform.UserExperience;
using System.Linq;
using GalvaRio;

namespace Galmeria.Utils
{
  /// <summary>
  /// Отвечает за сбор информации о работе приложения.
  /// </summary>
  public static class DiagnosticsService
  {
    /// <summary>
    /// Both events fire first thing in StartCommand and EndCommand, before any measurement, and
    /// OnEndCommand fires even when no command is open.
    /// </summary>
    public delegate void StartCommandDelegeate();

    public static event StartCommandDelegeate OnStartCommand;
    public static event StartCommandDelegeate OnEndCommand;

    /// <summary>
    /// Types whose live instance counts, taken from References, are recorded per command. A type
    /// added after a command name's aggregate was created has no slot in that aggregate, so its
    /// usage is recorded only on individual runs.
    /// </summary>
    private static List<Type> _customTypesRefs = new List<Type>();
    public static List<Type> CustomTypesRefs
    {
      get
      {
        return _customTypesRefs;
      }
    }

    public static DateTime StartTime { get; set; }

    /// <summary>
    /// The open run and the aggregate for its name; both are null outside any command, which is
    /// what the object counters below check.
    /// </summary>
    private static CommandDiagnosticInfo _curCommandInfo;
    private static CommandAverageDiagnosticInfo _curCommandDiagnosticInfo;

    private static ObservableCollection<CommandDiagnosticInfo> _commandStats = new ObservableCollection<CommandDiagnosticInfo>();
    private static PerformanceCounter _performanceHeapBytesCounter;
    private static long _startManagedMem;
    private static long _startUnManagedMem;
    private static List<string> _commandStack = new List<string>();
    private static Dictionary<string, CommandAverageDiagnosticInfo> _commandDiagnosticInfo = new Dictionary<string, CommandAverageDiagnosticInfo>();
    /// <summary>
    /// Runs suspended by a nested command, used as a stack: SelectCurInfo pushes, ResetCurInfo pops
    /// the last entry.
    /// </summary>
    private static List<CommandDiagnosticInfo> _curCommands = new List<CommandDiagnosticInfo>();

    static DiagnosticsService()
    {
      DiagnosticsService.StartTime = DateTime.Now;
    }

    /// <summary>
    /// Собирать ли в автоматическом режиме GC.
    /// </summary>
    public static bool GcCollect
    {
      get;
      set;
    }

    public static double UnManagedMemoryUsed
    {
      get
      {
        return Environment.WorkingSet - ManagedMemoryUsed;
      }
    }

    public static long ManagedMemoryUsed
    {
      get
      {
        try
        {
          return PerformanceHeapBytesCounter != null ? PerformanceHeapBytesCounter.RawValue : 0;
        }
        catch (Exception)
        {
          return 0;
        }
      }
    }

    /// <summary>
    /// Created on first read with the process name as instance and read-only access; if creation
    /// throws, the field stays null and the next read retries.
    /// </summary>
    private static PerformanceCounter PerformanceHeapBytesCounter
    {
      get
      {
        if (_performanceHeapBytesCounter == null)
        {
          try
          {
            string instanceName = Process.GetCurrentProcess().ProcessName;
            _performanceHeapBytesCounter = new PerformanceCounter(".NET CLR Memory", "# Bytes in all Heaps", instanceName, true);
          }
          catch
          {
          }
        }
        return _performanceHeapBytesCounter;
      }
    }

    /// <summary>
    /// Статистика использования.
    /// </summary>
    public static ObservableCollection<CommandDiagnosticInfo> CommandStats
    {
      get
      {
        return _commandStats;
      }
    }

    /// <summary>
    /// Стек последних выполняемых команд.
    /// </summary>
    public static List<string> CommandStack
    {
      get
      {
        return _commandStack;
      }
    }

    /// <summary>
    /// Средние показатели по командам. 
    /// </summary>
    public static Dictionary<string, CommandAverageDiagnosticInfo> CommandDiagnosticInfo
    {
      get
      {
        return _commandDiagnosticInfo;
      }
    }

    #region public methods

    /// <summary>
    /// Выполнить сборку мусора.
    /// </summary>
    public static void CollectGc()
    {
      GC.Collect();
      GC.WaitForPendingFinalizers();
      GC.Collect();
    }

    /// <summary>
    /// Наши попытки достаточно надежного анализа памяти.
    /// </summary>
    private static void ProcessOutOfMemory()
    {
      // Reached only from CheckMemory after a failed probe; the collection gives the probe a
      // second chance before any warning.
      CollectGc();

      // Если у нас сейчас запас памяти, все отлично.
      if (MemoryEnough()) return;

      // Чтобы не спамить пользователю.
      if (IsOutOfMemWarningSend) return;
      // IsOutOfMemWarningSend is private and never cleared, so the warning appears at most once
      // per process.
      ShowOutOfMemoryWarning(Is3GSupportOn);
      IsOutOfMemWarningSend = true;
    }

    public static void ShowOutOfMemoryWarning(bool is3GSupport)
    {
      // With support on, ShowMemoryWarning may ask for a log, which records a timestamped entry
      // whose description is GetStackInfo's command list and memory stats.
      if (is3GSupport)
      {
        var needLog = GalvaRio.Utils.DiagnosticsService.ShowMemoryWarning();
        if (needLog)
        {
          var errInfo = Studio.Utils.ExceptionLogger.CreateErrorInfo(String.Format("OutOfMemoryWarning: {0}", DateTime.Now.ToString("d.M.yyyy HH:mm:ss")));
          errInfo.Description = GetStackInfo();
          Studio.Utils.ExceptionLogger.Log(errInfo);
        }
      }
      else
      {
        GalvaRio.Utils.DiagnosticsService.ShowMemoryWarning3G();
      }
    }



    private static bool IsOutOfMemWarningSend
    {
      get;
      set;
    }
    /// <summary>
    /// Как то зафиксировать начало команды.
    /// </summary>
    internal static void StartCommand(string commandName)
    {
      if (OnStartCommand != null)
        OnStartCommand();

      SelectCurInfo(commandName);

      if (GcCollect) //4.1 версия упала поэтому сделан флag
        CollectGc();
      try
      {
        //Расчет managed + unmanaged памяти   
        _startManagedMem = ManagedMemoryUsed;
        // Start unmanaged memory is derived, not read: with a 500 MB working set and 200 MB
        // managed it is 300 MB, the baseline EndCommand subtracts.
        _startUnManagedMem = Environment.WorkingSet - _startManagedMem;
        _curCommandInfo.MemoryUsedBefore = Environment.WorkingSet;
        _curCommandInfo.StartTime = DateTime.Now;
      }
      catch (InvalidOperationException) // SECURITY: System.InvalidOperationException: Запрошенное действие отклонено.
      {
        // If the memory read throws InvalidOperationException, baselines drop to zero and
        // MemoryUsedBefore falls back to GC.GetTotalMemory, a different source than the working
        // set used normally.
        _startManagedMem = 0;
        _startUnManagedMem = 0;
        _curCommandInfo.MemoryUsedBefore = GC.GetTotalMemory(false);
      }
      _curCommandDiagnosticInfo.ExecuteCount++;

      FillCustomTypeRefCountersOnStartCommand();
      UserExperienceService.Log(_curCommandInfo, false);
    }


    /// <summary>
    /// A start while a run is open pushes the open run, so nesting works: start A, start B pushes
    /// A, and ending B restores A. The first run of a name creates its aggregate; later runs reuse
    /// it, so totals keep accumulating.
    /// </summary>
    private static void SelectCurInfo(string commandName)
    {
      //история команд
      if (_curCommandInfo != null)
      {
        _curCommands.Add(_curCommandInfo);
      }

      _curCommandInfo = new CommandDiagnosticInfo(commandName);

      //средняя информация о использовании команд
      if (!_commandDiagnosticInfo.ContainsKey(commandName))
      {
        CreateAverageCommandInfo(commandName);

        _commandDiagnosticInfo[commandName] = _curCommandDiagnosticInfo;
      }
      else
        _curCommandDiagnosticInfo = _commandDiagnosticInfo[commandName];
    }


    private static void CreateAverageCommandInfo(string commandName)
    {
      _curCommandDiagnosticInfo = new CommandAverageDiagnosticInfo(commandName);
      // Sentinel extremes so that the first finished run sets both max and min to its own
      // MemoryUsed.
      _curCommandDiagnosticInfo.MaxMemoryUsed = double.MinValue;
      _curCommandDiagnosticInfo.MinMemoryUsed = double.MaxValue;

      // Each aggregate gets a zeroed counter per tracked type, which
      // FillCustomTypeRefCountersOnEndCommand then adds to.
      foreach (var type in CustomTypesRefs)
      {
        var counter = new CommandDiagnosticInfo.CustomTypeRefCounter();
        counter.Before = 0;
        _curCommandDiagnosticInfo.CustomTypeRefCounters[type] = counter;
      }
    }


    private static void FillCustomTypeRefCountersOnStartCommand()
    {
      foreach (var type in CustomTypesRefs)
      {
        var counter = new CommandDiagnosticInfo.CustomTypeRefCounter();
        // RefsCount prunes dead references, so Before is the live count at the start of this run.
        counter.Before = RefsCount(type);
        _curCommandInfo.CustomTypeRefCounters[type] = counter;
      }
    }

    /// <summary>
    /// Как то зафиксировать завершение команды.
    /// </summary>
    internal static void EndCommand(string commandName)
    {
      if (OnEndCommand != null)
        OnEndCommand();
      // Ends whichever run is current; with none open, for example a second end after all runs
      // finished, nothing is recorded.
      if (_curCommandInfo == null)
        return;

      _commandStats.Add(_curCommandInfo);
      _commandStack.Add(_curCommandInfo.CommandName);

      if (GcCollect) //4.1 версия упала поэтому сделан флag
        CollectGc();


      // Each stays -1 if its read below throws, and -1 then flows into the run and its aggregate
      // totals.
      long managedMem = -1;
      long unmanagedMem = -1;
      try
      {
        // Расчет managed + unmanaged памяти   
        managedMem = ManagedMemoryUsed - _startManagedMem;
        // Example: start at 500 MB working set with 200 MB managed, end at 560 MB with 230 MB
        // managed gives a managed delta of 30 and unmanaged 560 - 230 - 300 = 30 MB.
        unmanagedMem = Environment.WorkingSet - ManagedMemoryUsed - _startUnManagedMem;
        _curCommandInfo.MemoryUsedAfter = Environment.WorkingSet;
        _curCommandInfo.EndTime = DateTime.Now;
      }
      catch (InvalidOperationException) // SECURITY: System.InvalidOperationException: Запрошенное действие отклонено.      
      {
        _curCommandInfo.MemoryUsedAfter = GC.GetTotalMemory(false);
      }

      // Order matters: totals and counters are filled, then the finished run is logged, and only
      // then ResetCurInfo switches to the outer run, so the log sees the ended run.
      FillAvCommandInfo(managedMem, unmanagedMem);

      FillCustomTypeRefCountersOnEndCommand();

      UserExperienceService.Log(_curCommandInfo, true);


      ResetCurInfo();

      CheckMemory();

    }


    private static void ResetCurInfo()
    {
      if (_curCommands.Count == 0)
      {
        _curCommandInfo = null; 
        _curCommandDiagnosticInfo = null;
        return;
      }

      _curCommandInfo = _curCommands[_curCommands.Count - 1];
      _curCommands.RemoveAt(_curCommands.Count - 1);
      // This lookup cannot miss, since SelectCurInfo created the aggregate when this run started.
      _curCommandDiagnosticInfo = _commandDiagnosticInfo[_curCommandInfo.CommandName];
    }


    private static void FillAvCommandInfo(long managedMem, long unmanagedMem)
    {
      // Adds this run's MemoryUsed to the running total; managed and unmanaged deltas are summed
      // the same way below.
      _curCommandDiagnosticInfo.TotalMemoryUsed += _curCommandInfo.MemoryUsed;

      _curCommandInfo.ManagedMemoryUsed = managedMem;
      _curCommandInfo.UnManagedMemoryUsed = unmanagedMem;


      _curCommandDiagnosticInfo.ManagedMemoryUsed += _curCommandInfo.ManagedMemoryUsed;
      _curCommandDiagnosticInfo.UnManagedMemoryUsed += _curCommandInfo.UnManagedMemoryUsed;


      if (_curCommandInfo.MemoryUsed > _curCommandDiagnosticInfo.MaxMemoryUsed)
      {
        _curCommandDiagnosticInfo.MaxMemoryUsed = _curCommandInfo.MemoryUsed;
      }
      if (_curCommandInfo.MemoryUsed < _curCommandDiagnosticInfo.MinMemoryUsed)
      {
        _curCommandDiagnosticInfo.MinMemoryUsed = _curCommandInfo.MemoryUsed;
      }
    }


    private static void FillCustomTypeRefCountersOnEndCommand()
    {
      foreach (var type in CustomTypesRefs)
      {
        CommandDiagnosticInfo.CustomTypeRefCounter customTypeRefCounter;
        CommandDiagnosticInfo.CustomTypeRefCounter avCustomTypeRefCounter;

        if (_curCommandInfo.CustomTypeRefCounters.TryGetValue(type, out customTypeRefCounter))
        {
          customTypeRefCounter.After = RefsCount(type);


          // The aggregate's After is a running sum of each run's Used, not a live count.
          if (_curCommandDiagnosticInfo.CustomTypeRefCounters.TryGetValue(type, out avCustomTypeRefCounter))
            avCustomTypeRefCounter.After += customTypeRefCounter.Used;

        }
      }
    }

    /// <summary>
    /// Проверка достаточно ли свободной памяти для запуска CC.
    /// </summary>
    public static bool MemoryEnough()
    {
      try
      {
        // Probes whether one ninth of the working set, in megabytes, can still be reserved: a 900
        // MB working set asks for 100 MB. InsufficientMemoryException means not enough; disposing
        // releases the reservation at once.
        using (MemoryFailPoint mfp = new System.Runtime.MemoryFailPoint((int)(Environment.WorkingSet / 9 / 1024 / 1024)))
        {
          return true;
        }
      }
      catch (InsufficientMemoryException)
      {
        return false;
      }
    }

    private static void CheckMemory()
    {
      if (!MemoryEnough())
        ProcessOutOfMemory();
    }




    /// <summary>
    ///   Объект записывается в базу.
    /// </summary>
    public static void WoObjectCreated()
    {
      // Counters hit both the run and its aggregate; outside any command both are null and the
      // event goes uncounted.
      if (_curCommandInfo != null)
      {
        _curCommandInfo.WoObjectCreated++;
      }
      if (_curCommandDiagnosticInfo != null)
      {
        _curCommandDiagnosticInfo.WoObjectCreated++;
      }
    }

    /// <summary>
    ///   Запись удалена из базы.
    /// </summary>
    public static void WoObjectDeleted()
    {
      if (_curCommandInfo != null)
      {
        _curCommandInfo.WoObjectDeleted++;
      }
      if (_curCommandDiagnosticInfo != null)
      {
        _curCommandDiagnosticInfo.WoObjectDeleted++;
      }
    }

    /// <summary>
    ///   Объект записывается в графику.
    /// </summary>
    public static void DoObjectCreated()
    {
      if (_curCommandInfo != null)
      {
        _curCommandInfo.DoObjectCreated++;
      }
      if (_curCommandDiagnosticInfo != null)
      {
        _curCommandDiagnosticInfo.DoObjectCreated++;
      }
    }

    /// <summary>
    ///   Графический объект удален.
    /// </summary>
    public static void DoObjectDeleted()
    {
      if (_curCommandInfo != null)
      {
        _curCommandInfo.DoObjectDeleted++;
      }
      if (_curCommandDiagnosticInfo != null)
      {
        _curCommandDiagnosticInfo.DoObjectDeleted++;
      }
    }

    #endregion

    public static ObservableCollection<CommandAverageDiagnosticInfo> CommandAverageStats
    {
      get
      {
        // Builds a fresh collection on each read, so it does not follow later changes to the
        // aggregates.
        ObservableCollection<CommandAverageDiagnosticInfo> commandAverageStats = new ObservableCollection<CommandAverageDiagnosticInfo>();
        foreach (var cmdAveareInfo in _commandDiagnosticInfo)
        {
          commandAverageStats.Add(cmdAveareInfo.Value);
        }
        return commandAverageStats;
      }
    }

    /// <summary>
    /// Нашел ошибку:
    /// System.InvalidOperationException was unhandled
    ///   Message=Instance 'progLive#1' does not exist in the specified Category.
    /// </summary>
    private static string GetInstanceNameForProcess(int instanceCount, Process p)
    {
      // Tries the counter instance name, suffixed #n for n above 0, and polls its Process ID value
      // every 15 ms until non-zero; the name is returned only if that value equals the process id,
      // otherwise null.
      string instanceName = Path.GetFileNameWithoutExtension(p.MainModule.FileName);
      if (instanceCount > 0)
        instanceName = instanceName + "#" + instanceCount;
      using (var pc = new PerformanceCounter(".NET CLR Memory", "Process ID", instanceName, true))
      {
        long value = 0;
        try
        {
          for (;;)
          {
            value = pc.NextSample().RawValue;
            if (value > 0)
              break;
            Thread.Sleep(15);
          }
        }
        catch (InvalidOperationException)
        {
          //не удалось собрать статистику по ошибке своему файерволу
        }
        return (value == p.Id) ? instanceName : null;
      }
    }

    internal static string GetStackInfo()
    {
      StringBuilder sb = new StringBuilder();
      foreach (var commandInfo in DiagnosticsService.CommandStats)
      {
        sb.AppendLine(commandInfo.ToString());
      }
      sb.AppendLine();
      sb.AppendLine(GetStatsString());
      return sb.ToString();
    }

    /// <summary>
    /// Можно ли рабоатть в 3ГБ режиме?
    /// </summary>
    public static bool Is3GSupportOn
    {
      get
      {
        if (Environment.Is64BitOperatingSystem) return true;

        // On 32-bit systems support counts as on only once managed plus unmanaged use reaches 1400
        // MB: 1500 MB gives true, 1000 MB gives false.
        var i = (ManagedMemoryUsed + UnManagedMemoryUsed) / 1024 / 1024;
        // Почему 1400? Если запустить отладчик, то сразу получим 600Мбайт. Поэтому ставим планку повыше.
        if (i < 1400D) return false;
        return true;
      }
    }

    public static string GetStatsString()
    {
      return String.Format("Всего использовано памяти: managed : {0} мб, unmanaged : {1} мб{2}Время с момента запуска: {3}",
        Math.Round(ManagedMemoryUsed / 1024.0 / 1024.0, 2),
        Math.Round(UnManagedMemoryUsed / 1024.0 / 1024.0, 2),
        Environment.NewLine,
        (DateTime.Now - DiagnosticsService.StartTime).Duration());
    }

    private static string GetManagedPerformanceCounterInstanceName(Process p)
    {
      // Tries suffixes 0 to 9 and returns the first instance matching the process, or null.
      for (var i = 0; i < 10; i++)
      {
        var result = GetInstanceNameForProcess(i, p);
        if (result != null)
        {
          return result;
        }
      }
      return null;
    }

    /// <summary>
    /// Weak references per type, created with trackResurrection false, so tracking never keeps an
    /// object alive.
    /// </summary>
    private static readonly Dictionary<Type, List<WeakReference>> References = new Dictionary<Type, List<WeakReference>>();
    public static void AddRef(object obj, Type type)
    {
      List<WeakReference> refer;
      if (!References.TryGetValue(type, out refer))
      {
        refer = new List<WeakReference>();
        References.Add(type, refer);
      }
      refer.Add(new WeakReference(obj, false));
    }

    public static int RefsCount(Type type)
    {
      List<WeakReference> refs;
      if (!References.TryGetValue(type, out refs))
        return 0;
      // Pruning here keeps each list free of dead entries, so the count is of live objects at the
      // time of the call.
      refs.RemoveAll(r => !r.IsAlive);

      return refs.Count;
    }
    
    public static List<KeyValuePair<Type, int>> AllRefsCount
    {
      get
      {
        return References.Keys.Select(refType => new { refType, count = RefsCount(refType) }).Where(a => a.count != 0).Select(a => new KeyValuePair<Type, int>(a.refType, a.count)).ToList();
      }
    }

    public static void ClearRefs()
    {
      References.Clear();
    }

    public static void AddRef(object obj)
    {
      // Files obj under its runtime type, so a subclass instance is counted under its own type,
      // not a base type.
      AddRef(obj, obj.GetType());
    }
  }

  /// <summary>
  /// Starts a command on construction and ends it once through EndCommand or Dispose, so a using
  /// block brackets the command.
  /// </summary>
  public class CommandStart : IDisposable
  {
    public string CommandName { get { return _commandName; } }

    private string _commandName;
    private bool _disposed = false;
    public CommandStart(string commandName)
    {
      _commandName = commandName;
      DiagnosticsService.StartCommand(_commandName);
    }

    public void EndCommand()
    {

      // Repeated ends are ignored, so calling EndCommand and then leaving a using block ends the
      // command only once.
      if (!_disposed)
      {
        DiagnosticsService.EndCommand(_commandName);
        _disposed = true;
      }
    }

    void IDisposable.Dispose()
    {
      EndCommand();
    }
  };
}
