using Galmeria.Acad;
using System.Collections.Generic;

namespace Galmeria.CAE
{
    /// <summary>
    /// Кабель, который питает данный кабель
    /// </summary>
    internal class ElSupplyCableCashe
    {
        #region Closed Data

        private GlobalId _acId;

        /// <summary>
        /// Список ID проводов, питающих данный кабель
        /// </summary>
        private readonly List<GlobalId> _cableIds = new List<GlobalId>();

        #endregion Closed Data

        /// <summary>
        /// Добавить провод к списку
        /// </summary>
        /// <param name="id"></param>
        public void AppendCable(GlobalId id)
        {
            // Проверяем наличие
            if (_cableIds.Contains(id))
                return;

            _cableIds.Add(id);
        }

        public GlobalId AcId
        {
            get { return _acId; }
            set { _acId = value; }
        }

        /// <summary>
        /// Exposes the list itself, so callers adding directly bypass the duplicate check.
        /// </summary>
        public List<GlobalId> CableIds
        {
            get { return _cableIds; }
        }
    }
}
