/*
 * Holds one contact group of a box: two contact sets (sides A and B), the cable, the cable-return
 * mode, and the property-grid entries that show and pick its connection points. The A/B sides feed
 * GetContacts, and its count drives the title, the category and which return modes are allowed.
 * The connection-point properties only format what the link lookups in the other part of the class
 * return, and picking a point hands off to CreateBoxConnection. "Use together" stores a sibling
 * group's GlobalId and shows that group's title and cable instead of this group's own cable.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing.Design;
using System.Xml.Serialization;
using Galmeria.Acad;
using static Galmeria.Acad.ToolwareModule;
using static Galmeria.CAE.CaeModule;
using Galmeria.CAE;
using Galmeria.Controls.UI;
using Galmeria.Data;
using Galmeria.Design;
using Galmeria.OPS.Box;
using Galmeria.Reflection;
using Galmeria.SCS;
using Galmeria.Studio;
using Galmeria.Studio.Forms;
using Galmeria.Studio.Tree;
using Galmeria.Utils.NetLib;

using Forms = System.Windows.Forms;

namespace Galmeria.OPS.Box
{
	/// <summary>
	/// Группа контактов коробки
	/// </summary>
	[UgoTypeAttribute(5038, Text = "BoxContactGroup", Version = version,
		IsVisibleInUgoEditor = false)]
	[DebuggerDisplay("Label = {TitleName}")]
	public sealed partial class OpsBoxContactGroup : 
		AcadData, 
		IStructureCompose,
		IContainerOwnerCategorized,
		ICustomPropetyPage,
        IPropertyGridImageProvider
   {
	    public const int version = 5;
        private OpsDeviceSelectionTypeEnum _deviceSelectionType;
        private GlobalId _togetherContactGroup;
        #region Constructor
        /// <summary>
        /// Both sides start with empty contact sets and a fresh cord, so AContacts, BContacts and
        /// UsingCord can be dereferenced without null checks, as GetContacts and the connection
        /// code do.
        /// </summary>
        public OpsBoxContactGroup()
		{
			UsingCord = new ScsCord();
			BContacts = new OpsBoxContact();
			AContacts = new OpsBoxContact();
            UseTogether = false;
		    _isMaster = true;
		}
		#endregion

        #region Database properties
        [UgoPropertyAttribute()]
		public OpsBoxContact AContacts
		{
			get;
			set;
		}
		[UgoPropertyAttribute()]
		public OpsBoxContact BContacts
		{
			get;
			set;
        }
		/// <summary>
		/// Returns only the sides that have at least one contact, A before B, so the count is 0, 1
		/// or 2. With A empty and B holding two contacts the result is [B]. UpdateTitle, Category
		/// and BoxCableRoutingPrp branch on this count.
		/// </summary>
		public List<OpsBoxContact> GetContacts()
		{
			List<OpsBoxContact> contacts = new List<OpsBoxContact>();
			if (AContacts.Contacts.Count != 0)
				contacts.Add(AContacts);
			if (BContacts.Contacts.Count != 0)
				contacts.Add(BContacts);
			return contacts;
		}
        #endregion

        #region Пров. межд. группами

        [PropertyOrder(101), Property(Text = "Тип выбора объектов", Category = "2. Подключение")]
        public OpsDeviceSelectionTypeEnum DeviceSelectionType
        {
            get { return _deviceSelectionType; }
            set { _deviceSelectionType = value; }
        }

        [PropertyOrder(102), Property(Text = "Использовать совместно", Category = "2. Подключение")]
        [UgoPropertyAttribute()] public bool UseTogether { get; set; }
        
        [UgoPropertyAttribute()]
        public GlobalId TogetherContactGroup
        {
            get { return _togetherContactGroup; }
            set { _togetherContactGroup = value; }
        }

        [Property(Text = "Использовать совместно с", Category = "2. Подключение", TypeConverter = typeof(ValueListConverter<string>))]
        [DynamicPropertyFilterAttribute("UseTogether", "True")]
        [PropertyOrder(103)]
        public string UseTogetherWith
        {
            // Resolves the stored partner id to its title, giving an empty string when no partner
            // is set or the id does not open as a contact group.
            get
            {
                if (TogetherContactGroup.IsNull)
                    return string.Empty;
                OpsBoxContactGroup cg = Net.OpenObject(TogetherContactGroup) as OpsBoxContactGroup;
                if (cg == null)
                    return string.Empty;
                return cg.TitleName;
            }
            // The chosen title is looked up in the cache filled by UseTogetherWithValues, so the
            // value list must be read before a value is set. An unknown title leaves the partner
            // id unchanged. The cache is cleared either way.
            set
            {
                if (TogetherContactGroups.ContainsKey(value))
                    TogetherContactGroup = TogetherContactGroups[value].AcId;
                TogetherContactGroups.Clear();
            }
        }
        /// <summary>
        /// Maps titles to candidate partner groups, between building the value list and applying
        /// the user's choice.
        /// </summary>
        private Dictionary<string, OpsBoxContactGroup> TogetherContactGroups
        {
            get { return _togetherContactGroups.Value; }
        }
        private readonly ClearableEmpty<Dictionary<string, OpsBoxContactGroup>> _togetherContactGroups = new ClearableEmpty<Dictionary<string, OpsBoxContactGroup>>();
        public List<string> UseTogetherWithValues
        {
            // Rebuilds the cache from sibling groups in the same parent box whose connected Device
            // has the same MainAcadNodeOwner as this group's Device, skipping this group. It
            // returns an empty list when the parent is not a box or nothing is connected. Titles
            // must be unique among the candidates, since Dictionary.Add throws on a repeated key.
            get
            {
                TogetherContactGroups.Clear();

                OpsBox box = ParentObject as OpsBox;
                if (box == null || Device == null)
                    return new List<string>(TogetherContactGroups.Keys);

                IAcadObject deviceNode = Device.MainAcadNodeOwner;

                foreach (OpsBoxContactGroup cg in box.GetChildren<OpsBoxContactGroup>(typeof(OpsBoxContactGroup)))
                {
                    if (cg.Device != null && cg != this && cg.Device.MainAcadNodeOwner == deviceNode)
                        TogetherContactGroups.Add(cg.TitleName, cg);
                }

                return new List<string>(TogetherContactGroups.Keys);
            }
        }
        #endregion
        #region Используемый кабель


        [UgoPropertyAttribute()]
        [Editor(typeof(DbEditorNewObject), typeof(UITypeEditor))]
        [PropertyOrder(104), DynamicPropertyFilterAttribute("UseTogether", "False")]
        [Property(Text = "Используемый кабель", Category = "2. Подключение")]
        public ScsCord UsingCord { get; set; }

        #endregion

        #region Кабель внутри

        [Property(Text = "Используемый кабель", Category = "2. Подключение", ReadOnly = true)]
        [PropertyOrder(104), DynamicPropertyFilterAttribute("UseTogether", "True")]
        public string UsingCordTogether
        {
            // Read-only view of the partner's cable name, shown in place of UsingCord when
            // UseTogether is true. It is empty without a partner and "Не задан" when the partner
            // id no longer opens as a contact group. Assignments are ignored.
            get
            {
                if (TogetherContactGroup.IsNull)
                    return string.Empty;
                
                OpsBoxContactGroup cg = Net.OpenObject(TogetherContactGroup) as OpsBoxContactGroup;
                if (cg == null)
                    return "Не задан";
                
                return cg.UsingCord.Db.DbName;
            }
            set
            {
            }
        }

        #endregion

		#region Возврат кабеля
		[PropertyOrder(105), Property(Text = "Возврат кабеля", Category = "2. Подключение")]
		public OpsBoxCableRoutingEnum BoxCableRoutingPrp
		{
			get
			{
				return BoxCableRouting;
			}
			set
			{
                // WITHOUT_RETURN is refused while both sides have contacts. A real switch to
                // WITHOUT_RETURN first deletes the existing return link, because that mode has no
                // return point.
                if (GetContacts().Count == 2 && value == OpsBoxCableRoutingEnum.WITHOUT_RETURN)
                    return;
                
                if (value != BoxCableRouting && value == OpsBoxCableRoutingEnum.WITHOUT_RETURN)
                {
                    DeleteBoxConnection(true);
                }

				// Goes through BoxCableRouting so the title is rebuilt; the parent box's picture
				// is then refreshed.
				BoxCableRouting = value;
                OpsBox box = ParentObject as OpsBox;
                if (box != null)
                    box.UpdateImage();
            }
		}

		private OpsBoxCableRoutingEnum _boxCableRouting;
		[UgoPropertyAttribute()]
		public OpsBoxCableRoutingEnum BoxCableRouting
		{
			get
			{
				return _boxCableRouting;
			}
			// The title text depends on the routing mode, so every assignment recomputes it.
			set
			{
				_boxCableRouting = value;
				UpdateTitle();
			}
		}

		[Property(Visible = false)]
		public bool ShowDevice
		{
			// Hides the connection-point entry (DevicePrp) when the cable is routed as
			// RETURN_CABLE.
			get
			{
				if (BoxCableRouting == OpsBoxCableRoutingEnum.RETURN_CABLE)
					return false;
				return true;
			}
		}
		#endregion
		#region Точка подключения

        [PropertyOrder(104), Property(Text = "Точка подключения", Category = "2. Подключение", EditorType = typeof(SelectObjectEditor))]
		[DynamicPropertyFilterAttribute("ShowDevice", "True")]
		public string DevicePrp
		{
			get
			{
			    return GetConnectedObjectStr(false);
			}
			set
			{
			}
		}

		/// <summary>
		/// Starts picking the non-return connection point, then redraws the parent box. The empty
		/// string keeps the displayed text unchanged, since DevicePrp is always read back from the
		/// links.
		/// </summary>
		public object SelectDevicePrp()
		{
            CreateBoxConnection(false);

            OpsBox box = ParentObject as OpsBox;
            if (box != null)
                box.UpdateImage();
		    return string.Empty;
		}

        /// <summary>
        /// The object under which the non-return link was created. The setter is a no-op, so
        /// connections change only through AddConnection and DeleteBoxConnection.
        /// </summary>
        public IAcadObject Device
        {
            get { return GetConnectedObject(false); }
            set {}
        }
        #endregion
		#region Точка подключения возврата

		[Property(Visible = false)]
		public bool ShowReturnDevice
		{
			// The return entry is hidden when the forward target is another contact group, because
			// group-to-group connections use only non-return links, and also when the mode is
			// WITHOUT_RETURN.
			get
			{
				IAcadObject iAcadObject = Device;
				if (iAcadObject is OpsBoxContactGroup)
					return false; 
				if (BoxCableRouting == OpsBoxCableRoutingEnum.WITHOUT_RETURN)
					return false;
				return true;
			}
		}
		
        [DynamicPropertyFilterAttribute("ShowReturnDevice", "True")]
        [PropertyOrderAttribute(105), Property(Text = "Точка подключения возврата", Category = "2. Подключение", EditorType = typeof(SelectObjectEditor))]
        public string DeviceReturnPrp 
        {
            get
            {
                return GetConnectedObjectStr(true);
            }
            set
            {
            }
        }

        /// <summary>
        /// Same as SelectDevicePrp but for the return link, and without redrawing the box here.
        /// </summary>
        public object SelectDeviceReturnPrp()
        {
            CreateBoxConnection(true);
            return string.Empty;
        }

        public IAcadObject DeviceReturn
        {
            get { return GetConnectedObject(true); }
            set {}
        }
        #endregion
    }
}
