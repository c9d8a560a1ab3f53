/*
 * Base for commands that act on the active plan. Supported checks that the studio's active
 * document holds a Plan, and Enabled defaults to Supported. Target and Plan return that plan only
 * while Enabled, and null otherwise.
 */
using System;
using Galmeria.Studio.Attributes ;
using Galmeria.Studio.Core ;
using Galmeria.Studio.Tree ;
using Galmeria.Studio.Solution ;
using Galmeria.Acad;
using static Galmeria.Acad.ToolwareModule;

namespace Galmeria.CAE
  {
  /// <summary>
  /// Базовый класс для команд над открытым планом
  /// </summary>
  public abstract class PlanCommand : ICommand
    {
    public abstract void Do();

    public virtual bool Supported
      {
      get
        {
        // The cast throws if the active document does not implement IObjectProvider<object>.
        return CaeApplication.Studio.ActiveDocument != null && ((IObjectProvider<object>)CaeApplication.Studio.ActiveDocument).Object is Plan ;
        }
      }
    public virtual bool Enabled
      {
      get { return Supported; }
      }
    public virtual object Target
      {
      get
      {
      return Enabled ? ((IObjectProvider<object>)CaeApplication.Studio.ActiveDocument).Object as Plan : null; 
        }
      // Assignments are ignored; the target always comes from the active document.
      set { }
      }
    public Plan Plan
      {
      get
        {
        return Target as Plan;
        }
      }
    public IDocument Document
      {
      get
        {
        return CaeApplication.Studio.ActiveDocument; 
        }
      }
    }
  }
