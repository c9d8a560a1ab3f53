/*
 * Hands report data to a separate helper executable that sits next to this assembly. The data is
 * written with BinaryFormatter to temp files, and the helper is started with a mode word and the
 * file paths. ToOoWriter first converts rows to AcadTableData, keeping only each cell's value, and
 * ToRows converts back. When the helper executable is absent, both entry points return without
 * doing anything.
 */
using System.Collections.Generic;
using Galmeria.Studio;
using System;
using System.Reflection;
using System.IO;
using System.Diagnostics;
using Galmeria.Studio.Utils;
using Galmeria.Utils;
using System.Runtime.Serialization.Formatters.Binary;
using System.Linq;

namespace Galmeria.DocumentReport
{
    public static class OoBridge
    {
        public static void ToOoCalc(AcadTableData tableData)
        {
            string fileName = GetFileName();
            if (!File.Exists(fileName))
            {
                return;
            }

            String dataFileName = SaveTableData(tableData);
            if (string.IsNullOrEmpty(dataFileName))
            {
                return;
            }

            // All parts form one quoted argument joined by '%', here "calc%<data file>".
            ProcessStartInfo info = new ProcessStartInfo(fileName);
            info.Arguments += "\"" + CALC;
            info.Arguments += "%" + dataFileName;
            info.Arguments += "\"";

            Process.Start(info);
        }

        private static String GetFileName()
        {
            string path_assem = Assembly.GetAssembly(typeof(OoBridge)).Location;
            String dir = Path.GetDirectoryName(path_assem);
            return Path.Combine(dir, APP_NAME);
        }

        public static void ToOoWriter(string templatePath, IList<Row> rows, ICustomFieldValuesSource source = null)
        {
            string fileName = GetFileName();
            if (!File.Exists(fileName))
            {
                return;
            }

            AcadTableData tableData = ConvertToTableData(rows);
            String dataFileName = SaveTableData(tableData);
            if (string.IsNullOrEmpty(dataFileName))
            {
                return;
            }

            // The argument takes the form "writer%<template>%<data file>", with "%<custom fields
            // file>" added before the closing quote when a source is given.
            ProcessStartInfo info = new ProcessStartInfo(fileName);
            info.Arguments += "\"" + WRITER;
            info.Arguments += "%" + templatePath; 
            info.Arguments += "%" + dataFileName;
            if (source != null)
            {
                // The dictionary from GetCustomFieldValues is serialized as it is, so a type
                // BinaryFormatter cannot handle only produces a logged error.
                String customFileNames = SaveTableData(source.GetCustomFieldValues());
                if (string.IsNullOrEmpty(customFileNames))
                {
                    return;
                }
                info.Arguments += "%" + customFileNames;
            }
            info.Arguments += "\"";

            Process.Start(info);
        }

        public const string CALC = "calc";
        public const string WRITER = "writer";
        private const string APP_NAME = "Galmeria.OoReportGeneratorProcess.exe";

        /// <summary>
        /// GetTempFileName creates the file, and the stream replaces its content. A serialization
        /// error is logged and the path is still returned, so the caller starts the helper with
        /// whatever was written.
        /// </summary>
        private static String SaveTableData(object data)
        {
            String fileName = Path.GetTempFileName();
            FileStream stream = new FileStream(fileName, FileMode.Create);
            
            try
            {
                BinaryFormatter formater = new BinaryFormatter();
                formater.Serialize(stream, data);
            }
            catch (Exception error)
            {
                ExceptionLogger.Log(error);
            }
            finally
            {
                stream.Close();
            }

            return fileName;
        }

        private static AcadTableData ConvertToTableData(IList<Row> rows)
        {
            AcadTableData result = new AcadTableData();
            // No rows gives an empty AcadTableData, which is still saved and passed on to the
            // helper.
            if (rows.Count == 0)
            {
                return result;
            }

            foreach (Row row in rows)
            {
                AcadTableLineData tableLine = GetTableLine(row);
                result.Content.Add(tableLine);
            }

            return result;
        }

        private static AcadTableLineData GetTableLine(Row row)
        {
            AcadTableLineData tableLine = new AcadTableLineData();
            
            // Only Value is copied, so row and column spans do not survive the conversion.
            foreach (ICell cell in row.Cells)
            {
                tableLine.AddField(cell.Value);
            }

            return tableLine;
        }

        public static IList<Row> ToRows(AcadTableData tableData)
        {
            return tableData.Content.Select<AcadTableLineData, Row>(CreateRowFromLine).ToList();
        }

        /// <summary>
        /// Each field becomes a new Cell built from its text alone, so ToRows restores cell values
        /// but not merges.
        /// </summary>
        private static Row CreateRowFromLine(AcadTableLineData line)
        {
            Row row = new Row();
            foreach (string field in line.Fields)
            {
                row.Cells.Add(new Cell(field));
            }

            return row;
        }
    }
}
