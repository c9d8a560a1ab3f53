/*
 * Declares the shared write contract for document generators and the enums that choose which
 * office application produces text or spreadsheet output, with EnumAttribute pairing each value
 * with a display name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Galmeria.Reflection;
using Galmeria.Studio.DocCore;
using Galmeria.Utils;

namespace Galmeria.DocumentReport
{
    public interface IDocumentGenerator
    {
        /// <summary>
        /// The overloads take prepared rows, a record type with its list, or a DocReport, each with
        /// a template path.
        /// </summary>
        void Write(IList<Row> rows, string templatePath);
        void Write(IList<Row> rows, string templatePath, ICustomFieldValuesSource source);
        void Write(Type rowType, IList recordList, string templatePath);
        void Write(Type rowType, IList recordList, string templatePath, ICustomFieldValuesSource source);
        void Write(DocReport docReport, string templatePath, ICustomFieldValuesSource source);
        bool UseCustomTemplate { get; set; }
    }

    [EnumAttribute(DocumentMode.MS_WORD, "Microsoft Word", DocumentMode.OO_WRITER, "OpenOffice.org Writer")]
    public enum DocumentMode
    {
        MS_WORD,
        OO_WRITER
    }

    [EnumAttribute(TableMode.MS_EXCEL, "Microsoft Excel", TableMode.OO_CALC, "OpenOffice.org Calc")]
    public enum TableMode
    {
        MS_EXCEL,
        OO_CALC
    }
}
