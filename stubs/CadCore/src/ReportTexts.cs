// Stand-in for the CAD core: the named text settings of its reports and tables (a text style and a height for each
// name, as the CAD's text settings dialog keeps them). The program that plays the CAD system inserts them; a name that
// was never inserted has no style and no height.
using System.Collections.Generic;
using Galmeria.Acad;

namespace WsAcadWrapper
{
    internal sealed partial class ReportService
    {
        private readonly Dictionary<string, TextStyleSettingsRecord> _texts = new Dictionary<string, TextStyleSettingsRecord>();

        private TextStyleSettingsRecord Text(string name)
        {
            TextStyleSettingsRecord text;
            return _texts.TryGetValue(name, out text) ? text : null;
        }

        ErrCode IAcadReportService.InsertTextStyle(string name, string DescName, double textSize)
        {
            if (_texts.ContainsKey(name))
                return ErrCode.eAlreadyExist;
            _texts.Add(name, new TextStyleSettingsRecord { Name = name, Description = DescName, Size = textSize });
            return ErrCode.sOK;
        }

        ErrCode IAcadReportService.SetTextHeight(string name, double height)
        {
            TextStyleSettingsRecord text = Text(name);
            if (text == null)
                return ErrCode.eNotFound;
            text.Size = height;
            return ErrCode.sOK;
        }

        ErrCode IAcadReportService.SetTextStyle(string name, string styleName)
        {
            TextStyleSettingsRecord text = Text(name);
            if (text == null)
                return ErrCode.eNotFound;
            text.StyleName = styleName;
            return ErrCode.sOK;
        }

        string IAcadReportService.GetTextStyle(string name) { TextStyleSettingsRecord text = Text(name); return text == null ? null : text.StyleName; }
        double IAcadReportService.GetTextHeight(string name) { TextStyleSettingsRecord text = Text(name); return text == null ? 0 : text.Size; }
    }
}
