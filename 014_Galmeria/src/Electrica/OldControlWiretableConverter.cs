/*
 * Moves the rows of a control-cable table into the general wire tables. Each ElControlCable with a
 * mark becomes a new ElWire row, reusing an ElWireMark with the same MarkNameMain or creating one
 * with the control category. Existing marks are indexed once before the loop, and GetCableMark
 * grows that dictionary as it creates marks. Each cable's DbId is mapped to its new wire's DbId in
 * the static WireConverterToElWires.ControlsIdCashe, and each processed source row is removed.
 */
namespace Galmeria.Electrica
{
    using Galmeria.CAE;
    using Galmeria.Data;
    using Galmeria.Reflection;
    using Galmeria.SCS;
    using Galmeria.Studio.Forms;
    using Galmeria.Studio.Tree;
    using System;
    using System.Collections.Generic;

    [Obsolete]
    internal class OldControlWireTableConverter : IDbConverter
    {
        // Methods
        public void Convert(IDataTypedSource dataTypedSource)
        {
            // Replaced with an empty map on every call before any early return, so ids recorded by
            // an earlier conversion are lost even when this table is empty or the target tables
            // are missing.
            WireConverterToElWires.ControlsIdCashe = new Dictionary<int, int>();
            // An empty source table, or a missing mark or wire table below, leaves the source rows
            // untouched and opens no update block.
            if (dataTypedSource.DataObjects.Count != 0)
            {
                IDataTypedSource wireMarkTable = dataTypedSource.DataSource.DataTypedSources[typeof(ElWireMark)];
                if (wireMarkTable != null)
                {
                    IDataTypedSource wireTable = dataTypedSource.DataSource.DataTypedSources[typeof(ElWire)];
                    if (wireTable != null)
                    {
                        // Keyed by MarkNameMain; when several existing marks share a key, the
                        // first one read is kept.
                        Dictionary<string, ElWireMark> exsistMarks = new Dictionary<string, ElWireMark>();
                        foreach (IDataObject markRow in wireMarkTable.DataObjects)
                        {
                            ElWireMark existingMark = markRow.Object as ElWireMark;
                            if ((existingMark != null) && !exsistMarks.ContainsKey(existingMark.MarkNameMain))
                            {
                                exsistMarks.Add(existingMark.MarkNameMain, existingMark);
                            }
                        }
                        IProgressShower shower = GalvaRio.Utils.ProgressShower.CreateInstance(string.Format("Конвертирование кабелей:{0}", dataTypedSource.Text), dataTypedSource.DataObjects.Count);
                        // Paired with EndUpdateTypedSources, which is called after Start returns,
                        // around the loop that adds and removes rows.
                        dataTypedSource.DataSource.BeginUpdateTypedSources();
                        shower.Start(new DoWorkWithProgress(delegate (IProgressState state)
                        {
                            state.ProgressHeaderText = string.Format("Конвертирование кабелей:{0}", dataTypedSource.Text);
                            List<IDataObject> list = new List<IDataObject>();
                            // Iterates a snapshot because RemoveDataObject in the finally block
                            // takes rows out of DataObjects while the loop runs.
                            list.AddRange(dataTypedSource.DataObjects);
                            foreach (IDataObject item in list)
                            {
                                state.ProgressText = item.Text;
                                try
                                {
                                    ElControlCable controlCable = item.Object as ElControlCable;
                                    // Rows that are not ElControlCable, or have no mark, produce
                                    // nothing but are still removed below.
                                    if ((controlCable != null) && (controlCable.WireMark != null))
                                    {
                                        ElWireMark mark = this.GetCableMark(ref exsistMarks, controlCable, wireMarkTable);
                                        if (mark != null)
                                        {
                                            this.CreateNewWire(mark, controlCable, wireTable);
                                        }
                                    }
                                }
                                finally
                                {
                                    // Runs for every row, so a row whose conversion threw is still
                                    // removed and counted before the exception leaves the loop.
                                    dataTypedSource.RemoveDataObject(item);
                                    state.ProgressValue += 1;
                                }
                            }
                        }));
                        dataTypedSource.DataSource.EndUpdateTypedSources();
                    }
                }
            }
        }

        private void CreateNewWire(ElWireMark cordMark, ElControlCable controlCable, IDataTypedSource wireTable)
        {
            IDataObject wireRow = wireTable.AddNewDataObject();
            ElWire wire = wireRow.Object as ElWire;
            wire.DbName = controlCable.DbName;
            wire.WireMark = cordMark;
            wire.DbDescription = controlCable.DbDescription;
            wire.IsAutoSpecDescription = true;
            wire.DbCode = controlCable.DbCode;
            wire.Manufacturer = controlCable.Manufacturer;
            wire.ConductorsNumberL = controlCable.CordCount;
            wire.SectionalAreaL = controlCable.CordSection;
            wire.ThreadType = controlCable.ThreadType;
            // The cable stores no conductor shape, so every converted wire is set to round.
            wire.ThreadCondShape = ElWireShapeEnum.ROUND;
            wire.ConductsDesignation = controlCable.ThreadLabel;
            wire.Diameter = controlCable.Diameter;
            wire.Mass = controlCable.Mass;
            wire.CountPerBox = controlCable.CountPerBox;
            wireRow.SaveObject(wire);
            // The object is read back from the row after saving, and its DbId is the one recorded
            // against the cable's DbId.
            wire = wireRow.Object as ElWire;
            if (wire != null)
            {
                // Dictionary.Add throws if a cable DbId is already mapped; that exception passes
                // through the finally in Convert.
                WireConverterToElWires.ControlsIdCashe.Add(controlCable.DbId, wire.DbId);
            }
        }

        public ElWireMark GetCableMark(ref Dictionary<string, ElWireMark> existMarks, ElControlCable cable, IDataTypedSource markTable)
        {
            ElWireMark mark;
            // Looks up by the control mark's MarkNameMain, so cables sharing a mark reuse one
            // ElWireMark and only the first of them creates it.
            existMarks.TryGetValue(cable.WireMark.MarkNameMain, out mark);
            if (mark != null)
            {
                return mark;
            }
            ElControlWireMark wireMark = cable.WireMark;
            mark = new ElWireMark();
            mark.MarkName = wireMark.MarkName;
            // The category is fixed to CONTROL; the other properties are copied one by one from
            // the control mark.
            mark.WireCategory = DbWireCategory.CONTROL;
            mark.DbDocument = wireMark.DbDocument;
            mark.Сomment = wireMark.Сomment;
            mark.SpecСomment = wireMark.SpecСomment;
            mark.Voltage = wireMark.Voltage;
            mark.HigherPermTemp = wireMark.HigherPermTemp;
            mark.LowerPermTemp = wireMark.LowerPermTemp;
            mark.IsolationMaterial = wireMark.IsolationMaterial;
            mark.Material = wireMark.Material;
            mark.WireShellFire = wireMark.WireShellFire;
            mark.WireArmor = wireMark.WireArmor;
            // After saving, the mark is read back from the row and cached under its own
            // MarkNameMain, so later cables in the same run can find it.
            IDataObject markRow = markTable.AddNewDataObject();
            markRow.SaveObject(mark);
            mark = markRow.Object as ElWireMark;
            existMarks.Add(mark.MarkNameMain, mark);
            return mark;
        }

        // Properties
        public int PriorityLevel =>
            0;
    }
}
