/*
 * Types behind the UGO list report: a record whose attributed properties give the report's two
 * columns, a root tree node with fixed text, and checkable child nodes carrying a device id and a
 * description.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Galmeria.CAE.Report;
using Galmeria.Studio.Reflection;
using Galmeria.Studio.Solution;
using Galmeria.Studio.Tree;

namespace Galmeria.CAE.Report.UgoList
{
	#region Описание отчета
	[UgoListTable(Text = "Запись УГО")]
    public sealed class UgoListRecord
    {
        [UgoListField(Text = "Блок УГО")]
        public string UgoName { get; set; }

		[UgoListField(Text = "Описание")]
        public string UgoDescription { get; set; }
    }
	#endregion 

	#region Элемент Устройства
	[ItemSerializable]
    public sealed class UgoListItemRoot : ItemComposite
  	{
        public override string Text
        {
            get { return "Устройства"; }
        }

		public override Enum Image
		{
			get { return Images.ugolistitemroot; }
		}
  	}
    
	/// <summary>
	/// The tree text is the description; DeviceId, Description and IsChecked are marked for
	/// serialization.
	/// </summary>
	[ItemSerializable]
	public sealed class UgoListItem : ItemComposite, ICheckable
    {
        #region ICheckable Members

        bool _isChecked = false;

		[ItemPropertySerializable]
		public Int32 DeviceId { get; set; }

        [ItemPropertySerializable]
        public string Description { get; set; }
		
		public override string Text
		{
			get
			{
				return this.Description;
			}
		}
		
		public override Enum Image
		{
			get { return Images.ugolistitem; }
		}

		[ItemPropertySerializable]
        public bool IsChecked
		{
            get { return _isChecked; }
            // CheckedChanged fires on every assignment, even when the value stays the same.
            set 
            { 
                _isChecked = value;
                if (CheckedChanged != null)
                    CheckedChanged(this, EventArgs.Empty);
            }
		}

		public event EventHandler CheckedChanged;
        #endregion
    }
	#endregion
}
