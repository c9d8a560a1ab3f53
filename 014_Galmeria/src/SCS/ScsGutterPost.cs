/*
 * A drawing node for a tray mount point that links itself to a mount-system database record
 * through the trace it belongs to. LinkToMountSystem follows the node graph from this object to
 * its first net. If that net is a trace whose canal is a gutter canal, it stores the canal's DbId
 * in DbMsId. The read-only canal properties and the property-grid image are all taken from the
 * DbGcMountSystem record found by that id. The link is refreshed each time the property page is
 * about to be shown. For specification the node always counts as one item, reports no database id,
 * and cannot be rearranged in the structure view.
 */
using System;
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.Data;
using Galmeria.Reflection;
using Galmeria.SCS;
using Galmeria.Studio.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Media;


namespace Galmeria.SCS
{
    [Galmeria.CAE.SpecTableRoot]
    [UgoType(2073, IsShowInPropPage = false, Text = "Узел крепления лотка", Version = version)]
    public class ScsGutterPost : AcadNode, IDbSpecificationObject, IDbIdProvider, ICaePersonalUtilitySet, ICustomPropetyPage, IPropertyGridImageProvider, IStructureCompose
    {
        /// <summary>
        /// Used as the Version in the UgoType attribute on this class.
        /// </summary>
        public const int version = 7;
        /// <summary>
        /// -1 means no mount system is linked; MountSystem returns null in that case.
        /// </summary>
        private int _dbMsId = -1;

        public ScsGutterPost()
		{
			TitleName = "Узел крепления лотка";
		}

		public override void OnSave(IWsWoWrapper wo)
		{
			base.OnSave(wo);
            // The tooltip is written during save so that it goes into the saved wrapper along with
            // the base data.
            wo.TooltipString = GetTooltipString();
		}

		public override string GetTooltipString()
        {
			return "Узел крепления лотка";
		}

		protected override void SetDefaultObjectLayer()
		{
			// The layer is looked up by the class name. When no layer is configured, the object
			// keeps whatever layer it already has.
			AcadSystemLayer layerObj = CaeModule.
				SettingsService.LayerSettings.
				GetLayer(typeof(ScsGutterPost).Name);
			if (layerObj == null) return;
			ToolwareModule.LayerService.SetObjectLayer(this, layerObj);
		}
		
		public void LinkToMountSystem()
		{
			// Reset first, so any early return below leaves the node unlinked instead of keeping a
			// stale id.
			DbMsId = -1;

			GlobalId objId = ToolwareModule.AcadServices.GraphIterator.getMainObjectNode(AcId);
			if (objId.IsNull) return;

			GlobalId[] nets, linkedObject;
			ToolwareModule.AcadServices.GraphIterator.getNodeObjects(out nets, out linkedObject, objId);
			if (nets.Length == 0) return;

			// Only the first net is considered; any further nets of the node are ignored.
			ScsTrace workTrace = Net.OpenObject(nets[0]) as ScsTrace;
			if (workTrace == null) return;

			// A trace whose canal is not a gutter canal leaves DbMsId at -1.
			if (workTrace.Canal is ScsGutterCanal) {
				DbMsId = (workTrace.Canal as ScsGutterCanal).DbId;
			}
		}

		#region Properties

		[UgoProperty(DefValue = -1)]
		public int DbMsId
		{
			get
			{
				return _dbMsId;
			}
			set
			{
				_dbMsId = value;
			}
		}
        
		#region Extended properties

		[Property(Text = "Обозначение", Category = "1. Конфигурация КНС", ReadOnly = true),
			PropertyOrder(1)]
		public string CanalMarking
		{
			get
			{
				return MountSystem == null ? "-" : MountSystem.DbName;
			}
		}

		[Property(Text = "Наименование", Category = "1. Конфигурация КНС", ReadOnly = true),
			PropertyOrder(2)]
		public string CanalName
		{
			get
			{
				return MountSystem == null ? "-" : MountSystem.DbNaming;
			}
		}

		[Property(Text = "Описание", Category = "1. Конфигурация КНС", ReadOnly = true),
		DynamicPropertyFilter("IsDbCanal", "True"), PropertyOrder(3)]
		public string CanalDescription
		{
			get
			{
				return MountSystem == null ? "-" : MountSystem.DbDescription;
			}
		}

		public DbGcMountSystem MountSystem
		{
			get
			{
				if (DbMsId == -1)
					return null;

                
				// Queried from the database on every access, so each Canal property read performs
				// its own lookup. An id with no record gives null.
				var dataObj = ToolwareModule.DatabaseProxy.GetDataObject(typeof(DbGcMountSystem), DbMsId);
				if (dataObj != null) {
					return dataObj.Object as DbGcMountSystem;
				}

				return null;
			}
		}

		#endregion

		#endregion

		#region ICaePersonalUtilitySet

		public Type DbUtilityIdType
		{
			get
			{
				// Creates a throwaway instance of PersonalUtilityType only to ask it for its
				// database type. The type needs a parameterless constructor, and null is returned
				// if the instance is not an AcadUtilitySet.
				AcadUtilitySet utSet = Activator.CreateInstance(PersonalUtilityType) as AcadUtilitySet;
				if (utSet != null)
					return utSet.GetDbUtilitySetType();

				return null;
			}
		}

		public virtual Type PersonalUtilityType
		{
			get
			{
				return typeof(ScsGutterUtilitySet);
			}
		}

		public AcadUtilitySet PersonalUtility
		{
			get
			{
				return GetChild<AcadUtilitySet>(typeof(AcadUtilitySet));
			}
		}

		#endregion

		#region IDbSpecificationObject Members

		List<IDbSpecificationObject> IDbSpecificationObject.ChildReportObjects
		{
			get
			{
				return new List<IDbSpecificationObject>();
			}
		}

		/// <summary>
		/// A post is always counted as exactly one item; values assigned to SpecCount are ignored.
		/// </summary>
		double IDbSpecificationObject.SpecCount
		{
			get
			{
				return 1;
			}
			set
			{
			}
		}

		/// <summary>
		/// Always included in the specification; the setter ignores assignments.
		/// </summary>
		public bool IsSpec
		{
			get
			{
				return true;
			}
			set
			{
			}
		}

		#endregion

		#region IDbIdProvider Members

		/// <summary>
		/// Always reports -1 and ignores assignments, so the post carries no database id of its
		/// own; the linked record is reached through DbMsId instead.
		/// </summary>
		int Galmeria.Data.IDbIdProvider.DbId
		{
			get
			{
				return -1;
			}
			set
			{
				
			}
		}

		#endregion

		#region ICustomPropetyPage Members

		void ICustomPropetyPage.SetForm(System.Windows.Forms.Form form)
		{
			//do nothing
		}

		bool ICustomPropetyPage.DoAction()
		{
			//do nothing
			return false;
		}

		bool ICustomPropetyPage.IsOwnPropertyPage()
		{
			return false;
		}

		void ICustomPropetyPage.ShowProprtyPage()
		{
			// do nothing
		}

		/// <summary>
		/// Re-links before the page opens, so the canal fields and image reflect the trace the node
		/// currently belongs to.
		/// </summary>
		void ICustomPropetyPage.BeforShowPropPage()
		{
			LinkToMountSystem();
		}

		void ICustomPropetyPage.AfterShowPropPage()
		{
			// do nothing
		}

		#endregion

		#region IPropertyGridImageProvider Members

		/// <summary>
		/// The image is taken from the linked mount-system record; when there is no link, there is
		/// no image.
		/// </summary>
		ImageSource IPropertyGridImageProvider.PropertyGridImage
		{
			get
			{
				if (MountSystem == null) return null;
				return (MountSystem as IPropertyGridImageProvider).PropertyGridImage;
			}
		}

		string IPropertyGridImageProvider.PropertyGridImagePath
		{
			get
			{
				return string.Empty;
			}
		}

		public event System.EventHandler PropertyGridImageChanged;

		private void InvokePropertyGridImageChanged()
		{
			if (PropertyGridImageChanged != null)
				PropertyGridImageChanged(this, EventArgs.Empty);
		}

		#endregion

        /// <summary>
        /// All four structure flags are false, so nothing can be added to, moved up or down in, or
        /// removed from this node through structure editing.
        /// </summary>
        bool IStructureCompose.IsCanAddToObj
        {
            get { return false; }
        }

        bool IStructureCompose.IsCanDownObj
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




        public override System.Enum Image
        {
            get
            {
                return Galmeria.ObjectLib.WireCommon.Images.CanalMountSystem;
            }
        }
    }
}
