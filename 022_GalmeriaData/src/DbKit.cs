/*
 * Keeps the root of a tree of kit items and exposes that tree as XML text. Reading Structure
 * serializes the whole tree through the inherited serializer, and writing it parses XML and loads
 * it back into this same instance. Child-collection changes anywhere below the kit reach
 * OnStructureChanged, which raises StructureChanged unless a load is in progress. The nested weak
 * event manager forwards that event to WPF listeners added through SubscribeStructureChanged. The
 * kit also ends the parent walks that items perform: it stores the data source itself, reports
 * itself as Kit and its runtime type as data type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Xml;
using Galmeria.Studio.Reflection;
using Galmeria.Studio.Tree;
using Galmeria.Reflection;
using Galmeria.Studio.Forms;
using Galmeria.Studio;
using System.Drawing;
using System.Windows.Media;
using System.IO;
using Galmeria.Data.Forms;
using Galmeria.Data.Forms.WPF;
using System.Windows;


namespace Galmeria.Data
{
  public abstract class DbKit : DbKitItem, IDbObject, ICategoryProvider, INotifyPropertyChanged, IDbIdProvider, IDbPropertyCustomControlProvider, IDbConstructObject
  {
    /// <summary>
    /// Field name under which Structure is exposed through DataFieldPrimitive, also used as its
    /// text.
    /// </summary>
    public const string KitStructure = "KitStructure";

    /// <summary>
    /// Held here rather than delegated, since DbKitItem.DataSource walks up the Parent chain and
    /// stops at the kit.
    /// </summary>
    IDataSource _dataSource = null;
    /// <summary>
    /// Last XML text produced or accepted by Structure; the setter compares against it to skip
    /// reloading identical text.
    /// </summary>
    string _structure = string.Empty;
    bool _showTree = true;
    /// <summary>
    /// Starts at -1 until a value is assigned through DbId.
    /// </summary>
    int _dbId = -1;

    /// <summary>
    /// Changes to the kit's direct children are reported by the handler that DbKitItem's
    /// constructor attaches, because Kit returns this for the root.
    /// </summary>
    public DbKit()
    {
      Children.CollectionChanged += ChildrenCollectionChanged;
    }
    /// <summary>
    /// Null unless a subclass overrides it.
    /// </summary>
    public virtual IComparer<string> KitCategoryComparer
    {
      get { return null; }
    }

    public override IDataSource DataSource
    {
      get { return _dataSource; }
      set 
      {   
        _dataSource = value;
      }
    }

    [DataFieldPrimitive(Name = KitStructure, Text = KitStructure, Visible = false)]
    public string Structure
    {
      get
      {

        // Each read serializes the live tree anew into indented XML, so the value reflects current
        // items rather than the last text set.
        StringBuilder stringBuilderKit = new StringBuilder();
        XmlWriterSettings settings = new XmlWriterSettings { Indent = true };
        XmlWriter writerKit = XmlWriter.Create(stringBuilderKit, settings);
        _serilizer.Save(writerKit, this);
        writerKit.Close();

        // OnRefresh runs after serialization; caching the result in _structure makes writing the
        // same text straight back a no-op.
        OnRefresh();
        _structure = stringBuilderKit.ToString();
        return _structure;
      }
      set
      {
        // Text equal to the last serialized or loaded XML is not reloaded, and neither is null or
        // empty text; the tree is left as it is.
        if (_structure == value)
        {
          return;
        }
        if (string.IsNullOrEmpty(value))
        {
          return;
        }
        try
        {
          // While _loading is true OnStructureChanged raises nothing, so insertions made by the
          // load fire no StructureChanged; finally clears the flag even if parsing throws.
          _loading = true;

	        XmlDocument doc = new XmlDocument();
	        // With no resolver, the XmlDocument fetches no external resources referenced by the
	        // text.
	        doc.XmlResolver = null;
	        doc.LoadXml(value);
	        SerializableItemType itemType = SerializableItemTypeCache.GetKitItemType(GetType());
	        string name = itemType.Name;
	        // The root element must carry the serializable name registered for this runtime type;
	        // XML for another type is ignored without loading, without updating _structure and
	        // without OnRefresh.
	        if (doc.DocumentElement.Name != string.Format("{0}", name))
	        {
	          return;
	        }
	        XmlElement el = doc.DocumentElement;
	        _serilizer.Load(el, this);
	        // Stored only after a successful load, so a parse exception leaves the previous text
	        // as the comparison value.
	        _structure = value;
        }
        finally
        {
          _loading = false;
        }

	      // Runs only when loading completed; the early return for a wrong root and any exception
	      // skip it.
	      OnRefresh();
      }
    }

    protected virtual void OnRefresh()
    { }
    
    /// <summary>
    /// Opens the editor modally for this kit and returns true only when it closes with OK.
    /// </summary>
    public bool Edit(IDataSource dataSource)
    {
      using (DbObjectsEditorForm form = new DbObjectsEditorForm())
      {
        form.SetKit(this);

        return (form.ShowDialog() == System.Windows.Forms.DialogResult.OK);
      }
    }
    /// <summary>
    /// Ends the GetDataType walk that items perform up their Parent chain.
    /// </summary>
    protected override Type GetDataType()
    {
      return GetType();
    }
    
    #region DbKit Properties
    public bool ShowTree
    {
      get { return _showTree; }
      set { _showTree = value; }
    }
    #endregion

    #region  IDbObject Implementation
    public int DbId
    {
      get { return _dbId; }
      set { _dbId = value; }
    }

    public abstract string DbName { get; set; }  

    public virtual void OnCreateInDb()
    { }
    #endregion

    /// <summary>
    /// Ends DbKitItem's Kit walk, so every attached item resolves to this root.
    /// </summary>
    public override DbKit Kit
    {
      get
      {
        return this;
      }
    }

    void ChildrenCollectionChanged(object sender, ItemCollectionChangeEventArgs e)
    {
    
    }

    private bool _loading;

    private EventHandler StructureChangedHandler;
    /// <summary>
    /// Each accessor combines or removes against the delegate just read and retries if another
    /// thread replaced the field meanwhile, so concurrent adds and removes are not lost.
    /// </summary>
    protected event EventHandler StructureChanged
    {
      add
      {
        EventHandler preEventHandler;
        EventHandler eventHandlerLocal = StructureChangedHandler;
        do
        {
          preEventHandler = eventHandlerLocal;
          EventHandler tmpEventHandle = (EventHandler)System.Delegate.Combine(preEventHandler, value);
          eventHandlerLocal = System.Threading.Interlocked.CompareExchange(ref StructureChangedHandler, tmpEventHandle, preEventHandler);
        }
        while ((object)eventHandlerLocal != (object)preEventHandler);
      }
      remove
      {
        EventHandler preEventHandler;
        EventHandler eventHandlerLocal = StructureChangedHandler;
        do
        {
          preEventHandler = eventHandlerLocal;
          EventHandler tmpEventHandle = (EventHandler)System.Delegate.Remove(preEventHandler, value);
          eventHandlerLocal = System.Threading.Interlocked.CompareExchange(ref StructureChangedHandler, tmpEventHandle, preEventHandler);
        }
        while ((object)eventHandlerLocal != (object)preEventHandler);
      }
    }
    /// <summary>
    /// Reached from DbKitItem's collection handlers for inserts, removes, clears and moves at any
    /// depth; silent during a Structure load.
    /// </summary>
    public void OnStructureChanged()
    {
      if (_loading)
        return;
      if (StructureChangedHandler != null)
        StructureChangedHandler(this, EventArgs.Empty);
    }
    #region DbKitStructureChangedWeakEventManager

    /// <summary>
    ///     Event table for the kit's Structure changed
    /// </summary>
    public class DbKitStructureChangedWeakEventManager : WeakEventManager
    {

      #region Public methods

      /// <summary>
      /// Add a listener to this Weak Event
      /// </summary>
      /// <param name="source">the kit it belongs to</param>
      /// <param name="listener">listener</param>
      public static void AddListener(DbKit source, System.Windows.IWeakEventListener listener)
      {
        // CurrentManager supplies the shared manager; WeakEventManager calls StartListening when
        // the first listener for a given kit arrives.
        CurrentManager.ProtectedAddListener(source, listener);
      }

      /// <summary>
      /// Remove a listener for this Weak Event
      /// </summary>
      /// <param name="source">the kit it belongs to</param>
      /// <param name="listener">listener</param>
      public static void RemoveListener(DbKit source, System.Windows.IWeakEventListener listener)
      {
        CurrentManager.ProtectedRemoveListener(source, listener);
      }

      #endregion Public methods
      #region Protected methods

      protected override void StartListening(object source)
      {
        // Hooks the kit's protected StructureChanged so each raise goes to DeliverEvent, which
        // calls the weakly held listeners registered for that kit.
        DbKit sourceItem = source as DbKit;

        sourceItem.StructureChanged += ItemCategoryChanged;

      }

      private void ItemCategoryChanged(object sender, EventArgs e)
      {
        this.DeliverEvent(sender, e);
      }

      protected override void StopListening(object source)
      {
        // Called by WeakEventManager when a kit has no listeners left; detaches the handler
        // StartListening attached.
        DbKit sourceItem = source as DbKit;
        sourceItem.StructureChanged -= ItemCategoryChanged;
      }
      #endregion Protected properties
      #region Private properties

      private static DbKitStructureChangedWeakEventManager CurrentManager
      {
        get
        {
          // The instance lives in WeakEventManager's manager table and is created on first access.
          Type managerType = typeof(DbKitStructureChangedWeakEventManager);
          DbKitStructureChangedWeakEventManager manager = (DbKitStructureChangedWeakEventManager)GetCurrentManager(managerType);

          // at first use, create and register a new manager
          if (manager == null)
          {
            manager = new DbKitStructureChangedWeakEventManager();
            SetCurrentManager(managerType, manager);
          }

          return manager;
        }
      }

      #endregion Private properties

    }

    #endregion DbKitStructureChangedWeakEventManager


    public virtual Type ObjectType()
    {
      // Throws unless a subclass overrides it, with a message naming the runtime type.
      string message = String.Format("Method ObjectType not implemented in {0}", GetType().Name);
      throw new Exception(message);  
    }
    public virtual void SetEmptyObject(IDbObject emptyObject)
    {
      
    }
    public bool IsDbSerialization { get; set; }



    #region IDbPropertyCustomControlProvider Members

    public virtual IDbPropertyCustomControl DbPropertyCustomControl
    {
      get
      {
        // Returns a new KitStructViewer on every read, or null when ShowTree is false.
        if (!ShowTree)
          return null;
        return new KitStructViewer();
      }
    }

    #endregion

    #region IDbObject Members


    public virtual ImageSource Bitmap
    {
      get { return null; }
    }

    public virtual bool HasBitmap
    {
      get { return false; }
    }


    #endregion IDbObject Members
    public void UnSubscribeStructureChanged(System.Windows.IWeakEventListener subscriber)
    {
      // The manager holds listeners weakly, so a subscriber that never unsubscribes can still be
      // collected.
      DbKitStructureChangedWeakEventManager.RemoveListener(this, subscriber);
    }

    public void SubscribeStructureChanged(System.Windows.IWeakEventListener subscriber)
    {
      DbKitStructureChangedWeakEventManager.AddListener(this, subscriber);
    }

  }
}
