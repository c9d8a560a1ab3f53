/*
 * Tree node for one pattern file listed under a SettingsItem, offering context commands to make it
 * the active pattern, remove it, or edit it. Making it current goes through the parent's
 * SetCurrent, while the IsCurrent setter raises CheckedChanged and recolours the text. Editing
 * resolves the file relative to the parent's settings file and loads it through the virtual
 * LoadPattern. That method returns null here, so subclasses supply the actual loading.
 */
namespace Galmeria.Studio.DocCore {
  public class SettingFileItem : Tree.Item, Tree.ICheckable {
    string _fileName;
    bool _isCurrent;

    public SettingFileItem()
      : base() {
      Image = Galmeria.Platform.Images.DocFile;
    }

    public override System.Collections.Generic.List<Tree.ContextMenuCommandItem> GetMenuItems(bool isReadOnly) {
      System.Collections.Generic.List<Tree.ContextMenuCommandItem> list
        = new System.Collections.Generic.List<Tree.ContextMenuCommandItem>();

      // Captions are Russian UI text meaning set as active template, delete template and edit
      // template.
      Tree.ContextMenuCommandItem setCurrent = new Tree.ContextMenuCommandItem("Установить активным шаблоном");
      setCurrent.Image = Galmeria.Platform.Images.Check;
      setCurrent.ClickDelegate = SetCurrentClick;
      list.Add(setCurrent);

      Tree.ContextMenuCommandItem remove = new Tree.ContextMenuCommandItem("Удалить шаблон");
      remove.Image = Galmeria.Platform.Images.Delete;
      remove.ClickDelegate = RemoveClick;
      list.Add(remove);

      Tree.ContextMenuCommandItem editSchema = new Tree.ContextMenuCommandItem("Редактировать шаблон");
      editSchema.Image = Galmeria.Platform.Images.Edit;
      editSchema.ClickDelegate = EditClick;
      list.Add(editSchema);

      return list;
    }

    void SetCurrentClick(Tree.MenuItemClickEventArgs eventArgs) {
      SetThisCurrent();
    }

    void EditClick(Tree.MenuItemClickEventArgs eventArgs) {
      Edit();
    }

    /// <summary>
    /// Редактирование шаблона
    /// </summary>
    public void Edit() {
      SettingsItem parent = Parent as SettingsItem;

      if (parent == null) {
        throw new System.Exception("Invalid parent");
      }

      // The file name is resolved against the directory of the parent's settings file, e.g.
      // dir/settings plus a.pat gives dir/a.pat; Path.Combine returns FileName alone when it is
      // already rooted.
      string fileName = System.IO.Path.GetDirectoryName(parent.FileName);
      fileName = System.IO.Path.Combine(fileName, FileName);

      IPattern pattern = LoadPattern(fileName);

      // A null pattern, which the base LoadPattern always returns, ends editing silently.
      if (pattern == null) {
        return;
      }

      DocCoreUtils.DocCoreUIService.ShowPatternEditorForm(pattern.DocSchema, pattern);

      // The user is asked whether to save only after the editor call returns; only Yes calls Save.
      if (GalvaRio.Utils.MessageBox.Show("Сохранить изменения в шаблоне?", "Сохранение", Galmeria.Utils.BvMessageBoxButton.YesNo, Galmeria.Utils.BvMessageBoxImage.Question) == Galmeria.Utils.BvDialogResult.Yes) {
        pattern.Save();
      }
    }

    void RemoveClick(Tree.MenuItemClickEventArgs eventArgs) {
      Parent.Children.Remove(this);
    }

    [Studio.Reflection.ItemPropertySerializable]
    public string FileName {
      get { return _fileName; }
      set {
        _fileName = value;
        // The node caption always mirrors the file name.
        Text = _fileName;
      }
    }

    [Studio.Reflection.ItemPropertySerializable]
    public bool IsCurrent {
      get { return _isCurrent; }
      set {
        _isCurrent = value;
        // Raised on every assignment, even when the value does not change.
        OnCheckedChanged();

        if (_isCurrent) {
          TextColor = Galmeria.Utils.CwColors.Blue;
        }
        else {
          TextColor = GalvaRio.Utils.SystemColors.ControlTextBrushColor;
        }
      }
    }

    #region ICheckable Members

    public bool IsChecked {
      get {
        return IsCurrent;
      }
      // The assigned value is ignored: any set, true or false, asks the parent to make this item
      // current.
      set {
        SetThisCurrent();
      }
    }

    private System.EventHandler _checkedChanged;
    private void OnCheckedChanged() {
      if (_checkedChanged != null) {
        _checkedChanged(this, System.EventArgs.Empty);
      }
    }

    public event System.EventHandler CheckedChanged {
      add {
        _checkedChanged += value;
      }
      remove {
        _checkedChanged -= value;
      }
    }

    #endregion

    protected void SetThisCurrent() {
      SettingsItem parent = Parent as SettingsItem;

      if (parent == null) {
        // Throws when the item is not under a SettingsItem; otherwise delegates to the parent's
        // SetCurrent.
        throw new System.Exception("Invalid parent");
      }

      parent.SetCurrent(this);
    }

    /// <summary>
    /// The base version returns null, which makes Edit do nothing; overrides load a concrete
    /// pattern type.
    /// </summary>
    protected virtual IPattern LoadPattern(string path) {
      return null;
    }
  }
}
