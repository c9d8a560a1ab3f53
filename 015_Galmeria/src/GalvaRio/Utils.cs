/*
 * Gives static access to a set of platform services, each resolved from CwPlatform.Container by
 * its interface on the first read of its property and cached in a private static field that later
 * reads return. Every property follows this pattern, so the container must have the interface
 * registered before any caller first touches that property. A resolution that yields null leaves
 * the field null, so the next read goes back to the container.
 */
using System.ComponentModel;
using Galmeria.Utils;
using Galmeria.Studio.Forms;
using Galmeria.Studio;
using Galmeria.Acad;
using Unity;
   
namespace GalvaRio
{
  /// <summary>
  /// Holds no instance state; every member is static, so all callers share one cached instance per
  /// service.
  /// </summary>
  public class Utils
  {

    /// <summary>
    /// Null until MainWindow is first read; after that it holds the resolved instance, and nothing
    /// here resets it.
    /// </summary>
    private static Galmeria.Utils.IBvMainWindow _mainWindow;

    public static Galmeria.Utils.IBvMainWindow MainWindow
    {
      get
      {
        if (_mainWindow == null)
        {
          _mainWindow = CwPlatform.Container.Resolve<Galmeria.Utils.IBvMainWindow>();
        }
        return _mainWindow;
      }
    }

    private static Galmeria.Utils.IBvMessageBox _messageBox;

    public static Galmeria.Utils.IBvMessageBox MessageBox
    {
      get
      {
        if (_messageBox == null)
        {
          _messageBox = CwPlatform.Container.Resolve<Galmeria.Utils.IBvMessageBox>();
        }
        return _messageBox;
      }
    }

    private static Galmeria.Utils.IBvFileDialog _fileDialog;

    public static Galmeria.Utils.IBvFileDialog FileDialog
    {
      get
      {
        // Same lazy caching as the other properties, written with the null-coalescing operator:
        // the assignment on the right runs only while _fileDialog is null.
        return _fileDialog ?? (_fileDialog = CwPlatform.Container.Resolve<Galmeria.Utils.IBvFileDialog>());
      }
    }

    private static Galmeria.Utils.IBvDiagnosticsService _diagnosticsService;

    public static Galmeria.Utils.IBvDiagnosticsService DiagnosticsService
    {
      get
      {
        if (_diagnosticsService == null)
        {
          _diagnosticsService = CwPlatform.Container.Resolve<Galmeria.Utils.IBvDiagnosticsService>();
        }
        return _diagnosticsService;
      }
    }

    private static Galmeria.Utils.IBvUnitTestService _unitTestService;

    public static Galmeria.Utils.IBvUnitTestService UnitTest
    {
      get
      {
        if (_unitTestService == null)
        {
          _unitTestService = CwPlatform.Container.Resolve<Galmeria.Utils.IBvUnitTestService>();
        }
        return _unitTestService;
      }
    }

    private static Galmeria.Utils.IBvUpdateChecker _updater;

    public static Galmeria.Utils.IBvUpdateChecker Updater
    {
      get
      {
        if (_updater == null)
        {
          // Resolved on first use only, so a registration changed in the container afterwards is
          // not seen through this property.
          _updater = CwPlatform.Container.Resolve<Galmeria.Utils.IBvUpdateChecker>();
        }
        return _updater;
      }
    }

    private static Galmeria.Utils.ICwSystemColors _systemColors;

    public static Galmeria.Utils.ICwSystemColors SystemColors
    {
      get
      {
        if (_systemColors == null)
        {
          _systemColors = CwPlatform.Container.Resolve<Galmeria.Utils.ICwSystemColors>();
        }
        return _systemColors;
      }
    }

    private static Galmeria.Utils.IBvCursor _cursor;

    public static Galmeria.Utils.IBvCursor Cursor
    {
      get
      {
        if (_cursor == null)
        {
          _cursor = CwPlatform.Container.Resolve<Galmeria.Utils.IBvCursor>();
        }
        return _cursor;
      }
    }

    /// <summary>
    /// Caches the factory rather than a progress display, so every read returns the same factory
    /// object.
    /// </summary>
    private static IProgressShowerFactory _progressShower;

    public static IProgressShowerFactory ProgressShower
    {
      get
      {
        if (_progressShower == null)
        {
          _progressShower = CwPlatform.Container.Resolve<IProgressShowerFactory>();
        }
        return _progressShower;
      }
    }

    private static ICadCommandChecker _commandChecker;

    public static ICadCommandChecker CadCommandChecker
    {
      get
      {
        if (_commandChecker == null)
        {
          _commandChecker = CwPlatform.Container.Resolve<ICadCommandChecker>();
        }
        return _commandChecker;
      }
    }
  }

}
