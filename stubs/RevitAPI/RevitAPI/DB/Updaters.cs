// Stand-in for Autodesk Revit's RevitAPI.dll (Revit cannot run here): the updater registry. Only the members the Revit line calls.
// Updaters and their triggers are kept in memory; nothing fires them (a test or host calls IUpdater.Execute itself).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class ChangeType
    {
        internal static ChangeType Any { get; } = new ChangeType();

        private ChangeType()
        {
        }
    }

    public class ElementIsElementTypeFilter : ElementQuickFilter
    {
        private readonly bool _inverted;

        public ElementIsElementTypeFilter(bool inverted)
        {
            _inverted = inverted;
        }

        internal override bool Passes(Element element) => element is ElementType != _inverted;
    }

    public static class UpdaterRegistry
    {
        private static readonly List<IUpdater> Updaters = new List<IUpdater>();
        private static readonly List<Tuple<UpdaterId, ElementFilter, ChangeType>> Triggers = new List<Tuple<UpdaterId, ElementFilter, ChangeType>>();

        /// <summary>Stand-in: the updaters registered so far.</summary>
        public static IReadOnlyList<IUpdater> RegisteredUpdaters => Updaters.ToList();

        public static void RegisterUpdater(IUpdater updater)
        {
            if (IsUpdaterRegistered(updater.GetUpdaterId()))
            {
                throw new Exceptions.ArgumentException("The updater is already registered.");
            }
            Updaters.Add(updater);
        }

        public static bool IsUpdaterRegistered(UpdaterId id) => Updaters.Any(u => u.GetUpdaterId().Guid == id.Guid);

        public static void UnregisterUpdater(UpdaterId id)
        {
            Updaters.RemoveAll(u => u.GetUpdaterId().Guid == id.Guid);
            Triggers.RemoveAll(t => t.Item1.Guid == id.Guid);
        }

        public static void AddTrigger(UpdaterId id, ElementFilter filter, ChangeType change)
        {
            if (!IsUpdaterRegistered(id))
            {
                throw new Exceptions.ArgumentException("The updater is not registered.");
            }
            Triggers.Add(Tuple.Create(id, filter, change));
        }
    }
}
