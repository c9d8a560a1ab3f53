/*
 * Adds a settable Master to an Acad object. The re-listed base interfaces add no members.
 */
using System.ComponentModel;
using Galmeria.Studio.Tree;
using Galmeria.Common.Nets;
using Galmeria.Studio;
using Galmeria.Reflection;
using Galmeria.Studio.DocCore;
using Galmeria.Utils;
using Galmeria.Kit;

namespace Galmeria.Acad {
  public interface IAcadMasterSlaveObject : IAcadObject, Galmeria.Common.Nets.INode, IItemContainerOwner, INotifyPropertyChanged {
    AcadMasterSlaveObject Master{get; set;}
  }
}
