using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Galmeria.Studio.Forms;
using Galmeria.Studio.Utils;

namespace Galmeria.Data
{
    /// <summary>
    /// Converts old databases: Access files (.mdb) into SQL CE files (.sdf) through the converter
    /// program beside this assembly (Galmeria.DataBaseConverter.exe, which needs the Jet engine),
    /// and columns kept under old field names into the current fields.
    /// </summary>
    public static class DataBaseConverter
    {
        private const string ConverterExe = "Galmeria.DataBaseConverter.exe";

        /// <summary>The .sdf made from the file, or the file itself when it could not be converted.</summary>
        public static string ConvertMdbToSdf(string mdbFile)
        {
            return ConvertMdbToSdf(new[] { mdbFile })[0];
        }

        /// <summary>One result per file, in order: its .sdf, or the file itself when not converted.</summary>
        public static string[] ConvertMdbToSdf(string[] mdbFiles)
        {
            if (mdbFiles.Length != 0)
            {
                var converter = Path.Combine(Path.GetDirectoryName(typeof(DataBaseConverter).Assembly.Location), ConverterExe);
                try
                {
                    var arguments = string.Join(" ", mdbFiles.Select(f => "\"" + f + "\""));
                    using (var process = Process.Start(new ProcessStartInfo(converter, arguments) { UseShellExecute = false, CreateNoWindow = true }))
                        process.WaitForExit();
                }
                catch (Exception e)
                {
                    ExceptionLogger.Log(e, "Не удалось преобразовать базы данных *.mdb");
                }
            }
            return mdbFiles.Select(f =>
            {
                var sdf = Path.ChangeExtension(f, "sdf");
                return File.Exists(sdf) ? sdf : f;
            }).ToArray();
        }

        /// <summary>
        /// Pictures kept under an old field name: the old column's value (the picture, or the name
        /// of its file in the folder named after the database) goes into the field, and the old
        /// column is dropped.
        /// </summary>
        public static void ConvertImages(IDataSource dataSource, Dictionary<IDataField, DataOldFieldNameAttributeBase> converters, IProgressState progressState)
        {
            var source = (DataSource)dataSource;
            foreach (var pair in converters)
            {
                string table = pair.Key.DataType.Name;
                string oldName = pair.Value.OldName;
                if (!source.ContainsSqlColumn(oldName, table) || !source.ContainsSqlColumn(pair.Key.Name, table))
                    continue;
                if (progressState != null)
                    progressState.ProgressText = string.Format("{0}: {1}", table, pair.Key.Name);

                var values = new List<KeyValuePair<int, object>>();
                using (var select = source.CreateDbCommand(string.Format("SELECT [id], [{0}] FROM [{1}]", oldName, table), source.DbConnection))
                using (var reader = select.ExecuteReader())
                    while (reader.Read())
                        values.Add(new KeyValuePair<int, object>(Convert.ToInt32(reader[0]), reader[1]));

                foreach (var value in values)
                {
                    var picture = GetPicture(source, value.Value);
                    if (picture == null)
                        continue;
                    using (var update = source.CreateDbCommand(string.Format("UPDATE [{0}] SET [{1}] = @value WHERE [id] = @id", table, pair.Key.Name), source.DbConnection))
                    {
                        AddParameter(update, "@value", picture);
                        AddParameter(update, "@id", value.Key);
                        update.ExecuteNonQuery();
                    }
                }
                source.RemoveSqlColumn(oldName, table);
            }
        }

        private static byte[] GetPicture(DataSource source, object value)
        {
            var bytes = value as byte[];
            if (bytes != null)
                return bytes;
            var fileName = value as string;
            if (string.IsNullOrEmpty(fileName) || string.IsNullOrEmpty(source.Path))
                return null;
            var path = Path.IsPathRooted(fileName)
                ? fileName
                : Path.Combine(Path.GetDirectoryName(source.Path), Path.GetFileNameWithoutExtension(source.Path), fileName);
            return File.Exists(path) ? File.ReadAllBytes(path) : null;
        }

        /// <summary>Values kept under an old field name move into the field; the old column is dropped.</summary>
        public static void ConvertPrimitiveTableField(IDataSource dataSource, Dictionary<IDataField, DataOldFieldNameAttributeBase> converters, IProgressState progressState)
        {
            var source = (DataSource)dataSource;
            foreach (var pair in converters)
            {
                string table = pair.Key.DataType.Name;
                string oldName = pair.Value.OldName;
                if (!source.ContainsSqlColumn(oldName, table) || !source.ContainsSqlColumn(pair.Key.Name, table))
                    continue;
                if (progressState != null)
                    progressState.ProgressText = string.Format("{0}: {1}", table, pair.Key.Name);
                using (var update = source.CreateDbCommand(string.Format("UPDATE [{0}] SET [{1}] = [{2}]", table, pair.Key.Name, oldName), source.DbConnection))
                    update.ExecuteNonQuery();
                source.RemoveSqlColumn(oldName, table);
            }
        }

        private static void AddParameter(DbCommand command, string name, object value)
        {
            var parameter = command.CreateParameter();
            parameter.ParameterName = name;
            parameter.Value = value;
            command.Parameters.Add(parameter);
        }
    }
}
