/*
 * A named set of utility units held as children. It offers their names, a newline-joined summary
 * that is rebuilt on each save, and report objects gathered from the units. All four
 * IStructureCompose editing checks return false. DbId reads -1 and ignores writes, and IsSpec is
 * always true. Virtual methods let a derived type supply its utility types and catalogue table.
 */
using System;
using System.Collections.Generic;
using Galmeria.Data;
using Galmeria.Kit;
using Galmeria.Reflection;
using Galmeria.Studio;
using Galmeria.Studio.DataBase;

namespace Galmeria.Acad
{

	/// <summary>
	/// Класс предназначен для комплектаций
	/// устройств, электрооборудования.
	/// Содержит в себе общую логическую часть
	/// них.
	/// </summary>
    public class AcadUtilitySet : AcadData, IStructureCompose, IDbSpecificationObject, IDbIdProvider
	{

		public const int version = 2;
	    private string _name = "Комплектация";
		private string _utilityString = "";
        private double _specCount = 1;

		

        /// <summary>
        /// The summary is rebuilt here, so the stored UtilityString matches the children at save
        /// time.
        /// </summary>
        protected override void OnSave()
	    {
            RefreshUtilitiesLabel();
	    }

		#region Properties
		[UgoProperty]
		public string Name
		{
			get
			{
				return this._name;
			}
			set
			{
				this._name = value;
				// The title always follows the name.
				TitleName = value;
			}
		}

		/// <summary>
		/// Возвращает список имен комплектов 
		/// утройств, электроборудования и т.д.
		/// </summary>
		public List<string> UtilityNames
		{
			get
			{
				List<string> utilityNameList = new List<string>();
				foreach (AcadUtilityUnit utilityUnit in this.Utilities)
					utilityNameList.Add(utilityUnit.TitleName);
				return utilityNameList;
			}
		}

		/// <summary>
		/// Возвращает список комплектов 
		/// утройств, электроборудования и т.д.
		/// </summary>
		public List<AcadUtilityUnit> Utilities
		{
			get
			{
				// Children are fetched anew on each call, so the list reflects the current
				// content.
				return this.GetChildren<AcadUtilityUnit>(typeof (AcadUtilityUnit));
			}
		}

		[UgoProperty]
		public string UtilityString
		{
			get {return this._utilityString;}
			set {this._utilityString = value;}
		}

        bool IStructureCompose.IsCanAddToObj
        {
            get { return false; }
        }

	    bool IStructureCompose.IsCanRemoveObj
	    {
	        get { return false; }
	    }

	    bool IStructureCompose.IsCanUpObj
	    {
	        get { return false; }
	    }

	    bool IStructureCompose.IsCanDownObj
	    {
	        get { return false; }
	    }
		#endregion

		public virtual List<Type> GetUtilityTypes()
		{
			return new List<Type>();
		}

		/// <summary>
		/// The catalogue table of sets of this kind; a subclass names its own.
		/// </summary>
		public virtual Type GetDbUtilitySetType()
		{
			return typeof(DbUtilitySet);
		}
        public override Enum Image
        {
            get { return Images.Folder; }
        }

		/* ===========================Algorithms=========================== */

		/// <summary>
		/// Обновляет текстовое поле-сводку
		/// содержимого группы
		/// </summary>
		public void RefreshUtilitiesLabel()
		{
			List<AcadUtilityUnit> utilityUnits = this.Utilities;
			string result = "";
			// A separator is added only once result is non-empty. Units titled "A", "B" give
			// "A\nB"; titles "" then "B" give "B"; no units give "".
			foreach (AcadUtilityUnit unit in utilityUnits)
			{
				if (!string.IsNullOrEmpty(result))
					result += "\n";
				result += unit.TitleName;
			}
			this._utilityString = result;
		}

		public override string ToString()
		{
			return this.Name;
		}

        #region IReportedObject implementation

        public virtual List<IDbSpecificationObject> ChildReportObjects
        {
            get
            {
                var result = new List<IDbSpecificationObject>();
                foreach (var utility in Utilities)
                {
                    // Only the units' own report objects are flattened in; the set itself is not
                    // added.
                    result.AddRange(utility.ChildReportObjects);
                }
                return result;
            }
        }

        public double SpecCount
        {
            get
            {
                return _specCount;
            }
            set
            {
                _specCount = value;
            }
        }

        public bool IsSpec
        {
            get { return true; }
            // Writes are ignored.
            set { }
        }

        int IDbIdProvider.DbId
        {
            get
            {
                // Always -1, whatever was written.
                return -1;
            }
            set
            {
            }
        }
        #endregion
	}
}
