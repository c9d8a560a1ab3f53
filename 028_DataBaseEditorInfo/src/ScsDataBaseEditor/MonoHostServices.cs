using System.Drawing;
using System.Windows.Forms;
using Galmeria.Studio.Utils;
using Galmeria.Utils;
using Unity;

namespace ScsDataBaseEditor
{
    /// <summary>
    /// Under Mono the Kit's WPF services (system colours, error window, message box, the update checker's windows) can't load: the program, as the
    /// Studio's host, puts plain WinForms ones in their place (README, "How the programs start").
    /// </summary>
    static class MonoHostServices
    {
        class SystemColors : ICwSystemColors
        {
            static CwColor Of(Color c) { return new CwColor(c.A, c.R, c.G, c.B); }
            public CwColor ControlTextBrushColor { get { return Of(System.Drawing.SystemColors.ControlText); } }
            public CwColor WindowTextColor { get { return Of(System.Drawing.SystemColors.WindowText); } }
            public CwColor ControlTextColor { get { return Of(System.Drawing.SystemColors.ControlText); } }
            public CwColor WindowColor { get { return Of(System.Drawing.SystemColors.Window); } }
            public CwColor ConvertToColor(string colorName)
            {
                return string.IsNullOrEmpty(colorName) ? new CwColor() : Of((Color)new ColorConverter().ConvertFromString(colorName.Trim(' ', '\'')));
            }
            public string ConvertToString(CwColor color)
            {
                return color == new CwColor() ? string.Empty : new ColorConverter().ConvertToString(Color.FromArgb(color.A, color.R, color.G, color.B));
            }
            public string GetDefinedColorName(CwColor cwColor)
            {
                Color color = Color.FromArgb(cwColor.A, cwColor.R, cwColor.G, cwColor.B);
                foreach (KnownColor known in System.Enum.GetValues(typeof(KnownColor)))
                    if (Color.FromKnownColor(known).ToArgb() == color.ToArgb())
                        return known.ToString();
                return string.Empty;
            }
        }

        class ErrorMessages : IExceptionLoggerForm
        {
            public void Show(ErrorInfo info)
            {
                System.Windows.Forms.MessageBox.Show(info.Description, info.Summary, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        class Messages : IBvMessageBox
        {
            public BvDialogResult Show(string text) { return Show(text, string.Empty); }
            public BvDialogResult Show(string text, string caption) { return Show(text, caption, BvMessageBoxButton.OK); }
            public BvDialogResult Show(string text, string caption, BvMessageBoxButton buttons) { return Show(text, caption, buttons, BvMessageBoxImage.None); }
            public BvDialogResult Show(string text, string caption, BvMessageBoxButton buttons, BvMessageBoxImage icon) { return Show(text, caption, buttons, icon, BvDialogResult.None); }

            // The Bv values are those of the WinForms enums.
            public BvDialogResult Show(string text, string caption, BvMessageBoxButton buttons, BvMessageBoxImage icon, BvDialogResult defBtn)
            {
                return (BvDialogResult)System.Windows.Forms.MessageBox.Show(text, caption, (MessageBoxButtons)buttons, (MessageBoxIcon)icon);
            }
        }

        // The Kit's checker shows its answer in WPF windows: here no update is looked for.
        class NoUpdates : IBvUpdateChecker
        {
            public bool IsAutoUpdate { get; set; }
            public void AutoCheckUpdate() { }
            public void CheckUpdates(bool isAuto) { }
        }

        public static bool IsMono
        {
            get { return System.Type.GetType("Mono.Runtime") != null; }
        }

        public static void Register()
        {
            // The Kit is loaded (and its services registered) first, so that the plain services take their place.
            System.Reflection.Assembly.Load("Galmeria.Studio.Kit");
            CwPlatform.Container.RegisterInstance<ICwSystemColors>(new SystemColors());
            CwPlatform.Container.RegisterInstance<IExceptionLoggerForm>(new ErrorMessages());
            CwPlatform.Container.RegisterInstance<IBvMessageBox>(new Messages());
            CwPlatform.Container.RegisterInstance<IBvUpdateChecker>(new NoUpdates());
        }
    }
}
