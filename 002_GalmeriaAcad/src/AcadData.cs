/*
 * Defines a serializable data object that writes itself through its net's SaveDoObject under its
 * AcId. When it has no Net, it uses a net from AcadNet.NewNet instead. Save and SaveMe differ only
 * in the flag they pass to SaveDoObject (true for Save, false for SaveMe), and both run the OnSave
 * hook first. Open reads the object back by id, attaches the id and calls Load.
 */
using System;

namespace Galmeria.Acad
{
    [Serializable]
    public class AcadData : AcadMasterSlaveObject
    {
        #region Версия
        /// <summary>
        /// Hides the base version constant with this type's own value.
        /// </summary>
        public new const int version = 2;
        #endregion

        #region Установка AcId

        public void Attach(GlobalId id)
        {
            AcId = id;
        }

        #endregion

        #region OnSave virtual

        protected virtual void OnSave()
        {
        }

        #endregion

        #region Save ovveride

        public override void Save()
        {
            // Runs before writing so a subclass can update its fields in time for them to be
            // saved.
            OnSave();

            if (Net == null)
            {
                // The net created here is not stored in Net, so each save without a net uses a
                // fresh one.
                AcadNet net = AcadNet.NewNet();
                net.SaveDoObject(AcId, this, true);
            }
            else
            {
                Net.SaveDoObject(AcId, this, true);
            }
        }
        #endregion

        #region Load override
        public override void Load()
        {
        }
        #endregion

        #region SaveMe ovveride

        public override void SaveMe()
        {
            OnSave();

            if (Net == null)
            {
                AcadNet net = AcadNet.NewNet();
                net.SaveDoObject(AcId, this, false);
            }
            else
            {
                Net.SaveDoObject(AcId, this, false);
            }
        }

        #endregion

        #region internal static AcadData Open(GlobalId id, AcadNet acadNet)
        // метод открытия данных
        internal static AcadData Open(GlobalId id, AcadNet acadNet)
        {
            AcadData data = acadNet.LoadDoObject(id);
            // Returns null when the net holds no object for the id, and then neither Attach nor
            // Load runs.
            if (data == null) return null;
            // загрузим самого себя
            data.Attach(id);
            data.Load();

            return data;
        }
        #endregion


        #region ToString Override
        public override string ToString()
        {
            return "DATA";
        }

        #endregion
    }

    #region AcadDataEnabler

    /// <summary>
    /// A concrete subclass that adds no members and is visible only inside the assembly.
    /// </summary>
    class AcadDataEnabler : AcadData
    {
    }

    #endregion

}
