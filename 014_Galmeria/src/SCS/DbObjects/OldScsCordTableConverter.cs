/*
 * Converts legacy SCS cord records into electrical wire records, and gives each one a wire mark
 * that is reused or newly created. Convert first indexes the existing marks by name and category.
 * Inside a progress-reporting pass it then creates one ElWire per convertible cord and deletes the
 * source cord. GetCordMark finds or adds the mark, and CreateNewWire copies the cord's fields. The
 * old-to-new id pairs are written to the static WireConverterToElWires.CordIdCashe, so that cord
 * references elsewhere can be remapped afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galmeria.Data;
using Galmeria.Reflection;
using Galmeria.Electrica;
using static GalvaRio.Utils;
using Galmeria.Studio.Forms;

namespace Galmeria.SCS.DbObjects
{
    [Obsolete]
    internal class OldScsCordTableConverter : IDbConverter
    {
        #region IDbConverter Members

        public void Convert(IDataTypedSource dataTypedSource)
        {
            // The id cache is reset on every call, even when the method returns early below, so it
            // only holds pairs from the latest conversion.
            WireConverterToElWires.CordIdCashe = new Dictionary<int, int>();
            
            if (dataTypedSource.DataObjects.Count == 0)
            {
                return;
            }

            IDataTypedSource wireMarkTable = dataTypedSource.DataSource.DataTypedSources[typeof(ElWireMark)];
            if (wireMarkTable == null)
            {
                return;
            }
            IDataTypedSource wireTable = dataTypedSource.DataSource.DataTypedSources[typeof(ElWire)];
            if (wireTable == null)
            {
                return;
            }

            // Existing marks are keyed by MarkNameMain followed by WireCategory. The first mark
            // seen for a key wins, and later duplicates are ignored.
            Dictionary<string, ElWireMark> exsistMarks = new Dictionary<string, ElWireMark>();
            ElWireMark mark;
            string name;
            foreach (IDataObject obj in wireMarkTable.DataObjects)
            {
                mark = obj.Object as ElWireMark;
                if (mark != null)
                {
                    name = mark.MarkNameMain + mark.WireCategory;
                    if (!exsistMarks.ContainsKey(name))
                    {
                        exsistMarks.Add(name, mark);
                    }
                }
            }

            IProgressShower shower = GalvaRio.Utils.ProgressShower.CreateInstance(string.Format("Конвертирование кабелей:{0}", dataTypedSource.Text), dataTypedSource.DataObjects.Count);
            // Begin/EndUpdateTypedSources bracket the whole pass, which adds marks, adds wires and
            // removes cords.
            dataTypedSource.DataSource.BeginUpdateTypedSources();
            shower.Start(state => 
            {
                state.ProgressHeaderText = string.Format("Конвертирование кабелей:{0}", dataTypedSource.Text);
                // The objects are iterated over a copy because RemoveDataObject changes
                // dataTypedSource.DataObjects during the loop.
                List<IDataObject> toRemove = new List<IDataObject>();
                toRemove.AddRange(dataTypedSource.DataObjects);
                DbScsCord cord;
                ElWireMark cordMark;
                foreach (IDataObject obj in toRemove)
                {
                    state.ProgressText = obj.Text;
                    cord = obj.Object as DbScsCord;
                    if (cord != null)
                    {
                        // Passing the dictionary lets marks created for earlier cords be reused by
                        // later cords in the same series and category.
                        cordMark = GetCordMark(ref exsistMarks, cord, wireMarkTable);
                        if (cordMark != null)
                        {
                            CreateNewWire(cordMark, cord, wireTable);
                            // A cord is removed, and progress advances, only when a mark was
                            // obtained. A cord with no mark stays in the source table.
                            dataTypedSource.RemoveDataObject(obj);
                            state.ProgressValue++;
                        }
                    }
                }
            });
            dataTypedSource.DataSource.EndUpdateTypedSources();
        }

        private void CreateNewWire(ElWireMark cordMark, DbScsCord cord, IDataTypedSource wireTable)
        {
            IDataObject newWireObj = wireTable.AddNewDataObject();
            ElWire wire = newWireObj.Object as ElWire;
            wire.DbName = cord.DbName;
            wire.ShortName = cord.ShortName;
            wire.WireMark = cordMark;
            wire.DbDescription = cord.DbComment;
            wire.IsAutoSpecDescription = false;
            wire.DbSpecDescription = cord.DbSpecDescription;
            wire.DbCode = cord.DbCode;
            wire.Manufacturer = cord.Manufacturer;
            wire.CableSystemType = cord.CableSystemType;
            // Pair-category marks get a pair count. Other categories get a conductor count, which
            // is taken from CordCordCount when it is positive and otherwise from pairs × 2. For
            // example, 0 cords and 4 pairs gives 8 conductors.
            if (cordMark.WireCategory == DbWireCategory.PAIR)
            {
                wire.ConductorsPairNumber = cord.CordPairCount;
            }
            else
            {
                if (cord.CordCordCount > 0)
                {
                    wire.ConductorsNumberL = cord.CordCordCount;
                }
                else
                {
                    wire.ConductorsNumberL = cord.CordPairCount*2;
                }
            }
            wire.Diameter = cord.Diameter;
            wire.Mass = cord.Mass;
            wire.CountPerBox = cord.CountPerBox;
            wire.Zr = cord.Resistance;
            wire.DbImageRef = cord.DbImageRef;
            newWireObj.SaveObject(wire);
            // The object is re-read after SaveObject, so the cached id is the DbId of the stored
            // wire.
            wire = newWireObj.Object as ElWire;
            if (wire != null)
            {
                //теперь нам надо в некоторых местах менять ссылку на кабель. 
                //отслеживать все сответсвия для реализации этого не вариант,
                //устроим кэширование конвертации и будем править ссылки
                //дкспичем то что все транзакции в конвертации производятся
                WireConverterToElWires.CordIdCashe.Add(cord.DbId, wire.DbId);
            }
        }

        private ElWireMark GetCordMark(ref Dictionary<string, ElWireMark> existMarks, DbScsCord cord, IDataTypedSource markTable)
        {
            // An EnvType other than CUPRUM or OPTIC keeps the PAIR category and an empty category
            // name.
            string catName = string.Empty;
            DbWireCategory mc = DbWireCategory.PAIR;
            switch (cord.EnvType)
            {
                case CordTypeEnum.CUPRUM: mc = DbWireCategory.PAIR; catName = "Медный"; break;
                case CordTypeEnum.OPTIC: mc = DbWireCategory.OPTIC; catName = "Оптический"; break;
            }
            // The cord's series names the mark. A cord without a series falls back to the category
            // name, so all such copper cords share one mark.
            string markName = string.IsNullOrEmpty(cord.DbSeries) ? catName : cord.DbSeries;
            string key = markName + mc;
            ElWireMark mark;
            existMarks.TryGetValue(key, out mark);
            if (mark != null)
            {
                return mark;
            }

            // A new mark is only created on a cache miss. It is stored in markTable and cached
            // under the same key, so later cords with the same key reuse it.
            mark = new ElWireMark();
            mark.WireCategory = mc;
            mark.MarkName = markName;
            mark.DbDocument = cord.Standart;
            IDataObject newMarkObj = markTable.AddNewDataObject();
            newMarkObj.SaveObject(mark);
            mark = newMarkObj.Object as ElWireMark;
            if (mark != null)
            {
                existMarks.Add(key, mark);
            }
            return mark;
        }


        public int PriorityLevel
        {
            get { return 0; }
        }

        #endregion
    }
}
