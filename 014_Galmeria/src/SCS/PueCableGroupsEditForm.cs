/*
 * Lists every PueCableGroupEnum value as a tickable item, shown by EnumManager's string value
 * rather than the enum name. SetData ticks the groups found in the given list, and
 * GetSelectedItems reads back the ticked ones in list order. The items are added in the
 * constructor, so SetData works on any instance right away.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Galmeria.Reflection;

namespace Galmeria.SCS
{
  /// <summary>
  /// Picks the cable groups (after the PUE) that a grooming volume takes: every group with a tick
  /// box, the given ones ticked.
  /// </summary>
  public class PueCableGroupsEditForm : Form
  {
    private readonly CheckedListBox _groups = new CheckedListBox();

    public PueCableGroupsEditForm()
    {
      Text = "Группы кабелей по ПУЭ";
      StartPosition = FormStartPosition.CenterParent;
      ShowInTaskbar = false;
      ClientSize = new System.Drawing.Size(360, 330);

      _groups.CheckOnClick = true;
      _groups.SetBounds(8, 8, 344, 280);
      // Format changes only the shown text; the items stay enum values, which SetData and
      // GetSelectedItems cast back.
      _groups.Format += (sender, e) => e.Value = EnumManager.GetStringValue(typeof(PueCableGroupEnum), e.ListItem);
      foreach (PueCableGroupEnum group in Enum.GetValues(typeof(PueCableGroupEnum)))
        _groups.Items.Add(group);

      Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Left = 196, Top = 296, Width = 75 };
      Button cancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Left = 277, Top = 296, Width = 75 };
      Controls.AddRange(new Control[] { _groups, ok, cancel });
      AcceptButton = ok;
      CancelButton = cancel;
    }

    public void SetData(List<PueCableGroupEnum> selected)
    {
      // A null list leaves every group unticked; values in the list that are not enum members tick
      // nothing.
      for (int i = 0; i < _groups.Items.Count; i++)
        _groups.SetItemChecked(i, selected != null && selected.Contains((PueCableGroupEnum)_groups.Items[i]));
    }

    public List<PueCableGroupEnum> GetSelectedItems()
    {
      List<PueCableGroupEnum> result = new List<PueCableGroupEnum>();
      foreach (object item in _groups.CheckedItems)
        result.Add((PueCableGroupEnum)item);
      return result;
    }
  }
}
