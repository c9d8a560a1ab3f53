/*
 * Imports rows of text cells into a typed data source. Row 0 names one field per column, row 1 is
 * skipped, and data starts at row 2. Prepare maps column indexes to parent, primitive and
 * file-reference fields. Each data row is then checked for resolvable parents and for an identical
 * existing object. A row that passes is converted into a new object, linked to parent objects
 * (which may be created on the way) and logged. Every outcome goes to an ImportExportLog that
 * ShowLog or ShowLogs display.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Galmeria.Studio;
using System.Windows.Forms;
using Galmeria.Studio.Tree;
using Galmeria.Studio.Forms;
using Galmeria.Utils;
using Galmeria.Reflection;
using Galmeria.Data;
using Galmeria.Design;



namespace Galmeria.Data
{
    class ExcelImporter
    {
        private DataTypedSource _typedSource;

        private ImportExportLog _log = new ImportExportLog();
        /// <summary>
        /// Every row's Columns list is indexed by the same column numbers as the header row at
        /// index 0.
        /// </summary>
        private List<IRow> _rows;
        /// <summary>
        /// These column-index-to-field maps are filled by Prepare; a column found in none of them
        /// is never written and never compared.
        /// </summary>
        private Dictionary<int, DataFieldParent> _parentFields = new Dictionary<int, DataFieldParent>();
        private Dictionary<int, DataFieldPrimitive> _primitiveFields = new Dictionary<int, DataFieldPrimitive>();
        private Dictionary<int, DataFieldFileReference> _fileRefFields = new Dictionary<int, DataFieldFileReference>();
        /// <summary>
        /// The column used as the key text of log entries: 0 unless Prepare finds a primitive field
        /// marked Main.
        /// </summary>
        private int _mainField = 0;

        public ExcelImporter( DataTypedSource typedSource, List<IRow> rows )
        {
            _typedSource = typedSource;
            _rows = rows;
        }

        /// <summary>
        /// Clears the log and column maps before a run.
        /// </summary>
        private void Init()
        {
            _log.Clear();
            _parentFields.Clear();
            _primitiveFields.Clear();
            _fileRefFields.Clear();
        }

        public ImportExportLog Log
        {
            get { return _log; }
            set { _log = value; }
        }

        /// <summary>
        /// Resolves each header name in a fixed order: parent, then primitive, then file reference,
        /// and the first match wins. Read-only fields are skipped, so they are neither imported nor
        /// used for duplicate checks. The result is false when any header names no known field.
        /// </summary>
        private bool Prepare()
        {
            bool success = true;

            for ( int i = 0; i < _rows[0].Columns.Count; i++ )
            {
                IDataField field = _typedSource.DataType.DataFields[_rows[0].Columns[i]];
                if ( field != null && field.IsReadOnly )
                    continue;
                DataFieldParent p = ( DataFieldParent )_typedSource.DataType.DataFieldsParent[_rows[0].Columns[i]];
                if ( p != null )
                {
                    _parentFields.Add( i, p );
                    continue;
                }
                DataFieldPrimitive pr = ( DataFieldPrimitive )_typedSource.DataType.DataFieldsPrimitive[_rows[0].Columns[i]];
                if ( pr != null )
                {
                    _primitiveFields.Add( i, pr );
                    if ( pr.Main )
                        _mainField = i;
                    continue;
                }
                DataFieldFileReference fr = ( DataFieldFileReference )_typedSource.DataType.DataFieldsFileReference[_rows[0].Columns[i]];
                if ( fr != null )
                {
                    _fileRefFields.Add( i, fr );
                    continue;
                }

                string fieldName = _rows[0].Columns[i];
                if ( string.IsNullOrEmpty( fieldName.TrimStart() ) )
                    fieldName = "<пусто>";
                success = false;
            }

            return success;
        }

        private void Import( IProgressState state )
        {
            // Starts at 2 because row 0 holds field names and row 1 is not imported.
            for ( int i = 2; i < _rows.Count; i++ )
            {
                // Stops a row whose parent cells cannot be resolved before anything is added for
                // it.
                if ( !ExistParents( _rows[i].Columns, i ) )//проверка существования таблиц по именам
                    continue;

                // Skips a row that duplicates an existing object; ExistObject logs it as ignored.
                if ( ExistObject( _rows[i].Columns, i ) )
                    continue;

                // The object is added and accepted before its values are validated, so every
                // failure path below has to remove it again.
                DataObject dataObject = _typedSource.AddNewDataObject();
                _typedSource.AcceptChanges();

                try
                {
                    bool failFlag = false;
                    foreach ( int colunmNumber in _primitiveFields.Keys )//проверка корректности примитивных значений
                    {
                        try
                        {
                            object checkValue = null;

                            // An empty cell uses the field's default when one exists. Otherwise it
                            // goes to conversion: for an int field, Convert.ChangeType of ""
                            // throws, and the catch logs a format error; for a string field, "" is
                            // kept.
                            if ( string.IsNullOrEmpty( _rows[i].Columns[colunmNumber] ) && _primitiveFields[colunmNumber].HasDefaulValue )
                            {
                                checkValue = _primitiveFields[colunmNumber].DefaultValue;
                            }
                            else if ( _primitiveFields[colunmNumber].PropertyType.IsEnum )
                            {
                                // Enum cells are looked up by their display string through
                                // EnumManager.
                                checkValue = EnumManager.GetValueForString( _primitiveFields[colunmNumber].PropertyType, _rows[i].Columns[colunmNumber] );
                            }
                            else if ( _primitiveFields[colunmNumber].PropertyType == typeof( double ) )
                            {
                                checkValue = Galmeria.Studio.Utils.Converter.ToDouble( _rows[i].Columns[colunmNumber] );
                            }
                            else if ( _primitiveFields[colunmNumber].PropertyType == typeof( bool ) )
                            {
                                // BoolConverter accepts text such as "True" or "false"; any other
                                // text throws and is logged by the catch.
                                BoolConverter bc = new BoolConverter();
                                checkValue = bc.ConvertFromString( _rows[i].Columns[colunmNumber] );
                            }
                            else
                            {
                                checkValue = Convert.ChangeType( _rows[i].Columns[colunmNumber], _primitiveFields[colunmNumber].PropertyType );
                            }
                            // A null conversion result counts as a format error, the same as an
                            // exception.
                            if ( checkValue != null )
                            {
                                _primitiveFields[colunmNumber].SetValue( dataObject, checkValue );
                            }
                            else
                            {
                                _log.AddEntry( ImportExportErrorCode.Error,
                                    _rows[i].Columns[_mainField],
                                    string.Format( "Поле '{0}': Не верный формат данных (значение: '{1}')[Строка: {2}. Столбец: {3}]",
                                        _primitiveFields[colunmNumber].Text,
                                        _rows[i].Columns[colunmNumber],
                                        i,
                                        colunmNumber ) );
                                // All primitive columns are still checked after a failure, so each
                                // bad cell gets its own log entry.
                                failFlag = true;
                            }
                        }
                        catch
                        {
                            _log.AddEntry( ImportExportErrorCode.Error,
                                _rows[i].Columns[_mainField],
                                string.Format( "Поле '{0}': Не верный формат данных (значение: '{1}')[Строка: {2}. Столбец: {3}]",
                                    _primitiveFields[colunmNumber].Text,
                                    _rows[i].Columns[colunmNumber],
                                    i,
                                    colunmNumber ) );
                            failFlag = true;
                        }
                    }
                    try
                    {
                        // File-reference columns take the raw cell text; an exception here fails
                        // the row without its own log entry.
                        foreach ( int colunmNumber in _fileRefFields.Keys )//заполнение путей к файлам
                        {
                            _fileRefFields[colunmNumber].SetValue( dataObject, _rows[i].Columns[colunmNumber] );
                        }
                    }
                    catch
                    {
                        failFlag = true;
                    }


                    // A failed row's object is removed and the removal accepted; only the per-cell
                    // entries above describe the failure.
                    if ( failFlag )
                    {
                        _typedSource.RemoveDataObject( dataObject );
                        _typedSource.AcceptChanges();
                        continue;
                    }

                    // Looks each parent up by Text equal to the cell. If none matches and the type
                    // service says that type's objects are built, a new parent is created with the
                    // cell as its Text. Otherwise the parent stays null.
                    foreach ( int colunmNumber in _parentFields.Keys )//обработка родительских значений
                    {
                        DataTypedSource parentTypedSource = _typedSource.DataSource.DataTypedSources[_parentFields[colunmNumber].RelationType];
                        DataObject parent = null;

                        foreach ( DataObject tmp in parentTypedSource.DataObjects )
                        {
                            if ( tmp.Text == _rows[i].Columns[colunmNumber] )
                            {
                                parent = tmp;
                                break;
                            }
                        }
                        if ( parent == null && AddIn.TypeService.IsNeedBuildDataObject( parentTypedSource.DataType.Type ) )
                        {
                            parent = parentTypedSource.AddNewDataObject();
                            // Accepted once after adding and again after setting Text.
                            parentTypedSource.AcceptChanges();
                            parent.Text = _rows[i].Columns[colunmNumber];
                            parentTypedSource.AcceptChanges();
                        }

                        _parentFields[colunmNumber].SetParentData( dataObject, parent );
                    }

                    _typedSource.AcceptChanges();

                    _log.AddEntry( ImportExportErrorCode.Successful, dataObject.Text, string.Format( "Добавлен.[Строка: {0}.]", i ) );
                }
                catch
                {
                    // On any other exception the object is removed if it is still present, and a
                    // generic error naming the row index is logged.
                    if ( _typedSource.DataObjects.Contains( dataObject ) )
                    {
                        _typedSource.RemoveDataObject( dataObject );
                        _typedSource.AcceptChanges();
                    }
                    _log.AddEntry( ImportExportErrorCode.Error, "Не известная ошибка. Строка " + i );
                }
                finally
                {
                    // Progress runs by row index, up to the row count the ProgressShower was
                    // given.
                    state.ProgressValue = i;
                }

            }
        }

        internal void Import()
        {
            Init();
            // Needs at least the header row, the skipped row and one data row.
            if ( _rows.Count < 3 )
            {
                this._log.AddEntry( ImportExportErrorCode.Error, "Неверный формат данных. Кол-во строк должно быть больше трех." );
                return;
            }
            // Columns Prepare could not map stay out of every map and are simply left out of the
            // import.
            Prepare();
            ProgressShower progressShower = new ProgressShower( string.Format( "Импортирование: {0}", _typedSource.Text ), _rows.Count );
            // BeginUpdate and EndUpdate bracket the whole run on the target collection.
            _typedSource.DataObjects.BeginUpdate();
            progressShower.Start( new DoWorkWithProgress( this.Import ) );
            _typedSource.DataObjects.EndUpdate();
        }

        /// <summary>
        /// Scans every existing object for each row; the first object whose mapped primitive,
        /// file-reference and parent columns all match is logged as ignored.
        /// </summary>
        private bool ExistObject( List<string> list, int rowNumber )
        {
            foreach ( DataObject dataObject in _typedSource.DataObjects )
            {
                if ( CheckPrimitiveFields( list, dataObject ) && CheckParentFields( list, dataObject ) )
                {
                    _log.AddEntry( ImportExportErrorCode.Ignored, dataObject.Text, string.Format( "Существует. [Строка: {0}.]", rowNumber ) );
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A parent column matches when the existing object has a parent whose Text equals the
        /// cell, or has no parent and the cell is empty. An empty cell never matches a linked parent.
        /// </summary>
        private bool CheckParentFields( List<string> list, DataObject dataObject )
        {
            foreach ( int key in _parentFields.Keys )
            {
                DataObject parent = ( DataObject )_parentFields[key].GetParentData( dataObject );
                if ( parent == null ? !string.IsNullOrEmpty( list[key] ) : parent.Text != list[key] )
                {
                    return false;
                }
            }
            return true;
        }

        private bool CheckPrimitiveFields( List<string> list, DataObject dataObject )
        {
            foreach ( int key in _primitiveFields.Keys )
            {
                object value = _primitiveFields[key].GetValue( dataObject );
                if ( _primitiveFields[key].PropertyType.IsEnum )
                {
                    // An enum value is matched by its display string, the same form Import parses
                    // cells from.
                    if ( EnumManager.GetStringValue( _primitiveFields[key].PropertyType, Enum.ToObject( _primitiveFields[key].PropertyType, value ) ) != list[key] )
                    {
                        return false;
                    }
                    continue;
                }
                if ( _primitiveFields[key].PropertyType == typeof( bool ) )
                {
                    BoolConverter bc = new BoolConverter();
                    if ( bc.ConvertToString( value ) != list[key] )
                        return false;
                    else
                        continue;
                }
                if ( _primitiveFields[key].PropertyType == typeof( double ) )
                {
                    if ( Galmeria.Studio.Utils.Converter.ToDouble( value.ToString() ) != Galmeria.Studio.Utils.Converter.ToDouble( list[key] ) )
                    {
                        return false;
                    }
                    continue;
                }
                if ( _primitiveFields[key].PropertyType == typeof( int ) )
                {
                    if ( Galmeria.Studio.Utils.Converter.ToInt( value.ToString() ) != Galmeria.Studio.Utils.Converter.ToInt( list[key] ) )
                    {
                        return false;
                    }
                    continue;
                }
                if ( Galmeria.Studio.Utils.Converter.ToString( value ) != list[key] )
                {
                    return false;
                }
            }
            // File references are compared as plain strings.
            foreach ( int key in _fileRefFields.Keys )
            {
                object value = _fileRefFields[key].GetValue( dataObject );
                if ( Galmeria.Studio.Utils.Converter.ToString( value ) != list[key] )
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Empty parent cells are not checked. Each failing parent column is logged before
        /// returning, so one row can log several errors. A missing parent object is accepted when
        /// the type service reports that objects of that type are built, because Import then
        /// creates it.
        /// </summary>
        private bool ExistParents( List<string> list, int rowNumber )
        {
            bool result = true;
            foreach ( int key in _parentFields.Keys )
            {
                if ( !string.IsNullOrEmpty( list[key] ) )
                {
                    DataTypedSource parentTypedSource = _typedSource.DataSource.DataTypedSources[_parentFields[key].RelationType];
                    if ( parentTypedSource == null )
                    {
                        _log.AddEntry( ImportExportErrorCode.Error,
                            list[_mainField],
                            string.Format( "Поле '{0}': Не найдена таблица [Строка: {1}. Столбец: {2}]",
                                _parentFields[key].Text,
                                rowNumber,
                                key ) );
                        result = false;
                        continue;
                    }
                    DataObject parent = null;
                    foreach ( DataObject tmp in parentTypedSource.DataObjects )
                    {
                        if ( tmp.Text == list[key] )
                        {
                            parent = tmp;
                            break;
                        }
                    }
                    if ( parent == null && AddIn.TypeService.IsNeedBuildDataObject( parentTypedSource.DataType.Type ) == false )
                    {
                        _log.AddEntry( ImportExportErrorCode.Error,
                            list[_mainField],
                            string.Format( "Поле '{0}': Не найден элемент '{1}' в таблице '{2}'. [Строка: {3}. Столбец: {4}]",
                                _parentFields[key].Text,
                                list[key],
                                parentTypedSource.Text,
                                rowNumber,
                                key ) );
                        result = false;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Opens a non-modal window over several logs; ShowLog does the same for this importer's
        /// own log.
        /// </summary>
        internal static void ShowLogs( List<ImportExportLog> logs )
        {
            Galmeria.Studio.ExcelImporterLogForm form = new Galmeria.Studio.ExcelImporterLogForm();
            form.StartPosition = FormStartPosition.CenterScreen;
            form.SetLogs( logs );
            form.Show();
            form.Activate();
        }
        internal void ShowLog()
        {
            Galmeria.Studio.ExcelImporterLogForm form = new Galmeria.Studio.ExcelImporterLogForm();
            form.StartPosition = FormStartPosition.CenterScreen;
            form.SetLog( this._log );
            form.Show();
            form.Activate();
        }

        internal ImportExportLog GetLog()
        {
            return _log;
        }
    }


}
