/*
 * Keeps a catalogue of room prototype records in memory under one RoomRecordMaster root and stores
 * it as a table file in a RoomPrototypes folder under the user data path. initialize only computes
 * the folder and default file paths, so it must run before activate. activate builds an empty root
 * and fills it from the current file when the folder exists, and deactivate writes it back.
 * Creating or opening another file first saves the current records, then swaps _filePath and the
 * root. The editor form and SelectPrototype then work on the root of the file chosen last.
 */
using System;
using System.IO;
using Galmeria.Acad;
using Galmeria.ModuleBase;
using Galmeria.Platform.ModuleBase;
using Galmeria.Studio.Utils;
using GalvaRio;
using Galmeria.Utils;
using System.Windows.Forms;
using Galmeria.Studio.Tree;

namespace Galmeria.Electrica
{
    /// <summary>
    /// Сервис прототипов комнат эл.моделей
    /// </summary>
    public class ElRoomPrototypeSrv:CwComponent
    {
        /// <summary>
        /// Файл с записями прототипов
        /// </summary>
        [NotCheckedFieldOrPropCwComponent]
	    private string _filePath;
        /// <summary>
        /// Директория с файлами прототипов комнат
        /// </summary>
        [NotCheckedFieldOrPropCwComponent]
        private string _dirPath;

        /// <summary>
        /// Корневая запись всех прототипов
        /// </summary>
        [NotCheckedFieldOrPropCwComponent()]
	    private RoomRecordMaster _prototypeMaster;

        /// <summary>
        /// Инициализация
        /// </summary>
        /// <returns></returns>
        public override int initialize()
        {
            // The folder stays fixed under the user data path; only _filePath changes later, when
            // another file is created or opened.
            _dirPath = Path.Combine(ToolwareModule.AcadServices.GlobVars.UserDataPath, "RoomPrototypes");
           _filePath = Path.Combine(_dirPath, "roomPrototypes.prt");
            
            return base.initialize();
        }

        /// <summary>
        /// Активизация
        /// </summary>
        /// <returns></returns>
        public override int activate()
        {
            // The root is replaced on each activation, and its caption carries the file name, e.g.
            // "Прототипы комнат (roomPrototypes.prt)".
            _prototypeMaster = CreateMasterRecord(_filePath);
            // Loading is attempted only when the folder exists; otherwise the catalogue starts
            // empty.
            if (Directory.Exists(_dirPath))
            {
                
                LoadRecords();

            }
            return base.activate();
        }
        
        /// <summary>
        /// Деактивация
        /// </summary>
        /// <returns></returns>
        public override int deactivate()
        {
            // Writes edits made since activation to the current file before the base deactivation
            // runs.
            SaveRecords();
            return base.deactivate();
        }

        /// <summary>
        /// Сохранить записи прототипов 
        /// </summary>
        internal void SaveRecords()
        {
            // The root is null before activate has run, so there is nothing to write.
            if (_prototypeMaster == null) return;
            if (!Directory.Exists(_dirPath )  )
            {
                // With no folder and no records nothing is written, so an empty catalogue never
                // creates the folder; once the folder exists, an empty list is still passed to
                // TableFile.Save.
                if (_prototypeMaster.Children.Count == 0) return;
                Directory.CreateDirectory(_dirPath);
            }

            // Children are copied into a typed list for TableFile.Save; the loop's cast relies on
            // the root's child collection being typed to ElRoomPrototypeRecord.
            var records = new System.Collections.Generic.List<ElRoomPrototypeRecord>();
            foreach (ElRoomPrototypeRecord prototypeRecord in _prototypeMaster.Children)
            {
                records.Add(prototypeRecord);
            }
            TableFile.Save(typeof(ElRoomPrototypeRecord), records, _filePath);
        }

        /// <summary>
        /// Загрузить записи из файла
        /// </summary>
        private void LoadRecords()
        {
            // Clearing first keeps a reload from duplicating records already under the root.
            _prototypeMaster.Children.Clear();
            System.Collections.IList records = TableFile.Open(typeof(ElRoomPrototypeRecord), _filePath);
            foreach (ElRoomPrototypeRecord prototypeRecord in records)
            {
                _prototypeMaster.Children.Add(prototypeRecord);
            }
        }

        /// <summary>
        /// Отобразить справочник прототипов в автокаде
        /// </summary>
        public void ShowPrototypeEditorForm()
        {
            // The form gets this service and the current root; the using block disposes it once
            // the modal dialog closes.
            using (ElPrototypeEditForm frm = new ElPrototypeEditForm(this))
            {
                frm.SetData(_prototypeMaster);
                frm.ShowDialog();
            }

        }

        /// <summary>
        /// Добавить новый прототип в справочник
        /// </summary>
        internal void AddNewRecord()
        {
            // The record is added only in memory and reaches disk on the next SaveRecords.
            var prototype = new ElRoomPrototypeRecord();
            _prototypeMaster.Children.Add(prototype);
        }

        /// <summary>
        /// Удалить запись о прототипе
        /// </summary>
        /// <param name="prototype">Прототип</param>
        internal void DeletePrototype(ElRoomPrototypeRecord prototype)
        {
            // Before activate the root is null, and the call does nothing.
            if (_prototypeMaster != null)
                _prototypeMaster.Children.Remove(prototype);
        }

        /// <summary>
        /// Создать новый файл
        /// </summary>
        internal RoomRecordMaster CreateNewPrototypeFile()
        {
            // Current records are written to the old file before _filePath is switched.
            SaveRecords();
            string fileName;
            using (NewPrototypeDialog dialog = new NewPrototypeDialog())
            {
                dialog.ShowDialog();
                // Cancel returns null and leaves the current file and root unchanged.
                if (dialog.DialogResult == DialogResult.Cancel) return null;
                fileName = dialog.FileName;
            }
            if (string.IsNullOrEmpty(fileName)) return null;
            var ext = Path.GetExtension(fileName);
            // A missing or different extension gets .prt appended: "rooms" becomes "rooms.prt" and
            // "rooms.txt" becomes "rooms.txt.prt", while "rooms.PRT" is kept because the
            // comparison ignores case.
            if (!string.Equals(ext, ".prt", StringComparison.OrdinalIgnoreCase))// явно не указанное расширение
            {
                fileName = fileName + ".prt";
            }
            fileName = Path.Combine(_dirPath, fileName);
            // A folder that did not exist cannot already hold the file, so the duplicate check
            // runs only in the else branch.
            if (!Directory.Exists(_dirPath))
            {
                Directory.CreateDirectory(_dirPath);
            }
            else if (File.Exists(fileName))
            {
                var message = "Файл '" + Path.GetFileName(fileName) + "' уже существует";
                GalvaRio.Utils.MessageBox.Show(message, "Ошибка", BvMessageBoxButton.OK, BvMessageBoxImage.Error);
                return null;
            }
            
            // The new root is empty, and nothing is written yet; the file appears on disk at the
            // next SaveRecords, which writes even an empty list once the folder exists.
            _filePath = fileName;
            _prototypeMaster = CreateMasterRecord(fileName);
            
            return _prototypeMaster;
        }

        /// <summary>
        /// Открыть файл с прототипами
        /// </summary>
        internal RoomRecordMaster OpenPrototypeFile()
        {
            SaveRecords();
            OpenFileDialog openFileDialog = new OpenFileDialog();
            if (Directory.Exists(_dirPath))
            {
                openFileDialog.InitialDirectory = _dirPath;
            }
            else
            {
                openFileDialog.InitialDirectory = ToolwareModule.AcadServices.GlobVars.UserDataPath;
            }

            openFileDialog.Filter = "Room prototype files (*.prt)|*.prt";
           // Any result other than OK returns null and keeps the current file.
           if(openFileDialog.ShowDialog() != DialogResult.OK ) return null;

           // The chosen file may lie outside _dirPath; _dirPath itself is unchanged, so new files
           // still go to the RoomPrototypes folder.
           _filePath = openFileDialog.FileName;
           _prototypeMaster = CreateMasterRecord(_filePath);
           LoadRecords();

            return _prototypeMaster;
        }

        /// <summary>
        /// Создать корневую запись с прототипами
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private RoomRecordMaster CreateMasterRecord(string fileName)
        {
            return new RoomRecordMaster()
                       {
                           Text = "Прототипы комнат (" + Path.GetFileName(fileName) +")"
                       };
        }

        /// <summary>
        /// Выбрать прототип из справочника
        /// </summary>
        /// <returns>Вернет NULL, если нажата отмена.</returns>
        internal ElRoomPrototypeRecord SelectPrototype()
        {
            // This uses the same form as the editor, with its choose button shown; only a Yes
            // result returns the form's selection, and any other close returns null.
            using (ElPrototypeEditForm frm = new ElPrototypeEditForm(this))
            {
                frm.ChooseBtnVisible = true;
                frm.SetData(_prototypeMaster);
                frm.ShowDialog();
                if (frm.DialogResult != DialogResult.Yes) return null;
                return frm.SelectedPrototype;
            }
        }

    }
}
