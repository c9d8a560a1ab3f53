/*
 * Models an annunciator device placed in a drawing. It builds its tooltip and note text, and it
 * derives marking strings by following its slot-socket connection up to the devices that control
 * it. The marking properties call the OpsDevice helpers GetNodeOfMasterSlot,
 * GetMarkOfControlDevice and GetSlaveTrainNumber, and each helper returns the placeholder "X" when
 * a link in that chain is missing. The combined mark joins whichever parts are not "X". Several
 * base flags are overridden: an annunciator is never dictating, nothing can be added to it, and it
 * can be replaced.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.Electrica;
using Galmeria.ObjectLib.WireCommon;
using Galmeria.OPS.DbObjects;
using Galmeria.OPS.Reports;
using Galmeria.Reflection;
using Galmeria.Utils;


namespace Galmeria.OPS
{
  [Galmeria.Reflection.NoteTable(Text = "Извещатели")]
  public class OpsAnnunciator : OpsDevice, ICaeConsumerSectionObject, IPortSlave
  {
    /// <summary>
    /// Hides OpsDevice.version with this class's value; each subclass declares its own new constant
    /// in turn, and its UgoType attribute reads that value.
    /// </summary>
    public new const int version = 18;

    /// <summary>
    /// Narrows the base Db to the annunciator record type; the cast yields null when DbRef holds
    /// another record type.
    /// </summary>
    public new DbOpsAnnunciator Db
    {
      get { return DbRef as DbOpsAnnunciator; }
    }

    #region ICaeConsumerObject Members

    [UgoProperty]
    [Reflection.Property(Text = "Защищаемый объект", Category = CommonCategories.Main)]
    [Reflection.PropertyOrder(122)]
    [OpsAddressTableField(Text="Защищаемый объект")]
    public string ProtectionObject { get; set; }

    #endregion
    #region IPortMasterSlave members
    public override bool IsDictate
    {
      get { return false; }
    } 
    #endregion
    /// <summary>
    /// Lines appear in this order: label, database name, the connection line (only when
    /// GetMasterStr finds exactly one connected socket), the address-type text (when the enum
    /// lookup returns one), and finally the height in metres with no trailing newline.
    /// </summary>
    public override string GetTooltipString()
    {
      StringBuilder str = new StringBuilder();
      str.Append(Label + "\n");
      str.AppendFormat("БД: {0}\n", Db.DbName);
      string masterStr = GetMasterStr();
      if (!string.IsNullOrEmpty(masterStr))
      {
        str.AppendFormat("Подключен: {0}\n", masterStr);
      }
      string typeAn = EnumManager.GetStringValue(typeof(OpsAddressAnnunciatorTypeEnum), Db.AddressType);
      if (!string.IsNullOrEmpty(typeAn))
      {
        str.Append(typeAn + "\n");
      }
      str.AppendFormat("H = {0}м.", MountingHeight);
      return str.ToString();
    }

    /// <summary>
    /// Marking notes carry only the label and dimension notes carry the label plus mounting height,
    /// both as DBL_TYPE. Any other note type returns false with null data, UP_LINE_TYPE and the
    /// arrow value cast from -1.
    /// </summary>
    public override bool GetNoteData(NoteTypeEnum type, out CadNoteTypeList noteType, out AcadNoteLineArrow arrowType, out string[] strData)
    {
      noteType = CadNoteTypeList.UP_LINE_TYPE;
      strData = null;
      arrowType = (AcadNoteLineArrow)(-1);
      switch (type)
      {
        case NoteTypeEnum.Marking:
          noteType = CadNoteTypeList.DBL_TYPE;
          strData = new[] { Label };
          return true;
        case NoteTypeEnum.Dimension:
          noteType = CadNoteTypeList.DBL_TYPE;
          strData = new[] { Label, MountingHeight.ToString() };
          return true;
      }
      return false;
    }

    /// <summary>
    /// Маркировка контроллера(вверх по подключению)
    /// </summary>
    [Markable("Номер ППК")]
    public string MarkControlDevice
    {
      get
      {
        OpsControlDevice cd = null;
        // Looks one hop up. A control device directly above gives its number. For a controller
        // above, the controller is asked for its own master node, so a control device two hops up
        // also counts. A short-circuit protection device hands the question on to its own
        // MarkControlDevice.
        IAcadObject masterObj = GetNodeOfMasterSlot(this);
        if (masterObj is OpsControlDevice)
        {
          cd = masterObj as OpsControlDevice;
        }
        else if (masterObj is OpsController)
        {
          IAcadObject ob = GetNodeOfMasterSlot(masterObj);
          cd = ob as OpsControlDevice;
        }
        else if (masterObj is OpsShortCircuitProtectionDevice)
        {
          return (masterObj as OpsShortCircuitProtectionDevice).MarkControlDevice;
        }
        // Any other upstream object, or no connection at all, gives the placeholder "X".
        if (cd == null)
        {
          return "X";
        }
        return cd.ControlDeviceNumber;
      }
    }
    /// <summary>
    /// Маркировка контроллера(вверх по подключению)
    /// </summary>
    [Markable("Номер СУ")]
    public string MarkControllerDevice
    {
      get
      {
        return GetMarkOfControlDevice();
      }
    }
    /// <summary>
    /// Маркировка контроллера(вверх по подключению)
    /// </summary>
    [Markable("Номер ППК.Номер СУ")]
    public string MarkControlDeviceMarkControllerDevice
    {
      get
      {
        // Both getters are evaluated again on every reference, so each comparison walks the
        // connection anew. Parts equal to "X" are dropped; if both are "X", both are kept and the
        // result is "X.X".
        List<string> markList = new List<string>();
        if (MarkControllerDevice != "X")
        {
          markList.Add(MarkControllerDevice);
        }
        if (MarkControlDevice != "X")
        {
          markList.Add(MarkControlDevice);
        }
        if (markList.Count == 0)
        {
          markList.Add(MarkControllerDevice);
          markList.Add(MarkControlDevice);
        }
        // The aggregate puts each next item in front, so the control device number comes first:
        // controller "3" and control device "1" give "1.3". A single surviving part is returned on
        // its own.
        string mark = markList.Aggregate((workingSentence, next) => next + "." + workingSentence);
        return mark;
      }
    }

    /// <summary>
    /// Номер шлейфа
    /// </summary>
    [Markable("Номер шлейфа")]
    public string MarkSlaveTrainNumber
    {
      get { return GetSlaveTrainNumber(); }
    }

    /// <summary>
    /// Порядковый номер датчика в шлейфе
    /// </summary>
    [Markable("Порядковый номер в шлейфе")]
    public string MarkTrainNumber
    {
      get { return TrainNumberForMarkingStr; }
    }
    #region IOpsSlave Members

    CwColor IPortSlave.TextColor
    {
      get
      {
        // The colour assumes exactly one slot socket. Any other count gives black, a single socket
        // with no Master gives magenta, and a connected one gives green.
        List<OpsSlotSocket> slots = (this).GetChildren<OpsSlotSocket>(typeof(OpsSlotSocket));
        if (slots.Count != 1)
        {
          return CwColors.Black;
        }
        if (slots[0].Master == null)
        {
          return CwColors.Magenta;
        }
        return CwColors.Green;
      }
    }

    public override bool IsCanAddToObj
    {
      get
      {
        return false;
      }
    }
    #endregion

    public override bool IsCanReplaceObj
    {
      get { return true; }
    }
  }
}
