using System;
using System.Text;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Media;
using System.Windows;
using System.Drawing;

using Galmeria.Kit;
using Kit = Galmeria.Kit;
using Galmeria.Studio.Core;
using Galmeria.Studio.Tree;
using Galmeria.Studio.WPF.TreeControl.ViewModel;
using Forms = System.Windows.Forms;
using Studio.Kit.WPF;
using Galmeria.Studio.UnitTest;
using Galmeria.Studio.Utils;

namespace Galmeria.Studio.Solution
{
    /// <summary>
    /// Документ для файлов, кторые обрабатывает сама система
    /// </summary>
    class AnyFileDocument : Document<object>, IItemImageProvider
    {
        /// <summary>
        /// Small shell icon for the file's extension; stays null when no icon could be got.
        /// </summary>
        ImageSource _image;

        #region OS icon

        /// <summary>
        /// Размер иконки
        /// </summary>
        internal enum IconSize : uint
        {
            Large = 0x0,
            Small = 0x1
        }

        /// <summary>
        /// The CharSet must match the CharSet of the corresponding PInvoke signature
        /// </summary>
        private struct SHFILEINFO
        {
            public IntPtr hIcon;
            public IntPtr iIcon;
            public uint dwAttributes;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szDisplayName;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string szTypeName;
        }

        /// <summary>
        /// Получает информацию об объекте в файловой системе CWINDOWS 95 или выше. Параметры:
        /// </summary>
        /// <param name="pszPath">
        /// указатель на строку имени файла или директории, например, "C:\\WINDOWS"
        /// </param>
        /// <param name="dwFileAttributes">
        /// Используеться ТОЛЬКО ЕСЛИ вы указали SFGAO_USEFILEATTRIBUTES
        /// </param>
        /// <param name="psfi">
        /// Указатель на структуру SHFILEINFO, которая будет содержать информацию о файле
        /// </param>
        /// <param name="cbSizeFileInfo">
        /// Размер структуры SHFILEINFO в байтах
        /// </param>
        /// <param name="uFlags">
        /// Комбинация SHGFI_ флагов
        /// </param>
        /// <returns>
        /// Если функция успешна, возвращаемое значение - ненулевое. Если функция терпит неудачу, возвращаемое значение - нуль
        /// </returns>
        [DllImport("shell32.dll")]
        private static extern IntPtr SHGetFileInfo(
            string pszPath,
            uint dwFileAttributes,
            ref SHFILEINFO psfi,
            uint cbSizeFileInfo,
            uint uFlags);

        /// <summary>
        /// Получить иконку объекта
        /// </summary>
        private const uint SHGFI_ICON = 0x000000100;     // get icon

        /// <summary>
        /// Использовать атрибуты файла без обращения к нему
        /// </summary>
        private const uint SHGFI_USEFILEATTRIBUTES = 0x000000010;

        /// <summary>
        /// Уничтожает иконку
        /// </summary>
        [DllImport("user32.dll")]
        private static extern bool DestroyIcon(IntPtr handle);

        /// <summary>
        /// Получает иконку для файла с определённым расширением
        /// </summary>
        /// <param name="extension">Расширение (формат .extension, а не просто extension)</param>
        /// <param name="size">Размер иконки</param>
        /// <remarks>В случае ошибки получения иконки или не корректного входного параметра возвращается null</remarks>
        /// <returns>Иконка</returns>
        internal static System.Drawing.Icon IconFromExtension(string extension, IconSize size)
        {
            try
            {
                if (String.IsNullOrWhiteSpace(extension)) return null;

                // Accepts "txt" as well as ".txt"; with a leading dot the shell resolves the icon
                // by type only.
                if (extension[0] != '.') 
                    extension = '.' + extension;

                Icon icon;
                SHFILEINFO shinfo = new SHFILEINFO();
                // SHGFI_USEFILEATTRIBUTES makes the shell look only at the extension, so the file
                // need not exist. The size value is OR-ed in as a flag; Large is 0 and adds
                // nothing.
                SHGetFileInfo(extension, 0, ref shinfo, (uint)Marshal.SizeOf(shinfo), SHGFI_ICON | SHGFI_USEFILEATTRIBUTES | (uint)size);

                // The icon is cloned and the shell handle destroyed, because the caller owns only
                // the clone and the shell handle must be released with DestroyIcon.
                icon = Icon.FromHandle(shinfo.hIcon);
                Icon result = (Icon)icon.Clone();
                DestroyIcon(icon.Handle);

                return result;
            }
            catch (Exception ex)
            {
                // Any failure returns null, so callers must treat null as "no icon".
                ExceptionLogger.Log(ex);
                System.Diagnostics.Trace.Write("Error while trying to get icon for ");
                System.Diagnostics.Trace.Write(extension);
                System.Diagnostics.Trace.WriteLine(" :");
                System.Diagnostics.Trace.WriteLine(ex.ToString());
                return null;
            }
        }

        #endregion

        public AnyFileDocument(DocType type) : base(type)
        {
        }

        public override void Create(string path)
        {
            base.Create(path);
            // Path.GetExtension returns an empty string for a file without extension, which yields
            // no icon.
            System.Drawing.Icon icon = IconFromExtension(System.IO.Path.GetExtension(path), IconSize.Small);
            if (icon != null)
                _image = global::Studio.Kit.WPF.ImageConverter.Convert(icon.ToBitmap());
        }
        protected override void Serialize()
        {
        }

        protected override void Deserialize()
        {
        }

        /// <summary>
        /// Always returns null: the file is handed to its associated system program and no studio
        /// view is made.
        /// </summary>
        public override IView OpenView()
        {
            System.ComponentModel.CancelEventArgs ev = new System.ComponentModel.CancelEventArgs();
            // Subscribers can cancel to handle the file themselves.
            Core.Studio.Instance.Events.DocumentEvents.RaiseAnyFileDocumentOpening(this, ev);
            if (ev.Cancel)
                return null;

            var startInfo = new System.Diagnostics.ProcessStartInfo
            {
                UseShellExecute = true,
                Verb = "open",
                FileName = Path
            };

            // A missing file is reported and the document is removed from its parent.
            if (!File.Exists(Path))
            {
                GalvaRio.Utils.MessageBox.Show("Документ \"" + Path + "\" не найден.", "Ошибка открытия документа", Galmeria.Utils.BvMessageBoxButton.OK, Galmeria.Utils.BvMessageBoxImage.Warning);
                Remove();
                return null;
            }

            try
            {
                // A Win32Exception, e.g. no program associated with the type, is ignored, so the
                // user sees nothing.
                System.Diagnostics.Process.Start(startInfo);
            }
            catch (System.ComponentModel.Win32Exception) 
            {
            }
            return null;
        }

        #region IItemImageProvider

        System.Windows.Media.ImageSource IItemImageProvider.Image
        {
            get { return _image; }
        }

        #endregion
    }

    /// <summary>
    /// Класс для тестирования метода
    /// </summary>
    [CwTestClass(Text = "Проверка метода IconFromExtension")]
    public class TestIconFromExtension
    {
        /// <summary>
        /// Вызов метода с различными параметрами
        /// </summary>
        [CwTest]
        public void CheckIconFromExtension()
        {
            // Covers unknown extensions without a dot, the empty string and null; the method must
            // not throw for any of them.
            AnyFileDocument.IconFromExtension("qwq", AnyFileDocument.IconSize.Small);
            AnyFileDocument.IconFromExtension("zxc", AnyFileDocument.IconSize.Small);
            AnyFileDocument.IconFromExtension("tyreer", AnyFileDocument.IconSize.Small);
            AnyFileDocument.IconFromExtension("", AnyFileDocument.IconSize.Small);
            AnyFileDocument.IconFromExtension(null, AnyFileDocument.IconSize.Small);
        }
    }
}
