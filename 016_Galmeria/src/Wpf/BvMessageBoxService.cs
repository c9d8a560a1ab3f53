/*
 * Implements IBvMessageBox on top of the WPF MessageBox by converting its own button, icon and
 * result enums to and from the WPF enums. Every Show overload first checks CwPlatform.Silent. When
 * it is set, the overload returns OK without showing anything, whatever buttons were requested. So
 * code that asks a Yes/No question gets OK back in silent mode. Otherwise the overload converts
 * the options, calls the MessageBox.Show overload with the same arguments, and converts the result
 * back. The private Convert overloads are chosen by argument type.
 */
using System;
using System.Windows;
using Galmeria.Utils;

namespace Galmeria.Wpf
{
    [CwSingletone(Iface = typeof(IBvMessageBox))]
    public class BvMessageBoxService : IBvMessageBox
    {
        public BvDialogResult Show(string text)
        {
            if (CwPlatform.Silent)
            {
                return BvDialogResult.OK;
            }

            return Convert(MessageBox.Show(text));
        }

        public BvDialogResult Show(string text, string caption)
        {
            if (CwPlatform.Silent)
            {
                return BvDialogResult.OK;
            }

            return Convert(MessageBox.Show(text, caption));
        }

        public BvDialogResult Show(string text, string caption, BvMessageBoxButton buttons)
        {
            if (CwPlatform.Silent)
            {
                return BvDialogResult.OK;
            }

            // Options are converted while the arguments are evaluated. An unmapped button value
            // throws before any box is shown.
            return Convert(MessageBox.Show(text, caption, Convert(buttons)));
        }

        public BvDialogResult Show(string text, string caption, BvMessageBoxButton buttons, BvMessageBoxImage icon)
        {
            if (CwPlatform.Silent)
            {
                return BvDialogResult.OK;
            }

            return Convert(MessageBox.Show(text, caption, Convert(buttons), Convert(icon)));
        }

        public BvDialogResult Show(string text, string caption, BvMessageBoxButton buttons, BvMessageBoxImage icon, BvDialogResult defBtn)
        {
            if (CwPlatform.Silent)
            {
                return BvDialogResult.OK;
            }

            return Convert(MessageBox.Show(text, caption, Convert(buttons), Convert(icon), Convert(defBtn)));
        }

        /// <summary>
        /// Maps the requested default button. Only None, OK, Cancel, Yes and No are mapped. Any
        /// other value throws ArgumentOutOfRangeException, with the method signature text as the
        /// parameter name.
        /// </summary>
        private MessageBoxResult Convert(BvDialogResult value)
        {
            switch (value)
            {
                case BvDialogResult.None: 
                    return MessageBoxResult.None;
                case BvDialogResult.OK:
                    return MessageBoxResult.OK;
                case BvDialogResult.Cancel:
                    return MessageBoxResult.Cancel;
                case BvDialogResult.Yes:
                    return MessageBoxResult.Yes;
                case BvDialogResult.No:
                    return MessageBoxResult.No;
                default:
                    throw new ArgumentOutOfRangeException("Convert(BvDialogResult value)");
            }
        }

        /// <summary>
        /// Converts the button the user pressed back into BvDialogResult. A WPF result outside
        /// these five values throws instead of falling back to None.
        /// </summary>
        private BvDialogResult Convert(MessageBoxResult result)
        {
            switch (result)
            {
                case MessageBoxResult.None: 
                    return BvDialogResult.None;
                case MessageBoxResult.OK: 
                    return BvDialogResult.OK;
                case MessageBoxResult.Cancel: 
                    return BvDialogResult.Cancel;
                case MessageBoxResult.Yes:
                    return BvDialogResult.Yes;
                case MessageBoxResult.No:
                    return BvDialogResult.No;
                default:
                    throw new ArgumentOutOfRangeException("Convert(MessageBoxResult result)");
            }
        }

        /// <summary>
        /// Only the four standard button sets are supported. Any other value throws, so Show fails
        /// before a box appears.
        /// </summary>
        private MessageBoxButton Convert(BvMessageBoxButton value)
        {
            switch (value)
            {
                case BvMessageBoxButton.OK: 
                    return MessageBoxButton.OK;
                case BvMessageBoxButton.OKCancel: 
                    return MessageBoxButton.OKCancel;
                case BvMessageBoxButton.YesNoCancel: 
                    return MessageBoxButton.YesNoCancel;
                case BvMessageBoxButton.YesNo: 
                    return MessageBoxButton.YesNo;
                default:
                    throw new ArgumentOutOfRangeException("Convert(BvMessageBoxButton value)");
            }
        }

        /// <summary>
        /// Maps the five icon values one to one. Anything else throws from inside the Show call
        /// before MessageBox.Show runs.
        /// </summary>
        private MessageBoxImage Convert(BvMessageBoxImage value)
        {
            switch (value)
            {
                case BvMessageBoxImage.None:
                    return MessageBoxImage.None;
                case BvMessageBoxImage.Hand:
                    return MessageBoxImage.Hand;
                case BvMessageBoxImage.Question:
                    return MessageBoxImage.Question;
                case BvMessageBoxImage.Exclamation:
                    return MessageBoxImage.Exclamation;
                case BvMessageBoxImage.Asterisk:
                    return MessageBoxImage.Asterisk;
                default:
                    throw new ArgumentOutOfRangeException("Convert(BvMessageBoxImage value)"); 
            }
        }
    }
}
