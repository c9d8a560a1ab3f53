/*
 * Holds one cable choice for editing in a property grid: a marking text, a cord chosen through a
 * database editor, and a cable count. The Reflection.Property attributes group all three under one
 * category.
 */
using System.Drawing.Design;
using Galmeria.Acad;
using Galmeria.Reflection;
using System.ComponentModel;
using Galmeria.Data;
namespace Galmeria.SCS
{
    public class CabelRecord
    {
        #region Fields
        private string _usingCordMark = "КМ";
        private ICord _cord;

        private int _cabelCount = 1;
        #endregion

        /// <summary>
        /// Loading is forwarded to the cord cast to AcadObject, so UsingCord must hold an
        /// AcadObject that implements ICord before this is called.
        /// </summary>
        public void Load()
        {
            (_cord as AcadObject).Load();
        }

        [Reflection.Property(Text = "Маркировка кабеля", Category = "Используемый кабель", ReadOnly = false)]
        public string UsingCordMark
        {
            get { return _usingCordMark; }
            set { _usingCordMark = value; }
        }


        [Editor(typeof(DbEditorNewObject), typeof(UITypeEditor))]
        [Reflection.Property(Text = "Используемый кабель:", Category = "Используемый кабель", ReadOnly = false)]
        public ICord UsingCord
        {
            get { return _cord; }
            set { _cord = value; }
        }


        [Reflection.Property(Text = "Число кабелей:", Category = "Используемый кабель", ReadOnly = false)]
        public int CabelCount
        {
            get { return _cabelCount; }
            set { _cabelCount = value; }
        }

        /// <summary>
        /// Returns a fixed label instead of the cord data, so every record displays the same text
        /// wherever ToString is used.
        /// </summary>
        public override string ToString()
        {
            return "Кабель:";
        }
    }
}
