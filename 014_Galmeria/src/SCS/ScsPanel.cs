/*
 * Models a panel that sits in a ScsShellDistr and occupies a run of slots. The run starts at
 * SlotNumberSerializer and spans Db.SlotSize slots. The title reads "(slot range) name", rebuilt
 * either directly or, for markable panels with auto-marking on, through CaeModule.MarkableService
 * and the ILabeledObject.Marking setter. Context-menu commands shift this panel and the panels
 * after it in the shell's PanelList. Other commands create a new panel from the database and make
 * room for it by repeated DownAll calls. A DbUtilitySet is lazily loaded from _dbUtilityId, and
 * text color comes from a static resolver shared by all panels.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.Data;
using Galmeria.Data.UI;
using Galmeria.Platform;
using Galmeria.Reflection;
using Galmeria.SCS.DbObjects;
using Galmeria.SCS.Utility;
using Galmeria.Studio.Tree;
using Galmeria.Utils;
using Galmeria.Utils.NetLib;
using GalvaRio;
using static GalvaRio.Utils;

namespace Galmeria.SCS
{
   [ Serializable]
   public class ScsPanel : AcadData, IDbSpecificationObject, IDbIdProvider, IStructureCompose, ILabeledObject, ICaeStandartUtilitySet, ICaePersonalUtilitySet, IContainerMenuItemsProvider
   {
      public const int version = 10;
      /// <summary>
      /// -1 marks a panel not yet bound to a database record.
      /// </summary>
      private int _DbId = -1;
      private bool _IsSpec = true;
      [SpecField( Text = "Привязка к БД" )]
      public DbScsPanel Db { get { return DbRef as DbScsPanel; } }
      private string _descName = "Панель";
      private int _slotNumber;
      private int _panelIndex;
      private double _specCount = 1;

      private string _panelMarking;
      /// <summary>
      /// Left false here; subclasses such as ScsOrganaizerPanel set it, and it gates every
      /// marking-service call below.
      /// </summary>
      protected bool _isMarkablePanel;
      
      
      /// <summary>
      /// Cache for DbUtility; it is filled lazily and cleared whenever DbUtilityId changes.
      /// </summary>
      private ClearableSetNull<DbUtilitySet> _dbUtility = new ClearableSetNull<DbUtilitySet>( null );
      private int _dbUtilityId = -1;
      /// <summary>
      /// Stored default only; IsDoMarking reports false for non-markable panels regardless of this
      /// value.
      /// </summary>
      private bool _isDoMarking = true;

      public ScsPanel()
      {
         _isMaster = true;
         _isSlave = true;
         _isRemaningContent = false;
      }
      protected override string ContentNameDefault
      {
         get{return "Панель";}
      }

		[Markable("Привязка к БД")]
      public string Name
      {
         // Requires DbRef to be a DbScsPanel, since Db is null otherwise.
         get { return Db.DbName; }
      }
      [Markable( "Производитель" )]
      public string Manufacturer
      {
         get { return Db.Manufacturer; }
      }

         [UgoProperty]
      public int DbId
      {
         get { return _DbId; }
         // Storing the id alone is enough for plain panels; markable panels with auto-marking are
         // re-marked right away.
         set
         {
            _DbId = value;
            if ( _isMarkablePanel && IsDoMarking)
               CaeModule.MarkableService.MarkObject( this );
         }
      }
      protected override int GetDbId()
      {
         return DbId;
      }

      [Property(Text = "Выводить в спецификацию", Category = "1. Характеристики")]
         [UgoProperty]
         [PropertyOrder(103)]
      public bool  IsSpec
      {
         get { return _IsSpec; }
         set { _IsSpec= value ; }
      }

      [UgoProperty]
      public int SlotNumberSerializer
      {
         get{ return _slotNumber; }
         set{ _slotNumber = value;}
      }

      [PropertyOrder( 120 )]
      [DynamicPropertyFilter("IsPanelIndexPrp", "True")]
      [Property( Text = "Номер U", Category = "1. Характеристики" )]
      public int SlotNumber
      {
         get { return SlotNumberSerializer; }
         set
         {
            // Zero and negative slot numbers are silently ignored, as is a panel with no
            // ScsShellDistr parent.
            if( value <=0 )
               return;
            try
            {
               ScsShellDistr parent = ParentObject as ScsShellDistr;
               if ( parent == null )
                  return;
               // Checks the whole range the panel would take, from value to value plus SlotSize
               // minus 1.
               if ( !parent.IsSlotPosFree( value, Db.SlotSize ) )
               {
						GalvaRio.Utils.MessageBox.Show( "Данный диапазон слотов занят" );
                  return;
               }
               // The panel leaves the shell's content before its slot changes and is put back
               // afterwards, so the shell re-adds it with the new number; the change is then
               // saved.
               parent.ContentList.Remove( this );
               SlotNumberSerializer = value;
               parent.InsertScsPanel( this );
               UpdateTitleName();
               SaveMe();

            }
            catch ( Exception ee )
            {
					// Any failure is only shown in a message box and not rethrown, so the slot may
					// be left half-updated.
					GalvaRio.Utils.MessageBox.Show( string.Format("Ошибка!(SlotNumber):\n{0}", ee ) );
            }
         }
      }
      /// <summary>
      /// Skips range checks, parent reinsertion and saving; callers such as UpAll and DownAll rely
      /// on this and save the shell once themselves.
      /// </summary>
      public void SetSlotDirect( int slotIndex )
      {
         SlotNumberSerializer  =slotIndex;
         UpdateTitleName();
      }

      [Property(Text = "Обозначение", Category = "1. Характеристики")]
      [Markable("Обозначение")]
      [PropertyOrder( 100 )]
      public string DescriptionNamePrp
      {
         get { return DescriptionName; }
         set
         {
            DescriptionName = value;
            // With auto-marking the marking service sets the title through Marking; otherwise the
            // title is rebuilt from DescriptionName.
            if( _isMarkablePanel && IsDoMarking )
               CaeModule.MarkableService.MarkObject(this);
            else
               UpdateTitleName();
         }
      }


      [UgoProperty]
      public string DescriptionName
      {
         get { return _descName; }
         set { _descName = value; }
      }

      public string SlotNumberForMarking
      {
         get
         {
            // Example: start 5 and SlotSize 3 give "5-7"; SlotSize 1 gives just "5".
            if( Db.SlotSize ==1)
               return SlotNumberSerializer.ToString();
            return string.Format( "{0}-{1}", SlotNumberSerializer, SlotNumberSerializer + Db.SlotSize -1 );
         }
      }
      protected virtual string GetSlotString()
      {
         // Same range as SlotNumberForMarking, wrapped in brackets with a trailing space, e.g.
         // "(5-7) ", so UpdateTitleName can prefix it.
         if ( Db.SlotSize == 1 )
         {
            return string.Format( "({0}) ", SlotNumberSerializer );
         }
         return string.Format( "({0}-{1}) ", SlotNumberSerializer, SlotNumberSerializer + Db.SlotSize - 1 );
      }


      [DynamicPropertyFilter("IsPanelIndexPrp", "True")]
      [PropertyOrder( 121 )]
      [Markable("Номер панели")]
      [Property( Text = "Номер панели", Category = "1. Характеристики",ReadOnly =false)]
      public int PanelIndexPrp
      {
         get { return PanelIndex; }
         set
         {
            PanelIndex = value;
            // Unlike DbId and DescriptionNamePrp, this re-marks whenever the panel is markable,
            // even with auto-marking off.
            if( IsMarkablePanel )
               CaeModule.MarkableService.MarkObject(this);
         }
      }

      [UgoProperty]
      public int PanelIndex
      {
         get { return _panelIndex; }
         set{_panelIndex = value;}
      }
       
      [Property( Text = "IsPanelIndexPrp", Category = "Характеристики"  ,Visible=false)]
      public bool IsPanelIndexPrp
      {
         get { return IsPanelIndex; }
         // The empty setter makes this read-only in practice; it exists as the key for the
         // DynamicPropertyFilter on SlotNumber and PanelIndexPrp.
         set { }
      }
      public virtual bool IsPanelIndex
      {
         get { return true; }
      }
        
      /// <summary>
      /// The base panel refuses all container edits; subclasses override individual flags.
      /// </summary>
      public virtual bool IsCanAddToObj
      {
         get{return false;}
      }
      public virtual bool IsCanRemoveObj
      {
         get{return false;}
      }
      public virtual bool IsCanUpObj
      {
         get{return false;}
      }
      public virtual bool IsCanDownObj
      {
         get{return false;}
      }
      public virtual bool IsCanReplaceObj
      {
         get{return false;}
      }

      public virtual List<IDbSpecificationObject> ChildReportObjects
      {
         // A new empty list on each call, so the base panel has no child report objects.
         get { return new List<IDbSpecificationObject>(); }
      }
      [SpecField( Text = "Количество, шт" )]
      public double SpecCount
      {
         get { return _specCount; }
         set{ _specCount = value;}
      }



      [PropertyOrder(122)]
      public DbUtilitySet DbUtility
      {
         get
         {
            // Loads only when nothing is cached and an id is set; if the lookup fails or is not a
            // DbUtilitySet, it stays null and is retried on the next read.
            if ( _dbUtility.Value == null && _dbUtilityId >= 0 )
            {
               IDataObject dbObj = ToolwareModule.DatabaseProxy.GetDataObject( DbUtilityIdType, _dbUtilityId );
               if ( dbObj != null )
                  _dbUtility.Value = dbObj.Object as DbUtilitySet;
            }
            return _dbUtility.Value;
         }
      }
      [TypeConverter( typeof ( DbIdConverter ) )]
      [Property(Text = "Типовая комплектация", Category = "Типовая комплектация", EditorType = typeof( DbIdEditor )),PropertyOrder(122),UgoProperty]
      public int  DbUtilityId
      {
         get { return _dbUtilityId; }
         set
         {
            _dbUtilityId = value ;
            // Clearing the cache forces the next DbUtility read to load the record for the new id.
            _dbUtility.Value = null;
         }
      }


      public Type DbUtilityIdType
      {
         get
         {
            // Builds a throwaway instance of PersonalUtilityType on each call, needing a
            // parameterless constructor, just to ask it for its DB type.
            AcadUtilitySet obj = Activator.CreateInstance( PersonalUtilityType ) as AcadUtilitySet;
            if ( obj != null )
               return obj.GetDbUtilitySetType();
            return null;
         }
      }
      [Property(Visible =false)]
      public bool ShowUtilityPrp
      {
         get{return IsUtilities;}
      }
      protected virtual bool IsUtilities
      {
         get{return true;}
      }
      public virtual Type PersonalUtilityType
      {
         get { return typeof ( ScsPanelUtilitySet ); }
      }
      public AcadUtilitySet PersonalUtility
      {
         get { return GetChild<AcadUtilitySet>( typeof ( AcadUtilitySet ) ); }
      }

      internal List<ScsPanel> InnerPanels
      {
         get
         {
            // Depth-first with each panel before its own descendants: if this holds B and B holds
            // C, the result is [B, C].
            List<ScsPanel> res = new List<ScsPanel>();
            List<ScsPanel> inners = GetChildren<ScsPanel>( typeof( ScsPanel ));
            foreach ( ScsPanel panel in inners )
            {
               res.Add( panel );
               res.AddRange( panel.InnerPanels );
            }
            return res;
         }
      }


      [DynamicPropertyFilter("IsMarkablePanel", "True")]
      [PropertyOrder( 101 )]
      [Property(Text = "Автоматическая маркировка", Category = "1. Характеристики")]
      public bool IsDoMarkingPrp
      {
         get { return IsDoMarking; }
         set
         {
            IsDoMarking = value;
            // Turning auto-marking off re-applies the description; with IsDoMarking now false,
            // PanelMarking returns DescriptionName and the title is rebuilt from it. Turning it on
            // asks for a fresh marking.
            if( _isMarkablePanel && !value )
               DescriptionNamePrp = _descName;
            else if( _isMarkablePanel )
               CaeModule.MarkableService.MarkObject(this);
         }
      }

      [UgoProperty( DefValue = true )]
      public bool IsDoMarking
      {
         get
         {
            if (!_isMarkablePanel)
               return false;
            return _isDoMarking;
         }
         set { _isDoMarking = value; }
      }

      string ILabeledObject.Marking
      {
         get { return TitleName; }
         set
         {
            // Example: start 5, SlotSize 3 and value "P1" give "(5-7) P1", the same form
            // UpdateTitleName builds from GetSlotString and PanelMarking.
            TitleName = "(" + SlotNumberForMarking + ") " + value;
            _panelMarking = value;
         }
      }

      [PropertyOrder( 102 )]
      [DynamicPropertyFilter("IsDoMarkingPrp", "True")]
      [Property(Text = "Имя панели", Category = "1. Характеристики", ReadOnly = true)]
      [UgoProperty]
      public string PanelMarking
      {
         get 
         {
            // The service-supplied marking is shown only while auto-marking applies; otherwise the
            // plain description is shown.
            if (IsMarkablePanel && IsDoMarking)
               return _panelMarking;
            return DescriptionName;
         }
         set{_panelMarking = value;}
      }

      [Property( Visible = false )]
      public bool IsMarkablePanel
      {
         get {  return _isMarkablePanel; }
      }


      /// <summary>
      /// Each of the four items wraps one of the parameterless commands below through a
      /// click-argument adapter.
      /// </summary>
      public virtual  List<ContextMenuCommandItem> GetMenuItems()
      {
         List<ContextMenuCommandItem> res = new List<ContextMenuCommandItem>();
         ContextMenuCommandItem item = new ContextMenuCommandItem( "Поднять всё вверх", new MenuItemClickDelegate(UpAll))
         {
            Image = Galmeria.CAE.Images.UpAll
         };
         item.DisplayStyle = ItemDisplayStyle.ImageAndText;
         res.Add( item );
         item = new ContextMenuCommandItem( "Опустить всё вниз", new MenuItemClickDelegate(DownAll))
         {
            Image = Galmeria.CAE.Images.DownAll
         };
         item.DisplayStyle = ItemDisplayStyle.ImageAndText;
         res.Add( item );

         item = new ContextMenuCommandItem("Вставить перед", new MenuItemClickDelegate( InsertBefore))
         {
				Image = Galmeria.CAE.Images.Up
         };
         item.DisplayStyle = ItemDisplayStyle.ImageAndText;
         res.Add( item );
         item = new ContextMenuCommandItem( "Вставить после", new MenuItemClickDelegate(InsertAfter))
         {
				Image = Galmeria.CAE.Images.Down
         };
         item.DisplayStyle = ItemDisplayStyle.ImageAndText;
         res.Add( item );

         return res;
      }
      void UpAll( MenuItemClickEventArgs eventArgs )
      {
         UpAll();
      }

      void DownAll( MenuItemClickEventArgs eventArgs )
      {
         DownAll();
      }

      void InsertBefore( MenuItemClickEventArgs eventArgs )
      {
         InsertBefore();
      }

      void InsertAfter( MenuItemClickEventArgs eventArgs )
      {
         InsertAfter();
      }
      protected void UpdateTitleName()
      {
         // GetSlotString is virtual, so subclasses can change the prefix without touching this.
         TitleName = GetSlotString() + PanelMarking;
      }

      public override CwColor TextColor
      {
         get
         {
            if (TextColorResolver != null)
                return TextColorResolver.GetColor(this);
            // Blue unless a resolver is installed.
            return CwColors.Blue;
         }
      }

      public virtual bool ShowPanelInConnectionSevice
      {
         get { return false; }
      }
      public static IPanelColorResolver TextColorResolver { get; set; }

      public void UpAll()
      {
         // Does nothing outside a ScsShellDistr.
         ScsShellDistr shell = ParentObject as ScsShellDistr;
         if ( shell == null )
            return;
         // Walks PanelList in its stored order: from this panel onward, every panel moves up one
         // slot. It first checks that the one slot just before this panel's start is free.
         // Example: panels at 3 and 5 with this at 3 and slot 2 free end at 2 and 4.
         List<ScsPanel> panels = shell.PanelList;
         bool find = false;
         foreach ( ScsPanel panel in panels )
         {
            if ( this == panel )
            {
               int newSlot = panel.SlotNumber - 1;
               if ( !shell.IsSlotPosFree( newSlot, 1 ) )
               {
						GalvaRio.Utils.MessageBox.Show( "Данный диапазон слотов занят" );
                  return;
               }
               find = true;
            }
            if ( find )
            {
               panel.SetSlotDirect( panel.SlotNumber - 1 );
            }
         }
         // The shell is saved once at the end, even if this panel was not found and nothing moved.
         shell.SaveMe();
      }

      public void DownAll()
      {
         ScsShellDistr shell = ParentObject as ScsShellDistr;
         if ( shell == null )
            return;
         // No free-space check: this panel and every panel after it in PanelList move down one
         // slot.
         List<ScsPanel> panels = shell.PanelList;
         bool find = false;
         foreach ( ScsPanel panel in panels )
         {
            if ( this == panel )
            {
               find = true;
            }
            if ( find )
            {
               panel.SetSlotDirect( panel.SlotNumber + 1 );
            }
         }
         shell.SaveMe();
      }

      public void InsertBefore()
      {
         ScsShellDistr shell = ParentObject as ScsShellDistr;
         if ( shell == null )
            return;
         try
         {
            // When a paper id is set, its database is made current for the creation and released
            // in finally, even if creation throws.
            if ( AcId.paperId > 0 )
               ToolwareModule.AcadServices.Database.setDataBase( AcId.paperId );
            ScsPanel panel = ToolwareModule.DoCreator.CreateFromDb( typeof ( DbScsPanel ) ) as ScsPanel;
            if ( panel != null )
            {
               // The new panel takes this panel's old start. DownAll runs once per slot of the new
               // panel, so this panel and the ones after it move down by that size. Example: this
               // at 4 and a new SlotSize of 2 leave this at 6 and the new panel at 4–5.
               int slot = SlotNumber;
               for ( int i = 0 ; i < panel.Db.SlotSize ; i++ )
               {
                  this.DownAll();
               }
               panel.SetSlotDirect( slot );
               shell.InsertScsPanel( panel );
               // The description starts as the record name, and markable panels are marked before
               // the factory is told of the new object.
               panel.DescriptionName = panel.Name;
               if ( panel.IsMarkablePanel )
                  CaeModule.MarkableService.MarkObject( panel );
               ToolwareModule.ObjFactory.CreatedObject( panel );
            }
         }
         finally
         {
            if ( AcId.paperId > 0 )
               ToolwareModule.AcadServices.Database.remDataBase();
         }
      }

      public void InsertAfter()
      {
         ScsShellDistr shell = ParentObject as ScsShellDistr;
         if ( shell == null )
            return;
         try
         {
            if ( AcId.paperId > 0 )
               ToolwareModule.AcadServices.Database.setDataBase( AcId.paperId );
            ScsPanel panel = ToolwareModule.DoCreator.CreateFromDb( typeof ( DbScsPanel ) ) as ScsPanel;
            if ( panel != null )
            {
               // Starts right after this panel's range. Example: start 4 and SlotSize 2 put the
               // new panel at 6.
               int slot = SlotNumber + Db.SlotSize;
               ScsPanel next = GetNextPanel(shell);
               // Only the following panel and those after it are pushed down, by the new panel's
               // size; if this panel is last, nothing moves.
               if (next != null)
               {
                  for (int i = 0; i < panel.Db.SlotSize; i++)
                  {
                     next.DownAll();
                  }
               }
               panel.SetSlotDirect( slot );
               shell.InsertScsPanel( panel );
               panel.DescriptionName = panel.Name;
               if ( panel.IsMarkablePanel )
                  CaeModule.MarkableService.MarkObject( panel );
               ToolwareModule.ObjFactory.CreatedObject( panel );
            }
         }
         finally
         {
            if ( AcId.paperId > 0 )
               ToolwareModule.AcadServices.Database.remDataBase();
         }
      }

      private ScsPanel GetNextPanel(ScsShellDistr shell)
      {
         // Returns the panel after this one in PanelList order, or null if this one is last or not
         // in the list.
         List<ScsPanel> panels = shell.PanelList;
         bool find = false;
         foreach (ScsPanel panel in panels)
         {
            if (find)
               return panel;
            if (panel == this)
               find = true;
         }
         return null;
      }
   }
}
