/*
 * Creates Revit schedules and key schedules in a document, names each new view, and returns it
 * wrapped in RevitViewSchedule. The sort/group-field and filter factories are built once in the
 * constructor and exposed for setting up the returned schedules. Schedule creation changes the
 * document, so under the Revit API it has to run inside an open transaction.
 */
#region Usings

using Autodesk.Revit.DB;
using Galmeria.RBim.RPlatform.General;
using Galmeria.RPlatform.Realization.Extensions;

#endregion

namespace Galmeria.RPlatform.Realization.General
{
    /// <summary>
    /// Фабрика спецификаций Revit.
    /// </summary>
    public sealed class RevitViewScheduleFactory : IRevitViewScheduleFactory
    {
        #region c-tor

        /// <summary>
        /// Создает экземпляр класса <see cref="RevitViewScheduleFactory"/>.
        /// </summary>
        public RevitViewScheduleFactory()
        {
            // One instance of each sub-factory is shared by all schedules this factory creates.
            ScheduleFilterFactory = new RevitScheduleFilterFactory();
            ScheduleSortGroupFieldFactory = new RevitScheduleSortGroupFieldFactory();
        }

        #endregion

        #region Inteface Implementation

        /// <summary>
        /// Создает спецификацию.
        /// </summary>
        /// <param name="document">текущий документ.</param>
        /// <param name="categoryId">идентификатор категории элементов спецификации.</param>
        /// <param name="viewName">имя вида.</param>
        /// <returns>новый вид.</returns>
        public IRevitViewSchedule CreateSchedule(IRevitDocument document, RevitElementId categoryId, string viewName)
        {
            Guard.ThrowIf.Argument.IsNull(document, nameof(document));
            Guard.ThrowIf.Argument.IsNull(categoryId, nameof(categoryId));
            Guard.ThrowIf.Argument.IsNull(viewName, nameof(viewName));

            // The document is cast to RevitDocument, so any other IRevitDocument implementation
            // fails here with an InvalidCastException. The platform category id is turned into a
            // Revit ElementId, which Revit uses to choose the category the schedule lists.
            var schedule = ViewSchedule.CreateSchedule(((RevitDocument)document).Document, categoryId.ToRevitId());
            // The name is set after creation, so if Revit rejects the name, the schedule has
            // already been added to the document.
            schedule.Name = viewName;
            return new RevitViewSchedule(schedule);
        }

        /// <summary>
        /// Создает ключ спецификации.
        /// </summary>
        /// <param name="document">текущий документ.</param>
        /// <param name="categoryId">идентификатор категории элементов спецификации.</param>
        /// <param name="viewName">имя ключа спецификации.</param>
        /// <returns>ключ спецификации.</returns>
        public IRevitViewSchedule CreateKeySchedule(IRevitDocument document, RevitElementId categoryId, string viewName)
        {
            Guard.ThrowIf.Argument.IsNull(document, nameof(document));
            Guard.ThrowIf.Argument.IsNull(categoryId, nameof(categoryId));
            Guard.ThrowIf.Argument.IsNull(viewName, nameof(viewName));

            // This takes the same path as CreateSchedule, but asks Revit for a key schedule of the
            // category instead.
            var schedule = ViewSchedule.CreateKeySchedule(((RevitDocument)document).Document, categoryId.ToRevitId());
            schedule.Name = viewName;
            return new RevitViewSchedule(schedule);
        }

        public IRevitScheduleSortGroupFieldFactory ScheduleSortGroupFieldFactory { get; }
        public IRevitScheduleFilterFactory ScheduleFilterFactory { get; }

        #endregion
    }
}
