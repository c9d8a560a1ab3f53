/*
 * Creates drawing objects through wrappers from the platform WoFactory and, in several methods,
 * attaches data records to them through one shared ObjDataProxy. A typical method gets a new
 * wrapper and calls Create with an object type, class, type id, view id and a null id. It disposes
 * the wrapper and returns null unless Create gives ErrCode.sOK. It then opens the wrapper, sets
 * properties or adds data, and closes it. Methods that draw call Draw and, on failure, Delete and
 * Dispose before returning null. IsObjectData decides whether some methods attach data, and types
 * added with AddRotationModeType switch rotation mode on while CreateObject draws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;
using Galmeria.Acad;
using Galmeria.Platform.ModuleBase;
namespace Galmeria.Acad
{
    public class WoCreatorComponent : ModuleBase.CwComponent
    {

        [NotCheckedFieldOrPropCwComponent]
        readonly List<Type> _rotationModeTypeList = new List<Type>();


        public override int initialize()
        {
            // The proxy is initialised before the base component, so it is ready once initialize
            // returns.
            _dataProxy.initialize();

            return base.initialize();
        }


        /// <summary>
        /// Добавить тип объекта который будет иметь режим вращения элемента при его установке на чертеже
        /// </summary>
        /// <param name="rotationType"></param>
        public void AddRotationModeType(Type rotationType)
        {
            // Duplicates are accepted; CreateObject only tests whether the list contains a type.
            _rotationModeTypeList.Add(rotationType);
        }

        [NotCheckedFieldOrPropCwComponent]
        readonly ObjDataProxy _dataProxy = new ObjDataProxy();

        public bool IsObjectData { get { return _dataProxy.UseUgoData; } set { _dataProxy.UseUgoData = value; } }

        public WoDataCreatorInfo WoDataSettings { get { return _dataProxy.WoDataSettings; } }



        #region Общие процедуры удаления и добавления

        /// <summary>
        /// Удаление объекта
        /// </summary>
        /// <param name="id">Глбоальні идентификатор объекта удаляется</param>
        public void Delete(GlobalId id)
        {
            // A fresh wrapper performs the delete and is disposed straight away by the using
            // block.
            using (var wo = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper())
            {
                wo.Delete(id);
            }
        }

        #endregion

        #region Создание объекта заранее без рисования на чертеже, для создания потом меню вставки

        public string CreateUgoView(WoUgoData ugo_data)
        {
            string ugo_name = ugo_data.UgoName;
            // Returns the UGO name only when it resolves to a non-null id in the given file;
            // otherwise it returns an empty string.
            ObjectId ugo_id = ToolwareModule.AcadServices.Ugo.getUgoId(ugo_data.FileName, ugo_name);
            if (ugo_id.IsNull) return "";

            return ugo_name;
        }
        /// <summary>
        /// Создание сложного объект без рисования на чертеже, для создания потом меню вставки
        /// </summary>
        /// <param name="typeId"></param>
        /// <returns></returns>
        public IWsWoWrapper CreateEmptyComplex(int typeId)
        {
            IWsWoWrapper ww = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper();
            // Created with null view and null second id and without data. The wrapper is returned
            // unopened and becomes the caller's to dispose.
            var ret = ww.Create(WiseObjectType.WO_COMPLEX, ClassType.CLASS_COMPLEX, typeId, ObjectId.Null, ObjectId.Null);
            // Create reports success as ErrCode.sOK, so any other code counts as failure.
            // The half-built wrapper is disposed so nothing leaks to the caller.
            if (ret != ErrCode.sOK) { ww.Dispose(); return null; }

            return ww;
        }

        /// <summary>
        /// Создание точки привязки без рисования на чертеже, для создания потом меню вставки
        /// </summary>
        /// <param name="typeId"></param>
        /// <returns></returns>
        public IWsWoWrapper CreateDotField(int typeId)
        {
            IWsWoWrapper ww = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper();
            var ret = ww.Create(WiseObjectType.WO_DOTFIELD, ClassType.CLASS_DOTFIELD, typeId, ObjectId.Null, ObjectId.Null);
            if (ret != ErrCode.sOK) { ww.Dispose(); return null; }

            // Data is attached only when IsObjectData is on, and the wrapper is opened only for
            // that step.
            if (IsObjectData)
            {
                ww.Open();
                _dataProxy.addWoDataByDataId(ww, typeId);
                ww.Close();
            }
            return ww;
        }
        /// <summary>
        /// Создание простого объекта без рисования на чертеже, для создания потом меню вставки
        /// </summary>
        /// <param name="viewId"> Идентификатор ЮГО для новогоо объекта или null если надо создать для существующего </param>
        /// <param name="objType"> Тип объекта </param>
        /// <returns></returns>
        public IWsWoWrapper CreateEmptyObject(ObjectId viewId, Type objType)
        {
            try
            {
                // GetTypeId turns the CLR type into a data type id. An id of 0 or below skips data
                // creation further down, but the object is still created.
                int DataTypeId; DataTypeId = ToolwareModule.UgoTypes.GetTypeId(objType);

                IWsWoWrapper ww = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper();
                // viewId becomes the object's view; per the parameter description, a null id here
                // is the case of creating for an existing view.
                var ret = ww.Create(WiseObjectType.WO_ELEMENT, ClassType.CLASS_ELEMENT, DataTypeId, viewId, ObjectId.Null);
                if (ret != ErrCode.sOK) { ww.Dispose(); return null; }

                // workWith binds the wrapper to the new object's global id before Open, so the
                // following Open and Close act on that object.
                ww.workWith(ww.GlbId);
                ww.Open();

                // Создаем для него данные
                if (DataTypeId > 0) _dataProxy.addWoDataByUgoData(ww, DataTypeId);

                // Data is added whenever the id is positive, whatever IsObjectData says. Any
                // exception from the type lookup onwards is logged, traced and turned into a null
                // result.
                ww.Close();
                return ww;
            }
            catch (Exception e) { Studio.Utils.ExceptionLogger.Log(e); Trace.WriteLine(e.ToString()); }

            return null;
        }




        #endregion


        /// <summary>
        /// Создать данные для ЮГО
        /// </summary>
        /// <param name="ugo_data">Данные ЮГО для объекта</param>
        /// <returns></returns>
        public IWsWoWrapper CreateEmptyObject(WoUgoData ugo_data)
        {
            try
            {
                    // Создаем объекты без рисования
                ObjectId ugo_id = ToolwareModule.AcadServices.Ugo.getUgoId(ugo_data.FileName, ugo_data.UgoName);
                if (ugo_id.IsNull) return null;

                IWsWoWrapper ww = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper();
                // UgoComplex chooses between a complex and an element, both created with the same
                // type id and the resolved UGO as view. After Open, an element gets UgoModifier as
                // its modifier flag and a complex gets UgoElemDesc as its tooltip.
                ErrCode ret; if (!ugo_data.UgoComplex) { ret = ww.Create(WiseObjectType.WO_ELEMENT, ClassType.CLASS_ELEMENT, ugo_data.UgoElemTypeId, ugo_id, ObjectId.Null); }
                else ret = ww.Create(WiseObjectType.WO_COMPLEX, ClassType.CLASS_COMPLEX, ugo_data.UgoElemTypeId, ugo_id, ObjectId.Null);

                if (ret != ErrCode.sOK) { ww.Dispose(); return null; }

                ww.workWith(ww.GlbId);
                ww.Open();

                // Объект можно модифицировать
                if (!ugo_data.UgoComplex) ww.Element.ModifierBehaivior = ugo_data.UgoModifier;
                else ww.WoDrive.TooltipString = ugo_data.UgoElemDesc;


                // Создаем для него данные
                if (ugo_data.UgoElemTypeId > 0) _dataProxy.addWoDataByUgoData(ww, ugo_data.UgoElemTypeId);

                // The stretch flag and default size are copied while the wrapper is still open,
                // before Close: DefW goes to DefX and DefH to DefY.
                ww.IsStretch = ugo_data.IsStretch;
                ww.DefX = ugo_data.DefW;
                ww.DefY = ugo_data.DefH;

                ww.Close();

                return ww;
            }
            catch (Exception e) { Studio.Utils.ExceptionLogger.Log(e); Trace.WriteLine(e.ToString()); }

            return null;
        }

        /// <summary>
        /// Like the overload taking a view id, but with no view, and data is added through
        /// addWoDataByDataId instead of addWoDataByUgoData. It is again added for any positive id,
        /// regardless of IsObjectData.
        /// </summary>
        public IWsWoWrapper CreateEmptyObject(Type objType)
        {
            try
            {
                IWsWoWrapper ww = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper();
                int DataTypeId = ToolwareModule.UgoTypes.GetTypeId(objType);
                var ret = ww.Create(WiseObjectType.WO_ELEMENT, ClassType.CLASS_ELEMENT, DataTypeId, ObjectId.Null, ObjectId.Null);
                if (ret != ErrCode.sOK) { ww.Dispose(); return null; }

                ww.workWith(ww.GlbId);
                ww.Open();

                // Создаем для него данные
                if (DataTypeId > 0) _dataProxy.addWoDataByDataId(ww, DataTypeId);

                ww.Close();

                return ww;
            }
            catch (Exception e) { Studio.Utils.ExceptionLogger.Log(e); Trace.WriteLine(e.ToString()); }

            return null;
        }

        /// <summary>
        /// Создание сложного объекта
        /// </summary>       
        public IWsWoWrapper CreateObject(WoUgoData ugo_data)
        {
            try
            {
                // Создаем объекты и рисуем
                ObjectId ugo_id = ToolwareModule.AcadServices.Ugo.getUgoId(ugo_data.FileName, ugo_data.UgoName);
                if (ugo_id.IsNull) return null;
                IWsWoWrapper ww = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper();
                ErrCode ret; if (!ugo_data.UgoComplex) { ret = ww.Create(WiseObjectType.WO_ELEMENT, ClassType.CLASS_ELEMENT, ugo_data.UgoElemTypeId, ugo_id, ObjectId.Null); }
                else ret = ww.Create(WiseObjectType.WO_COMPLEX, ClassType.CLASS_COMPLEX, ugo_data.UgoElemTypeId, ugo_id, ObjectId.Null);
                if (ret != ErrCode.sOK) { ww.Dispose(); return null; }

                ww.workWith(ww.GlbId);
                ww.Open();

                // Объект можно модифицировать
                if (!ugo_data.UgoComplex) ww.Element.ModifierBehaivior = ugo_data.UgoModifier;
                else ww.WoDrive.TooltipString = ugo_data.UgoElemDesc;

                // Создаем для него данные
                if (ugo_data.UgoElemTypeId > 0) _dataProxy.addWoDataByUgoData(ww, ugo_data.UgoElemTypeId);

                ww.IsStretch = ugo_data.IsStretch;
                ww.DefX = ugo_data.DefW;
                ww.DefY = ugo_data.DefH;

                ww.Close();

                // The inner block makes drawing all-or-nothing. If Draw does not return sOK, the
                // object is deleted and the wrapper disposed. If Draw throws, Delete is attempted,
                // Dispose always runs and the exception is rethrown to the outer catch, which logs
                // it and returns null.
                try
                {
                    // An id of -1 skips the type lookup. For a type registered through
                    // AddRotationModeType, rotation mode is switched on for this one Draw.
                    if(ugo_data.UgoElemTypeId != -1)
                    {
                        Type type = ToolwareModule.UgoTypes.GetTypeById(ugo_data.UgoElemTypeId);
                        if (type != null && _rotationModeTypeList.Contains(type))
                        {
                            ToolwareModule.AcadServices.DrawService.switchElemRotationModeOn();
                        }
                    }

                    // Draw is given the object's own ObjId, and any result other than sOK counts
                    // as failure.
                    if (ww.Draw(ww.ObjId) != ErrCode.sOK)
                    {
                        ww.Delete();
                        ww.Dispose();

                        return null;
                    }
                }
                catch(Exception)
                {
                    try { ww.Delete(); }
                    finally { ww.Dispose(); }
                    throw;
                }
                finally
                {
                    // Rotation mode is switched off after every draw attempt, whether or not it
                    // was switched on, so it never stays on after this call.
                    ToolwareModule.AcadServices.DrawService.switchElemRotationModeOff();
                }

                return ww;
            }
            catch (Exception e) { Studio.Utils.ExceptionLogger.Log(e); Trace.WriteLine(e.ToString()); }

            return null;
        }

        /// <summary>
        /// Добавить фитинг просто родителя
        /// </summary>
        /// <param name="isDraw"></param>
        /// <returns></returns>
        public IWsWoWrapper addFitting(bool isDraw)
        {
            // Получить тип фитинга
            int DataTypeId = this.WoDataSettings.FittDataId;

            // Получить файл ЮГО для фитингов
            string[] FitFiles = ToolwareModule.AcadServices.Ugo.getUgoFiles();
            // With no UGO files there is nothing to look in, and null is returned.
            if (FitFiles.Length == 0) return null;

            // Получить ID ЮГО по DataTypeId (на только для первого)
            string fitui = null;
            // Takes the first UGO in the list whose element type id equals the fitting data id.
            // Its name is then resolved only in the first file returned by getUgoFiles.
            foreach (var item in ToolwareModule.AcadServices.Ugo.getUgoList())
            {
                if (item.UgoElemTypeId == DataTypeId)
                {
                    fitui = item.UgoName;
                    break;
                }
            }

            if (string.IsNullOrEmpty(fitui)) return null;

            ObjectId ObjectUgoId = ToolwareModule.AcadServices.Ugo.getUgoId(FitFiles[0], fitui);
            if (ObjectUgoId.IsNull) return null;
            IWsWoWrapper ww = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper();
            // Created under the element object type but with CLASS_FITTING and the resolved UGO as
            // view.
            ErrCode ret = ww.Create(WiseObjectType.WO_ELEMENT, ClassType.CLASS_FITTING, DataTypeId,
                ObjectUgoId, ObjectId.Null);
            if (ret != ErrCode.sOK) { ww.Dispose(); return null; }

            ww.workWith(ww.GlbId);
            // Here data is attached before any drawing, whereas the connector methods below draw
            // first and attach data afterwards.
            if (IsObjectData)
            {
                ww.Open();
                _dataProxy.addWoDataByDataId(ww, DataTypeId);
                ww.Close();
            }

            // Рисуем объект на чертеже
            if (isDraw && ww.Draw(ww.ObjId) != ErrCode.sOK)
            {
                // Reached only when isDraw is true and Draw failed. With isDraw false the object
                // is returned undrawn, and Draw is never called.
                ww.Delete();
                ww.Dispose();

                return null;
            }
            return ww;
        }





        public IWsWoWrapper CreateEmptyConnector(Type objType)
        {
            // The connector type id comes from the given CLR type rather than from WoDataSettings.
            int DataTypeId = ToolwareModule.UgoTypes.GetTypeId(objType);

            // Создаем без рисования
            IWsWoWrapper ww = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper();
            ErrCode ret = ww.Create(WiseObjectType.WO_CONNECTOR, ClassType.CLASS_CONNECTOR, DataTypeId, ObjectId.Null, ObjectId.Null);
            if (ret != ErrCode.sOK) { ww.Dispose(); return null; }

            // Добавляем данные
            ww.Open();
            // Data is attached unconditionally, regardless of IsObjectData.
            // SetDefaultDataForConnector then builds and saves a default node of objType.
            _dataProxy.addWoDataByDataId(ww, DataTypeId);
            ww.Close();

            SetDefaultDataForConnector(ww, objType);

            return ww;
        }
        public IWsWoWrapper CreateEmptyConnector()
        {
            // Получить тип связей
            int DataTypeId = this.WoDataSettings.ConnDataId;

            // Создаем без рисования
            IWsWoWrapper ww = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper();
            // Uses the connection type from WoDataSettings. Unlike the typed overload, it attaches
            // data only with IsObjectData and sets no default node data.
            ErrCode ret = ww.Create(WiseObjectType.WO_CONNECTOR, ClassType.CLASS_CONNECTOR, DataTypeId, ObjectId.Null, ObjectId.Null);
            if (ret != ErrCode.sOK) { ww.Dispose(); return null; }

            // Добавляем данные
            if (IsObjectData)
            {
                ww.Open();
                _dataProxy.addWoDataByDataId(ww, DataTypeId);
                ww.Close();
            }


            return ww;
        }

        /// <summary>
        /// Добавляем между любыми двумя точками просто родителя
        /// </summary>
        /// <returns></returns>
        public IWsWoWrapper addConnector()
        {
            // Создаем связи тип ("Трубопровод")
            // Получить тип связей
            int DataTypeId = WoDataSettings.ConnDataId;

            // Создаем связь (трубу) без рисования
            IWsWoWrapper ww = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper();
            ErrCode ret = ww.Create(WiseObjectType.WO_CONNECTOR, ClassType.CLASS_CONNECTOR, DataTypeId, ObjectId.Null, ObjectId.Null);
            if (ret != ErrCode.sOK) { ww.Dispose(); return null; }

            ww.Open();
            // The trunk flag is copied from the current settings while the wrapper is open, before
            // Draw, so the drawn connector already carries it.
            ww.Connector.IsTrunk = ToolwareModule.AcadServices.AcadSettings.IsTrunk;
            ww.Close();
            // Рисуем объект на чертеже
            if (ww.Draw(ww.ObjId) != ErrCode.sOK)
            {
                // A failed draw removes the created connector, so the caller gets null and no
                // half-made object.
                ww.Delete();
                ww.Dispose();

                return null;
            }

            // Используем данные
            if (IsObjectData)
            {
                // Data is attached only after a successful draw; the default node follows after
                // that.
                ww.Open();
                _dataProxy.addWoDataByDataId(ww, DataTypeId);
                ww.Close();
            }

            // Устанавливаем данные для трубы по умолчанию
            SetDefaultDataForConnector(ww);

            return ww;
        }

        /// <summary>
        /// Добавляем без установки связей и рисования
        /// </summary>
        /// <returns></returns>
        public IWsWoWrapper addEmptyConnector()
        {
            // Создаем связи тип ("Трубопровод")
            // Получить тип связей
            int DataTypeId = WoDataSettings.ConnDataId;

            // Создаем связь (трубу) без рисования
            IWsWoWrapper ww = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper();
            ErrCode ret = ww.Create(WiseObjectType.WO_CONNECTOR, ClassType.CLASS_CONNECTOR, DataTypeId, ObjectId.Null, ObjectId.Null);
            if (ret != ErrCode.sOK) { ww.Dispose(); return null; }

            // Follows addConnector without Draw: the connector gets its trunk flag, data and
            // default node but is not placed on the drawing.
            ww.Open();
            ww.Connector.IsTrunk = ToolwareModule.AcadServices.AcadSettings.IsTrunk;
            ww.Close();

            // Используем данные
            if (IsObjectData)
            {
                ww.Open();
                _dataProxy.addWoDataByDataId(ww, DataTypeId);
                ww.Close();
            }

            // Устанавливаем данные для трубы по умолчанию
            SetDefaultDataForConnector(ww);

            return ww;
        }


        /// <summary>
        /// Добавляем между двумя точками криволинейную связь
        /// </summary>
        /// <returns></returns>
        public IWsWoWrapper addCurveConnector()
        {
            // Создаем связи тип ("Трубопровод")
            // Получить тип связей
            int DataTypeId = WoDataSettings.ConnDataId;

            // Создаем связь (трубу) без рисования 
            // Объекту указываем его ElemId
            // Выбираем его
            ObjectId SelId = ToolwareModule.AcadServices.Selection.selectCurve();
            // The user picks a curve first. A null selection returns null before any wrapper is
            // made. The selected curve id is passed as the view argument together with
            // CLASS_CURVE_CONN.
            if (SelId.IsNull) return null;

            IWsWoWrapper ww = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper();
            ErrCode ret = ww.Create(WiseObjectType.WO_CONNECTOR, ClassType.CLASS_CURVE_CONN, DataTypeId, SelId, ObjectId.Null);
            if (ret != ErrCode.sOK) { ww.Dispose(); return null; }


            ww.Open();
            ww.Connector.IsTrunk = ToolwareModule.AcadServices.AcadSettings.IsTrunk;
            ww.Close();
            // Рисуем объект на чертеже
            if (ww.Draw(ww.ObjId) != ErrCode.sOK)
            {
                ww.Delete();
                ww.Dispose();

                return null;
            }

            // Используем данные
            if (IsObjectData)
            {
                ww.Open();
                _dataProxy.addWoDataByDataId(ww, DataTypeId);
                ww.Close();
            }

            SetDefaultDataForConnector(ww);

            return ww;
        }

        public IWsWoWrapper addVerticalConnector()
        {
            // Создаем связи тип ("Трубопровод")
            // Получить тип связей
            int DataTypeId = WoDataSettings.ConnDataId;

            // Создаем связь (трубу) без рисования
            IWsWoWrapper ww = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper();
            ErrCode ret = ww.Create(WiseObjectType.WO_CONNECTOR, ClassType.CLASS_CONNECTOR, DataTypeId, ObjectId.Null, ObjectId.Null);
            if (ret != ErrCode.sOK) { ww.Dispose(); return null; }

            ww.Open();
            // Always marked vertical and trunk, without reading the IsTrunk setting that the other
            // connector methods copy.
            ww.Connector.IsVertival = true;
            ww.Connector.IsTrunk = true;
            ww.Close();

            // Рисуем объект на чертеже
            if (ww.Draw(ww.ObjId) != ErrCode.sOK)
            {
                ww.Delete();
                ww.Dispose();

                return null;
            }
            // Используем данные
            if (IsObjectData)
            {
                ww.Open();
                _dataProxy.addWoDataByDataId(ww, DataTypeId);
                ww.Close();
            }

            SetDefaultDataForConnector(ww);

            return ww;
        }
        /// <summary>
        /// Установить дефолтные данные для связи
        /// </summary>
        /// <param name="woWrap"></param>
        /// <param name="connType">Тип объекта. Если null или тип не соответствует AcadNode, данные не создаются</param>
        void SetDefaultDataForConnector(IWsWoWrapper woWrap, Type connType)
        {
            // A null type means no default data, and the method returns at once.
            if (connType == null) return;

            // Instantiates connType by its full name from its own assembly through a parameterless
            // constructor. A type that is not an AcadNode yields null, so nothing is saved.
            AcadNode acCond = connType.Assembly.CreateInstance(connType.FullName) as AcadNode;
            if (acCond == null) return;

            // The node is pointed at the wrapper's global id and attached while the wrapper is
            // open; Save runs only after Close.
            acCond.AcId = woWrap.GlbId;
            woWrap.Open();
            acCond.Attach(woWrap);
            woWrap.Close();

            acCond.Save();

        }

        void SetDefaultDataForConnector(IWsWoWrapper woWrap)
        {
            // Resolves the connection type from WoDataSettings.ConnDataId; an unknown id leaves
            // the connector without default data.
            Type connType = ToolwareModule.UgoTypes.GetTypeById(WoDataSettings.ConnDataId);

            if (connType == null) return;

            SetDefaultDataForConnector(woWrap, connType);
        }


        #region Функции создания данных

        /// <summary>
        /// Функция создания текста в кружке
        /// </summary>
        /// <param name="dataTypeName"></param>
        /// <returns></returns>
        public IWsWoWrapper createCircleText(string dataTypeName, int typeId)
        {
            // Создаем данные и рисуем
            IWsWoWrapper ww = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper();
            // Created as a circle-text element with no view and drawn at once. The tooltip and,
            // with IsObjectData, the data type are set only after a successful draw.
            var ret = ww.Create(WiseObjectType.WO_ELEMENT, ClassType.CLASS_CIRCLETEXT, typeId,
                ObjectId.Null, ObjectId.Null);
            if (ret != ErrCode.sOK) { ww.Dispose(); return null; }

            // Рисуем объект на чертеже
            if (ww.Draw(ww.ObjId) != ErrCode.sOK)
            {
                ww.Delete();
                ww.Dispose();

                return null;
            }

            ww.Open();

            ww.TooltipString = dataTypeName;

            ww.Close();

            //  Создаем данные для него
            if (IsObjectData)
            {
                ww.Open();
                ww.SetDataType(dataTypeName);
                ww.Close();
            }

            return ww;
        }
        /// <summary>
        /// Функция создания контура
        /// </summary>
        /// <param name="dataTypeName"></param>
        /// <param name="typeId"></param>
        /// <returns></returns>
        public IWsWoWrapper createContour(string dataTypeName, int typeId, bool isRect)
        {
            // Создаем данные и рисуем
            IWsWoWrapper ww = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper();
            var ret = ww.Create(WiseObjectType.WO_CONTOUR, ClassType.CLASS_CONTOUR, typeId, ObjectId.Null, ObjectId.Null);
            if (ret != ErrCode.sOK) { ww.Dispose(); return null; }

            // ContourIsCircle is remembered and forced to false for the drawing step. It is
            // restored whether drawing succeeded or not; for example, a circle contour is drawn
            // with the flag false and gets true back before the result is checked.
            ww.Open();
            bool circVal = ww.ContourIsCircle;
            ww.ContourIsCircle = false;
            ww.Close();

            // isRect uses the draw service's rectangle routine keyed by global id; otherwise the
            // regular Draw is used. Both results feed the same failure check.
            if (isRect)
            {
                ret = ToolwareModule.AcadServices.DrawService.createRectContour(ww.GlbId);
            }
            else
            {
                // Рисуем объект на чертеже
                ret = ww.Draw(ww.ObjId);
            }

            ww.Open();
            ww.ContourIsCircle = circVal;
            ww.Close();

            if (ret != ErrCode.sOK)
            {
                ww.Delete();
                ww.Dispose();

                return null;
            }

            // The data type name doubles as the tooltip, and with IsObjectData it is also set as
            // the object's data type.
            ww.Open();
            ww.TooltipString = dataTypeName;
            ww.Close();

            // Создаем данные для него
            if (IsObjectData)
            {
                ww.Open();
                ww.SetDataType(dataTypeName);
                ww.Close();
            }

            return ww;
        }
        /// <summary>
        /// Функция создания текстового элемента
        /// </summary>
        /// <param name="dataTypeName"></param>
        /// <param name="typeId"></param>
        /// <returns></returns>
        public IWsWoWrapper createTextElement(string dataTypeName, int typeId)
        {
            // Создаем данные и рисуем
            IWsWoWrapper ww = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper();
            var ret = ww.Create(WiseObjectType.WO_ELEMENT, ClassType.CLASS_NOTETEXT, typeId,
                ObjectId.Null, ObjectId.Null);
            if (ret != ErrCode.sOK) { ww.Dispose(); return null; }

            //Элемент можно деформировать 
            ww.Open();
            // The modifier flag is set right after Create and before Draw.
            ww.Element.ModifierBehaivior = true;
            ww.Close();

            // Рисуем объект на чертеже
            if (ww.Draw(ww.ObjId) != ErrCode.sOK)
            {
                ww.Delete();
                ww.Dispose();

                return null;
            }

            ww.Open();
            ww.TooltipString = dataTypeName;
            ww.Close();

            // Создаем данные для него
            if (IsObjectData)
            {
                ww.Open();
                ww.SetDataType(dataTypeName);
                ww.Close();
            }

            return ww;
        }
        /// <summary>
        /// Функция создания регионального элемента
        /// </summary>
        /// <param name="dataTypeName"></param>
        /// <param name="typeId"></param>
        /// <returns></returns>
        public IWsWoWrapper createRegionElement(string dataTypeName, int typeId)
        {
            // Создаем данные и рисуем
            IWsWoWrapper ww = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper();
            // Same sequence as createCircleText, with the region-element class.
            var ret = ww.Create(WiseObjectType.WO_ELEMENT, ClassType.CLASS_REGIONELEM, typeId,
                ObjectId.Null, ObjectId.Null);
            if (ret != ErrCode.sOK) { ww.Dispose(); return null; }

            // Рисуем объект на чертеже
            if (ww.Draw(ww.ObjId) != ErrCode.sOK)
            {
                ww.Delete();
                ww.Dispose();

                return null;
            }

            ww.Open();

            ww.TooltipString = dataTypeName;

            ww.Close();

            //  Создаем данные для него
            if (IsObjectData)
            {
                ww.Open();
                ww.SetDataType(dataTypeName);
                ww.Close();
            }

            return ww;
        }
        /// <summary>
        /// Функция создания текстовой таблицы
        /// </summary>
        /// <param name="tableData"></param>
        /// <param name="selectPos"></param>
        /// <returns></returns>
        public IWsWoWrapper createTextTable(string dataTypeName, int typeId, Studio.AcadTableData tableData, bool selectPos)
        {
            // Создаем данные и рисуем
            IWsWoWrapper ww = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper();
            ErrCode ret = ww.Create(WiseObjectType.WO_TEXTTABLE, ClassType.CLASS_TABLELIST, typeId,
                ObjectId.Null, ObjectId.Null);

            // Table content from tableData is written into the object through
            // AcadTextTable.CreateWo between Open and Close.
            ww.Open();
            AcadTextTable.CreateWo(ww, tableData);
            ww.Close();

            if (ret != ErrCode.sOK) { ww.Dispose(); return null; }

            // With selectPos false the table is not drawn and is returned with tooltip and data
            // set. With selectPos true, a failed Draw deletes and disposes it and null is
            // returned.
            if (selectPos)
            {
                if (ww.Draw(ww.ObjId) != ErrCode.sOK)
                {
                    ww.Delete();
                    ww.Dispose();

                    return null;
                }
            }

            ww.Open();
            ww.TooltipString = dataTypeName;
            ww.Close();

            // Создаем данные для него
            if (IsObjectData)
            {
                ww.Open();
                ww.SetDataType(dataTypeName);
                ww.Close();
            }

            return ww;
        }
        #endregion
    }
}
