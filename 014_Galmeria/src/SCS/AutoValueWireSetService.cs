/*
 * Fills electrical fields of selected wire data objects from five reference tables. initialize
 * loads the tables from the user data folder and registers each with the table view service.
 * SetValuesToWire then shows a dialog, and for each usable wire it runs one lookup per enabled
 * group. Each lookup scans its table in stored order, takes the first row whose keys match the
 * wire exactly, and writes a named data field only when the found value is non-zero (positive for
 * currents and resistances). The tables are fields shared by every lookup, so InitTables must run
 * before SetValuesToWire.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.Data;
using Galmeria.Electrica;
using Galmeria.Electrica.Wires;
using Galmeria.ModuleBase;
using Galmeria.Platform.ModuleBase;
using Galmeria.Utils;
using IDataObject = Galmeria.Data.IDataObject;

namespace Galmeria.SCS
{
    /// <summary>
    /// The five table fields below stay null until InitTables runs; every Set method dereferences
    /// them.
    /// </summary>
    public class AutoValueWireSetService : CwComponent
    {
        [NotCheckedFieldOrPropCwComponent]
        private CaeColumnInfoTable<DtIsolationThickness> _isolation;
        [NotCheckedFieldOrPropCwComponent]
        private CaeColumnInfoTable<DtLongLoadCurrent> _longLoadCurrent;
        [NotCheckedFieldOrPropCwComponent]
        private CaeColumnInfoTable<DtWireResistanceZ> _wireResistanceZ;
        [NotCheckedFieldOrPropCwComponent]
        private CaeColumnInfoTable<DtContactResistance> _contactResistance;
        [NotCheckedFieldOrPropCwComponent]
        private CaeColumnInfoTable<DtWireResistance> _wireResistance;

        public override int initialize()
        {
            // Tables are loaded before base.initialize so that they exist by the time the
            // component counts as initialized.
            InitTables(ToolwareModule.AcadServices.GlobVars.UserDataPath);

            return base.initialize();
        }

        /// <summary>
        /// Each table file is expected at path\DocData\&lt;type name&gt;.xml, e.g. "C:\Data" gives
        /// "C:\Data\DocData\DtWireResistance.xml". Each call creates new table objects and
        /// registers them again with the table view service.
        /// </summary>
        public void InitTables(string path)
        {
            string docDataPath = Path.Combine(path, @"DocData");

            this._isolation = new CaeColumnInfoTable<DtIsolationThickness>
                                  (Path.Combine(docDataPath, @"DtIsolationThickness.xml"));
            this._isolation.TableName = "Толщина изоляции";
            this._isolation.Description = "";
            // Registering the table with the view service is what makes it visible in the table
            // viewer; the fields keep their own references for lookups.
            CaeModule.TableViewService.AddTable(this._isolation);

            this._longLoadCurrent = new CaeColumnInfoTable<DtLongLoadCurrent>
                                        (Path.Combine(docDataPath, @"DtLongLoadCurrent.xml"));
            this._longLoadCurrent.TableName = "DtLongLoadCurrent";
            this._longLoadCurrent.Description = "";
            CaeModule.TableViewService.AddTable(this._longLoadCurrent);

            this._wireResistanceZ = new CaeColumnInfoTable<DtWireResistanceZ>
                                        (Path.Combine(docDataPath, @"DtWireResistanceZ.xml"));
            this._wireResistanceZ.TableName = "DtWireResistanceZ";
            this._wireResistanceZ.Description = "";
            CaeModule.TableViewService.AddTable(this._wireResistanceZ);

            this._contactResistance = new CaeColumnInfoTable<DtContactResistance>
                                          (Path.Combine(docDataPath, @"DtContactResistance.xml"));
            this._contactResistance.TableName = "Сопротивление контактов";
            this._contactResistance.Description = "";
            CaeModule.TableViewService.AddTable(this._contactResistance);

            this._wireResistance = new CaeColumnInfoTable<DtWireResistance>
                                       (Path.Combine(docDataPath, @"DtWireResistance.xml"));
            this._wireResistance.TableName = "Сопротивление проводов";
            this._wireResistance.Description = "";
            CaeModule.TableViewService.AddTable(this._wireResistance);
        }

        /// <summary>
        /// The dialog's flags decide which groups are written. Objects whose Object is not an
        /// ElWire are skipped silently.
        /// </summary>
        internal void SetValuesToWire(List<IDataObject> objects)
        {
            using (ElWireFillerForm wireFiller = new ElWireFillerForm())
            {
                // Cancelling the dialog leaves every object untouched.
                if (wireFiller.ShowDialog() != DialogResult.OK)
                    return;

                ElWire wire;
                // The using block restores the cursor even if a lookup throws partway through the
                // list.
                using (GalvaRio.Utils.Cursor.SetCursor(BvCursors.Wait))
                {
                    foreach (IDataObject tempObj in objects)
                    {
                        wire = tempObj.Object as ElWire;
                        // All lookups dereference the wire mark, its conductor material and its
                        // isolation material, so a wire missing any of them gets no values at all.
                        if (wire == null || wire.WireMark == null ||
                            wire.WireMark.Material == null ||
                            wire.WireMark.IsolationMaterial == null)
                            continue;

                        // Runs on every usable wire; the four R/X flags are checked inside
                        // SetResistanses, while the other groups are gated here.
                        SetResistanses(wire, tempObj, wireFiller);
                        if (wireFiller.Z)
                            SetResistanceZ(wire, tempObj);
                        if (wireFiller.LongCur)
                            SetLongCurrent(wire, tempObj);
                        if (wireFiller.Contact)
                            SetContactResistance(wire, tempObj);
                        if (wireFiller.Isol)
                            SetIsolationThickness(wire, tempObj);

                    }
                }
            }
        }

        /// <summary>
        /// Row keys are the conductor material name, Sm equal to the phase section, and Sz equal to
        /// the PEN section when the wire has PEN conductors, otherwise the phase section again.
        /// </summary>
        private void SetResistanceZ(ElWire wire, IDataObject dataObj)
        {
            double resistance = 0;
            foreach (DtWireResistanceZ tempData in _wireResistanceZ.ValuesT)
            {
                if (tempData.Material != wire.WireMark.Material.CondMatName)
                    continue;
                if (tempData.Sm != wire.SectionalAreaL)
                    continue;
                // Example: phase 16 with one PEN conductor of 10 needs a row with Sm 16 and Sz 10;
                // with no PEN conductors it needs Sm 16 and Sz 16.
                if (wire.ConductorsNumberPEN > 0)
                {
                    if (tempData.Sz != wire.SectionalAreaPEN)
                        continue;
                }
                else
                {
                    if (tempData.Sz != wire.SectionalAreaL)
                        continue;
                }
                resistance = tempData.Z;
                break;
            }
            // Zero doubles as "not found", so a matching row whose Z is 0 writes nothing and
            // leaves the old field value in place.
            if (resistance != 0)
            {
                dataObj.DataType.DataFields["FullSpecificResistance"].SetValue
                    (dataObj, resistance);
            }
        }

        /// <summary>
        /// Matches voltage, phase section and isolation material name; the first row matching all
        /// three wins.
        /// </summary>
        private void SetIsolationThickness(ElWire wire, IDataObject dataObj)
        {
            double thickness = 0;
            foreach (DtIsolationThickness tempData in _isolation.ValuesT)
            {
                if (wire.WireMark.Voltage != tempData.Voltage)
                    continue;
                if (tempData.Section != wire.SectionalAreaL)
                    continue;
                if (tempData.IsolationMaterial != wire.WireMark.IsolationMaterial.MaterialName)
                    continue;
                thickness = tempData.Thickness;
                break;
            }
            // A missing row and a row with thickness 0 both leave the field unchanged.
            if (thickness != 0)
            {
                dataObj.DataType.DataFields["isolationThickness"].SetValue
                    (dataObj, thickness);
            }
        }

        /// <summary>
        /// Keyed only by phase section and conductor material; conductor counts and the PEN section
        /// play no part.
        /// </summary>
        private void SetContactResistance(ElWire wire, IDataObject dataObj)
        {
            double resistance = 0;
            foreach (DtContactResistance tempData in _contactResistance.ValuesT)
            {
                if (tempData.Section != wire.SectionalAreaL)
                    continue;
                if (tempData.Material != wire.WireMark.Material.CondMatName)
                    continue;

                resistance = tempData.Resistance;
                break;
            }
            if (resistance != 0)
            {
                dataObj.DataType.DataFields["ContactResistance"].SetValue
                    (dataObj, resistance);
            }
        }

        /// <summary>
        /// Picks a current column from the first row matching material and phase section. The local
        /// is named resistance, but it holds the current value written to longLoadCurrent.
        /// </summary>
        private void SetLongCurrent(ElWire wire, IDataObject dataObj)
        {
            double resistance = 0;
            // Total conductors, phase plus PEN, choose the column: 1 selects the One columns, any
            // other count selects the Two columns.
            int condN = wire.ConductorsNumberL + wire.ConductorsNumberPEN;
            bool withAl = false;
            // Either of the two isolation material names switches the lookup to the columns with
            // the v suffix (OneIv, TwoIv).
            if (wire.WireMark.IsolationMaterial.MaterialName == "Вулканизированный полиэтилен")
                withAl = true;
            if (wire.WireMark.IsolationMaterial.MaterialName == "Сшитый полиэтилен")
                withAl = true;
            foreach (DtLongLoadCurrent tempData in _longLoadCurrent.ValuesT)
            {
                if (tempData.Material != wire.WireMark.Material.CondMatName)
                    continue;
                if (tempData.S != wire.SectionalAreaL)
                    continue;

                // The single-conductor case breaks out at once, so the 0.93 scaling below never
                // applies to it.
                if (condN == 1)
                {
                    if (withAl)
                        resistance = tempData.OneIv;
                    else
                        resistance = tempData.OneI;
                    break;
                }
                if (withAl)
                    resistance = tempData.TwoIv;
                else
                    resistance = tempData.TwoI;
                // Only a five-conductor wire is scaled, e.g. a table value of 100 becomes 93;
                // counts of 2, 3 or 4 use the table value unchanged.
                if (condN == 5)
                    resistance *= 0.93;
                break;
            }
            if (resistance > 0)
            {
                // The cast truncates toward zero, e.g. 93.7 is stored as 93.
                dataObj.DataType.DataFields["longLoadCurrent"].SetValue
                    (dataObj, (int)resistance);
            }
        }

        /// <summary>
        /// Finds one resistance row and writes R, X, R0 and X0 into their fields, each only if its
        /// dialog flag is set.
        /// </summary>
        private void SetResistanses(ElWire wire, IDataObject dataObj, ElWireFillerForm wireFiller)
        {
            double R = 0, X = 0, R0 = 0, X0 = 0;
            int condN = wire.ConductorsNumberL + wire.ConductorsNumberPEN;
            // Rows are split by conductor count: more than three conductors requires IsOne true,
            // e.g. 3 phase plus 1 PEN gives 4 and matches only rows with IsOne set; 3 phase alone
            // matches only rows with IsOne false.
            bool isOne = condN > 3;

            foreach (DtWireResistance tempData in _wireResistance.ValuesT)
            {
                if (tempData.Material != wire.WireMark.Material.CondMatName)
                    continue;

                if (tempData.Section1 != wire.SectionalAreaL)
                    continue;
                // Same Section2 rule as the Z lookup: PEN section when PEN conductors exist, phase
                // section otherwise.
                if (wire.ConductorsNumberPEN > 0)
                {
                    if (tempData.Section2 != wire.SectionalAreaPEN)
                        continue;
                }
                else
                {
                    if (tempData.Section2 != wire.SectionalAreaL)
                        continue;
                }
                if (tempData.IsOne != isOne)
                    continue;

                R = tempData.R;
                X = tempData.X;
                R0 = tempData.R0;
                X0 = tempData.X0;
                break;

            }
            // Only R decides whether the row was found; a row with R of 0 writes none of the four
            // values, even if X, R0 or X0 are non-zero.
            if (R > 0)
            {
                if (wireFiller.R1)
                {
                    dataObj.DataType.DataFields["SpecificActiveResistanceDirectSeq"].SetValue
                    (dataObj, R);
                }
                if (wireFiller.X1)
                {
                    dataObj.DataType.DataFields["SpecificReactanceDirectSeq"].SetValue
                    (dataObj, X);
                }
                if (wireFiller.R0)
                {
                    dataObj.DataType.DataFields["SpecificActiveResistanceNullSeq"].SetValue
                    (dataObj, R0);
                }
                if (wireFiller.X0)
                {
                    dataObj.DataType.DataFields["SpecificReactanceNullSeq"].SetValue
                    (dataObj, X0);
                }
            }
        }
    }
}
