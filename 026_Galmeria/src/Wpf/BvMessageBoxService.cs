/*
 * Implements IBvMessageBox on top of the WPF MessageBox, translating the button, icon and
 * default-result enums into their WPF counterparts and the pressed button back into a
 * BvDialogResult. Each overload forwards to the MessageBox.Show overload taking the same
 * arguments, so shorter forms leave button, icon and default choice to WPF's defaults. Every
 * converter throws ArgumentOutOfRangeException for a value it does not map.
 */
using System.Windows;
using Galmeria.Utils;
using System;

namespace Galmeria.Wpf
{
    [CwSingletone(Iface = typeof(IBvMessageBox))]
    public class BvMessageBoxService : IBvMessageBox
    {
        #region Implementation of IBvMessageBox

        public BvDialogResult Show(string text)
        {
            return Convert(MessageBox.Show(text));
        }

        public BvDialogResult Show(string text, string caption)
        {
            return Convert(MessageBox.Show(text, caption));
        }

        public BvDialogResult Show(string text, string caption, BvMessageBoxButton buttons)
        {
            return Convert(MessageBox.Show(text, caption, Convert(buttons)));
        }

        public BvDialogResult Show(string text, string caption, BvMessageBoxButton buttons, BvMessageBoxImage icon)
        {
            return Convert(MessageBox.Show(text, caption, Convert(buttons), Convert(icon)));
        }

        public BvDialogResult Show(string text, string caption, BvMessageBoxButton buttons, BvMessageBoxImage icon, BvDialogResult defBtn)
        {
            // defBtn is converted into the default result of the WPF message box.
            return Convert(MessageBox.Show(text, caption, Convert(buttons), Convert(icon), Convert(defBtn)));
        }

        #endregion

        /// <summary>
        /// Used only for the default-button argument.
        /// </summary>
        private MessageBoxResult Convert(BvDialogResult value)
        {
            switch (value)
            {
                case BvDialogResult.BV_DLG_RES_NONE: return MessageBoxResult.None;
                case BvDialogResult.BV_DLG_RES_OK: return MessageBoxResult.OK;
                case BvDialogResult.BV_DLG_RES_CANCEL: return MessageBoxResult.Cancel;
                case BvDialogResult.BV_DLG_RES_YES: return MessageBoxResult.Yes;
                case BvDialogResult.BV_DLG_RES_NO: return MessageBoxResult.No;
                // The exception's parameter name carries the converter's signature, which
                // identifies the failing mapping in the message.
                default: throw new ArgumentOutOfRangeException("Convert(BvDialogResult value)");
            }
        }

        private BvDialogResult Convert(MessageBoxResult result)
        {
            switch (result)
            {
                case MessageBoxResult.None: return BvDialogResult.BV_DLG_RES_NONE;
                case MessageBoxResult.OK: return BvDialogResult.BV_DLG_RES_OK;
                case MessageBoxResult.Cancel: return BvDialogResult.BV_DLG_RES_CANCEL;
                case MessageBoxResult.Yes: return BvDialogResult.BV_DLG_RES_YES;
                case MessageBoxResult.No: return BvDialogResult.BV_DLG_RES_NO;
                // WPF's MessageBoxResult has only the five values mapped above, so this case is
                // reached only by a value cast from outside them.
                default: throw new ArgumentOutOfRangeException("Convert(MessageBoxResult result)");
            }
        }

        private MessageBoxButton Convert(BvMessageBoxButton value)
        {
            switch (value)
            {
                // All four WPF button sets have a counterpart here.
                case BvMessageBoxButton.BV_BT_BUTTON_OK: return MessageBoxButton.OK;
                case BvMessageBoxButton.BV_BT_BUTTON_OKCANCEL: return MessageBoxButton.OKCancel;
                case BvMessageBoxButton.BV_BT_BUTTON_YESNOCANCEL: return MessageBoxButton.YesNoCancel;
                case BvMessageBoxButton.BV_BT_BUTTON_YESNO: return MessageBoxButton.YesNo;
                default: throw new ArgumentOutOfRangeException("Convert(BvMessageBoxButton value)");
            }
        }

        private MessageBoxImage Convert(BvMessageBoxImage value)
        {
            switch (value)
            {
                case BvMessageBoxImage.BV_MB_ICON_NONE: return MessageBoxImage.None;
                // Hand, Exclamation and Asterisk are the same WPF values as Error, Warning and
                // Information, so error, warning and info map to those icons.
                case BvMessageBoxImage.BV_MB_ICON_IMAGEERROR: return MessageBoxImage.Hand;
                case BvMessageBoxImage.BV_MB_ICON_IMAGEQUESTION: return MessageBoxImage.Question;
                case BvMessageBoxImage.BV_MB_ICON_IMAGEWARNING: return MessageBoxImage.Exclamation;
                case BvMessageBoxImage.BV_MB_ICON_IMAGEINFO: return MessageBoxImage.Asterisk;
                default: throw new ArgumentOutOfRangeException("Convert(BvMessageBoxImage value)");
            }
        }
    }
}
