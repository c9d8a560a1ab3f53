using System;
using System.Windows.Forms;

using Galmeria.Acad;
using Galmeria.Common.Nets;
using Galmeria.Reflection;
using Galmeria.Studio;
using Galmeria.Studio.Attributes;
using Galmeria.Studio.Solution;
using Galmeria.Studio.Tree;
using Galmeria.Studio.Utils;
using Galmeria.Utils;
using static Galmeria.Acad.ToolwareModule;

namespace Galmeria.CAE
  {
  /// <summary>
  /// Document item for a drawing file; its plan settings live in the drawing's paper data, keyed by
  /// the path, and this object keeps local copies of them.
  /// </summary>
  public class DwgDocument : IObjectItem, ISetDocument, IIsDirty, IPathCategoryNumberProvider
    {

    #region Fileds
    string _paperName = string.Empty;
    string _Path = "";
    /// <summary>
    /// Defaults used until LoadPaperData runs: one drawing unit per millimetre, paper at 1:100,
    /// sheet size 1 by 1.
    /// </summary>
    double _AcadScale = 1 , _PaperScale = 100, _PaperH=1 , _PaperW=1 ;//Масштабы


    /// <summary>
    /// Свойства ISetDocument
    /// </summary>
    /// <param name="document"></param>
    public void SetDocument(IDocument document)
    {
      _doc = document;
    }
    IDocument _doc;
    public IDocument Document
    {
      get { return _doc; }
      set { _doc = value; }
    }

    #endregion

    #region Конструкторы
    public DwgDocument()
      {
      }

    public DwgDocument(string path)
      {
      _Path = path;
     }
    #endregion

    #region Свойства

    public string Path
     {
     get
       {
         return _Path;
       }
     }

    #region IObjectItem
    /// <summary>
    /// Returning false makes DwgDocumentCreator.AddNew drop the new item; the base accepts every
    /// new drawing.
    /// </summary>
    public virtual bool CreateNew()
      {
      return true;
      }
    /// <summary>
    /// Only records the path; paper data is read separately by LoadPaperData.
    /// </summary>
    public virtual void Open(string path)
      {
      _Path = path;
      }
    public virtual void Save()
      {
      AcadServices.Documents.saveAcadDrawing(_Path);
      }
    public virtual void SaveAs(string path)
      {
      _Path = path;
      Save();
      }
    public virtual void Close()
      {
      }
    /// <summary>
    /// A drawing that cannot be shown is logged, not thrown, so activating a document never fails
    /// the caller.
    /// </summary>
    public virtual void Activate()
      {
      try
        {
        AcadServices.Project.showPaper(_Path);
        }
      catch (Exception exc)
        {
        ExceptionLogger.Log(exc, string.Format("Document {0} could not be opened.", _Path));
        }
      }

    #endregion

    public override string ToString()
      {
      return "";
      }
    #endregion
    #region Events

    protected virtual void OnChanged()
      {
      if (Changed != null)
        {
        Changed(this, EventArgs.Empty);
        }
      }

    public event EventHandler Changed;

    #endregion

    #region Свойства управления объектом в Studio
    [PropertyOrder (101), Property (Text = "Наименование документа", Description = "Наименование документа", Category = "1. Свойства плана")]
    public string PaperName
      {
      get
        {
        return this._paperName;
        }
      set
        {
        // Null or empty names are ignored, so the previous name stays on both the item and the
        // drawing.
        if (string.IsNullOrEmpty(value))
          {
          return;
          }
        this._paperName = value;
        // The document tree shows this name as the item text.
        if (Document != null)
          {
          Document.Text = this._paperName;
          }
        // Without a path there is no drawing to write to, so only the local field changes.
        if (this._Path != "")
          {
          try
            {
            // Read, change one field, write back, so the other paper settings stored in the
            // drawing are kept.
            PaperData pd = AcadServices.Project.getPaperData(this._Path);
            pd.PaperName = this._paperName;
            AcadServices.Project.setPaperData(this._Path, pd);
            }
          catch (Exception exc_)
            {
            ExceptionLogger.Log(exc_);
            }
          }
        }
      }

    [Property (Text = "Масштаб документа 1:", Description = "Масштаб документа 1 к ...", Category = "1. Свойства плана")]
    [PropertyOrder(102)]
    public double PaperScale
      {
      get
        {
        return this._PaperScale;
        }
      set
        {

        // Zero is not rejected here; Plan.ShowWizard replaces a zero with 100 before showing the
        // form.
        this._PaperScale = value;
        if (this._Path != "")
          {
          try
            {
            PaperData pd = AcadServices.Project.getPaperData(this._Path);
            pd.PaperScale = this._PaperScale;
            AcadServices.Project.setPaperData(this._Path, pd);
            }
          catch (Exception exc_)
            {
            ExceptionLogger.Log(exc_);
            }
          }
        }
      }
    [Property (Text = "Масштаб модели 1:", Description = "Количество миллиметров в одной единице чертежа", Category = "1. Свойства плана")]
    [PropertyOrder(103)]
    public double AcadScale
      {
      get
        {
        return this._AcadScale;
        }
      set
        {
        this._AcadScale = value;
        if (this._Path != "")
          {
          try
            {
            PaperData pd = AcadServices.Project.getPaperData(_Path);
            pd.AcadUnit = this._AcadScale;
            AcadServices.Project.setPaperData(this._Path, pd);
            }
          catch (Exception exc_)
            {
            ExceptionLogger.Log(exc_);
            }
          }
        }
      }

    public double PaperW
      {
      get
        {
        return this._PaperW;
        }
      set
        {
        this._PaperW = value;
        if (this._Path != "")
          {
          try
            {
            PaperData pd = AcadServices.Project.getPaperData(this._Path);
            pd.PaperW = _PaperW;
            AcadServices.Project.setPaperData(this._Path, pd);
            }
          catch (Exception exc_)
            {
            ExceptionLogger.Log(exc_);
            }
          }
        }
      }
    public double PaperH
      {
      get
        {
        return this._PaperH;
        }
      set
        {
        this._PaperH = value;
        if (this._Path != "")
          {
          try
            {
            PaperData pd= AcadServices.Project.getPaperData(this._Path);
            pd.PaperH = _PaperH;
            AcadServices.Project.setPaperData(this._Path, pd);
            }
          catch (Exception exc_)
            {
            ExceptionLogger.Log(exc_);
            }
          }
        }
      }

    /// <summary>
    /// Overwrites all local values, including a name that comes back empty; the item text is only
    /// updated for a non-empty name.
    /// </summary>
    public void LoadPaperData()
      {
      PaperData pd = AcadServices.Project.getPaperData(this._Path);
      this._AcadScale = pd.AcadUnit;
      this._PaperScale = pd.PaperScale;
      this._PaperW = pd.PaperW;
      this._PaperH = pd.PaperH;
      this._paperName = pd.PaperName;
      if (!string.IsNullOrEmpty(this._paperName))
        {
        if (this.Document != null)
          {
          Document.Text = this._paperName;
          }
        }
      }
    /// <summary>
    /// Writes all five values in one read and write round, unlike the setters, which each do their
    /// own round.
    /// </summary>
    public void SavePaperData()
      {
      PaperData pd = AcadServices.Project.getPaperData(this._Path);
      pd.AcadUnit = this._AcadScale;
      pd.PaperScale = this._PaperScale;
      pd.PaperW = this._PaperW;
      pd.PaperH = this._PaperH;
      pd.PaperName = this._paperName;
      AcadServices.Project.setPaperData(this._Path, pd);
      }

    #endregion


    #region IObjectItem

    public string DwgPath
      {
      get { return _Path; }
      }
    public bool IsOpened
      {
      get
        {
        return   false ;
        }
      }

    #endregion

    #region IIsDirty Members

    public bool IsDirty
      {
      get { return true; }
      }
    #endregion

    #region IPathCategoryNumberProvider Members

    public int PathCategoryNumber
      {
      get { return 2; }
      }
    #endregion
    }
  #region Document infos

  /// <summary>
  /// Registers plans for "dwg" files, with PlanCreator for new ones and PlanSerializer for loading
  /// and saving.
  /// </summary>
  [DocumentAttribute ("План", "Чертежи", Icon = Images.план, IconSmall = Images.план16, Description = "План.", FileExt = new string[] { "dwg" }, Creator = typeof (Galmeria.CAE.PlanCreator), Serializer = typeof (Galmeria.CAE.PlanSerializer), ViewTypes = new Type[] { typeof (DwgDocumentView) })]
  public class Plan : DwgDocument
    {
    // One-shot flag: SetDefaultParams clears it, so only the next plan created skips the scale
    // form.
    public static bool IsDefaulScale { get; set; }
    // Returns false when the user cancels the form, which makes the creator discard the new
    // drawing.
    public override bool CreateNew()
      {
      if (IsDefaulScale)
        {
        SetDefaultParams();
        }
      else
        {
        if (ShowWizard() == true)
          {
          return false;
          }
        }
      return base.CreateNew();
      }

    // Setters run after Open has set the path, so these values are written into the new drawing.
    private void SetDefaultParams()
      {
      this.AcadScale = 1;
      this.PaperScale = 100;
      IsDefaulScale = false;
      }

    // Returns true on cancel and false on OK, the reverse of the usual success value.
    public bool ShowWizard()
      {
      using (DwgDocumentForm frm = new DwgDocumentForm())
        {
        // Zero scales would leave the form with no usable starting value, so the defaults are put
        // back first.
        if (this.AcadScale == 0)
          {
          this.AcadScale = 1;
          }
        if (this.PaperScale == 0)
          {
          this.PaperScale = 100;
          }
        frm.UnitScale = this.AcadScale;
        frm.ScaleFactor = this.PaperScale;
        if (frm.ShowDialog() == DialogResult.OK)
          {
          this.AcadScale = frm.UnitScale;
          this.PaperScale = frm.ScaleFactor;
          return false;
          }
        }
      return true;
      }
    }
  #endregion

  #region Creators and Serializers

#if OLDER_DWG_DOCUMENT_CREATOR // an older repeat of DwgDocumentCreator.cs, which is built
  public class DwgDocumentCreator : IObjectCreator
    {
    private Type _Type;
    public DwgDocumentCreator() : this (typeof (DwgDocument))
      {
      }
    public DwgDocumentCreator(Type type)
      {
      _Type = type;
      }
    /// <summary>
    /// Returns null if the type is not a DwgDocument, no drawing is created, or CreateNew refuses.
    /// </summary>
    public object AddNew()
      {
      object item = _Type.Assembly.CreateInstance(_Type.FullName);
      DwgDocument dd = item as DwgDocument;
      if (dd == null)
        {
        return null;
        }
      string path = AcadServices.Documents.createNewDrawing();
      if (path == null || path == "")
        return null;
      // The path must be set before CreateNew, since the scale setters write to the drawing at
      // that path.
      dd.Open(path);
      if (dd.CreateNew() == false)
        return null;
      // Reads back what CreateNew wrote so the local fields match the drawing.
      dd.LoadPaperData();
      return dd;
      }
    }
#endif

  public class PlanCreator : DwgDocumentCreator
    {
    public PlanCreator() : base (typeof (Plan))
      {
      }
    }

  public class DwgDocumentSerializer : IObjectSerializer
    {
    private Type _Type;
    public DwgDocumentSerializer() : this (typeof (DwgDocument))
      {
      }
    public DwgDocumentSerializer(Type type)
      {
      _Type = type;
      }
    public void Serialize(string path, object item)
      {
      DwgDocument dd = item as DwgDocument;
      // Casts with as, so an item that is not a DwgDocument leaves dd null.
      dd.SaveAs(path);
      }
    public object Deserialize(string path)
      {
      // The path is only recorded; paper data is not loaded here.
      object item = _Type.Assembly.CreateInstance(_Type.FullName);
      DwgDocument dd = item as DwgDocument;
      dd.Open(path);
      return dd;
      }
    }

  public class PlanSerializer : DwgDocumentSerializer
    {
    public PlanSerializer() : base (typeof (Plan))
      {
      }
    }

  #endregion

  }
