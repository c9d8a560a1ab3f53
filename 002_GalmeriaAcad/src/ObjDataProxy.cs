/*
 * Sets a data type on a drawing-object wrapper, resolving the type name from a numeric id through
 * the Ugo type registry. Nothing is applied unless UseUgoData is true. initialize must run before
 * an id lookup, because it fills the registry reference that addWoDataByDataId reads.
 */
using System;

namespace Galmeria.Acad
{
    public class ObjDataProxy
    {
        private bool _useUgoData;
        
        private IDataFieldRegisterService _dataService;

        private IUgoTypes _ugoTypes;

        public void initialize()
	    {
            _dataService = ToolwareModule.AcadServices.DataReg;
            _ugoTypes = ToolwareModule.UgoTypes;
	    }

        
        /// <summary>
        /// Only exposed through WoDataSettings; the methods here never read it.
        /// </summary>
        private WoDataCreatorInfo _woDataInfo = new WoDataCreatorInfo();
        public WoDataCreatorInfo WoDataSettings
        {
            get { return _woDataInfo; }
        }

        public void addWoDataByUgoData(IWsWoWrapper woWrap, int UgoElemTypeId)
        {
            if (woWrap == null) {
                throw new Exception("addWoDataByUgoData to null object");
            }
            addWoDataByDataId(woWrap, UgoElemTypeId);
        }

        public void addWoDataByDataId(IWsWoWrapper woWrap, int dataId)
        {
            if (woWrap == null)
            {
                throw new Exception("addWoDataByDataId to null object");
            }
            // A negative id returns silently without touching the wrapper.
            if(dataId < 0)  {
                return;
            }
            if (_useUgoData)
            {
                var typeName = _ugoTypes.GetTypeName(dataId);
                // An id with no registered name is skipped rather than applied as an empty type.
                if (!string.IsNullOrEmpty(typeName)) {
                    addWoDataByName(woWrap, typeName);
                }
            }
        }

        public void addWoDataByName(IWsWoWrapper woWrap, string dataName)
        {
            // Direct calls are also ignored while UseUgoData is false.
            if (_useUgoData)
            {
                woWrap.WoDrive.SetDataType(dataName);
            }
        }

        public bool UseUgoData
        {
            get { return _useUgoData; }
            set { _useUgoData = value; }
        }

    }
}
