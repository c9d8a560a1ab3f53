/*
 * Shows a centred row of dialog buttons inside a parent form and closes that form with the
 * matching DialogResult. On Load, buttons whose flag is missing from ButtonsFlags are removed; the
 * flow panel is then shrunk to its preferred size and centred, and it is re-centred on every
 * resize. A click first raises the button's cancellable event; if no subscriber cancels, the
 * form's DialogResult is set, IsClicked becomes true, and the form is closed. If the form closes
 * any other way and AskSaveOnFormClose is on, the hooked FormClosing handler asks whether to save.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using Galmeria.Utils;

namespace Galmeria.Studio.Forms
{
    /// <summary>
    /// Расширенный набор диалоговых кнопок. Генерирует событие CancelEventHandler перед закрытием родительского окна.
    /// Если отменить (Cancel = true) закрытие родительского окна не происходит.
    /// </summary>
    public partial class Buttons: UserControl
    {
        private FormClosingEventHandler _parentFormClosing;
        /// <summary>
        /// Defaults to OK and Cancel; set it before Load, since only Load removes buttons and
        /// removed ones are not added back.
        /// </summary>
        ButtonsFlags _buttonsFlags = Forms.ButtonsFlags.OK | Forms.ButtonsFlags.Cancel;

        /// <summary>
        /// Set only by ProcessButtonClick and never cleared here; it lets FormClosing tell a button
        /// close from any other close.
        /// </summary>
        bool _isClicked = false;

        public Buttons()
        {
            InitializeComponent();
            ParentChanged += Buttons_ParentChanged;
        }

        void Buttons_ParentChanged(object sender, EventArgs e)
        {
            if (ParentForm != null)
            {
                // The delegate is built once, so the same instance is what gets attached to the
                // form's FormClosing.
                if (_parentFormClosing == null)
                    _parentFormClosing += new FormClosingEventHandler(ParentForm_FormClosing);
                ParentForm.FormClosing += _parentFormClosing;
            }
        }

        bool _askSaveOnFormClose = false;

        void ParentForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A button has already chosen the result, or the save prompt is turned off.
            if (_isClicked || !_askSaveOnFormClose)
                return;

            // Both bits must be set: with OK alone the form closes without a prompt.
            if ((_buttonsFlags & (ButtonsFlags.OK | Forms.ButtonsFlags.Cancel)) == (ButtonsFlags.OK | Forms.ButtonsFlags.Cancel))
            {
                BvDialogResult result = GalvaRio.Utils.MessageBox.Show("Сохранить изменения?", "Закрытие",
                    BvMessageBoxButton.YesNoCancel, BvMessageBoxImage.Warning);
                // Cancel keeps the form open; No and Yes map to Cancel and OK; any other result
                // leaves DialogResult unchanged.
                switch (result)
                {
                    case BvDialogResult.Cancel:
                        e.Cancel = true;
                        break;
                    case BvDialogResult.No:
                        ParentForm.DialogResult = DialogResult.Cancel;
                        break;
                    case BvDialogResult.Yes:
                        ParentForm.DialogResult = DialogResult.OK;
                        break;
                }
            }
        }

        #region Class Events

        /// <summary>
        /// Each handler gets a fresh CancelEventArgs; setting Cancel to true stops the parent form
        /// from closing for that click.
        /// </summary>
        public event CancelEventHandler Ignore;
        public event CancelEventHandler Retry;
        public event CancelEventHandler Abort;
        public event CancelEventHandler Yes;
        public event CancelEventHandler No;
        public event CancelEventHandler OK;
        public event CancelEventHandler Cancel;
        public event CancelEventHandler Help;



        #endregion

        void _Ignore_Click(object sender, EventArgs e)
        {
            ProcessButtonClick(Ignore, DialogResult.Ignore);
        }
        void _Retry_Click(object sender, EventArgs e)
        {
            ProcessButtonClick(Retry, DialogResult.Retry);
        }
        void _Abort_Click(object sender, EventArgs e)
        {
            ProcessButtonClick(Abort, DialogResult.Abort);
        }
        void _Yes_Click(object sender, EventArgs e)
        {
            ProcessButtonClick(Yes, DialogResult.Yes);
        }
        void _No_Click(object sender, EventArgs e)
        {
            ProcessButtonClick(No, DialogResult.No);
        }
        void _OK_Click(object sender, EventArgs e)
        {
            ProcessButtonClick(OK, DialogResult.OK);
        }
        void _Cancel_Click(object sender, EventArgs e)
        {
            ProcessButtonClick(Cancel, DialogResult.Cancel);
        }
        void _Help_Click(object sender, EventArgs e)
        {
            // Help also sets a result, None, and closes the form unless a Help subscriber cancels.
            ProcessButtonClick(Help, DialogResult.None);
        }

        /// <summary>
        /// Does nothing when the control has no parent form.
        /// </summary>
        void ProcessButtonClick(CancelEventHandler handler, DialogResult result)
        {
            if (ParentForm != null)
            {
                if (handler != null)
                {
                    CancelEventArgs ea = new CancelEventArgs();
                    handler(this, ea);
                    if (ea.Cancel)
                        return;
                }
                ParentForm.DialogResult = result;
                // Must be set before Close, because Close raises FormClosing, which checks this
                // flag to skip the save prompt.
                _isClicked = true;
                ParentForm.Close();
            }
        }
        /// <summary>
        /// Была ли нажата одна из кнопок диалогового окна.
        /// </summary>
        public bool IsClicked
        { get { return _isClicked; } }

        public bool AskSaveOnFormClose
        {
            get { return _askSaveOnFormClose; }
            set { _askSaveOnFormClose = value; }
        }
        private void DialogButtons_Load(object sender, EventArgs e)
        {
            CheckButton(ButtonsFlags.Retry, _Retry);
            CheckButton(ButtonsFlags.Ignore, _Ignore);
            CheckButton(ButtonsFlags.Abort, _Abort);
            CheckButton(ButtonsFlags.Yes, _Yes);
            CheckButton(ButtonsFlags.No, _No);
            CheckButton(ButtonsFlags.OK, _OK);
            CheckButton(ButtonsFlags.Cancel, _Cancel);
            CheckButton(ButtonsFlags.Help, _Help);

            MakeLayout();
        }
        void CheckButton(ButtonsFlags flag, Control button)
        {
            // A button stays only when every bit of its flag is set in _buttonsFlags.
            if ((_buttonsFlags & flag) != flag)
                _FlowLayout.Controls.Remove(button);
            MakeLayout();
        }
        void MakeLayout()
        {
            // The designer docks the panel with Fill; undocking lets it take its own size so it
            // can be centred.
            _FlowLayout.Dock = DockStyle.None;
            // With WrapContents false this is one row; three 75-pixel buttons with 3-pixel margins
            // on each side give 243 pixels.
            _FlowLayout.Size = _FlowLayout.GetPreferredSize(Size);
            _FlowLayout.PerformLayout();
            MoveToCenter();
        }
        void MoveToCenter()
        {
            Size size = Size;
            Size flSize = _FlowLayout.Size;
            // The shift halves the free space: (672 - 243) >> 1 = 214. If the panel is wider, the
            // result is negative and rounds down, e.g. -5 >> 1 = -3.
            int x = (size.Width - flSize.Width) >> 1;
            int y = (size.Height - flSize.Height) >> 1;
            _FlowLayout.Left = x;
            _FlowLayout.Top = y;
        }
        private void DialogButtons_Resize(object sender, EventArgs e)
        {
            // Only re-centres; the panel keeps the size it got on Load.
            MoveToCenter();
        }

        public ButtonsFlags ButtonsFlags
        {
            get { return _buttonsFlags; }
            set { _buttonsFlags = value; }
        }

        public Button ButtonIgnore
        { get { return _Ignore; } }
        public Button ButtonRetry
        { get { return _Retry; } }
        public Button ButtonAbort
        { get { return _Abort; } }
        public Button ButtonYes
        { get { return _Yes; } }
        public Button ButtonNo
        { get { return _No; } }
        public Button ButtonOK
        { get { return _OK; } }
        public Button ButtonCancel
        { get { return _Cancel; } }
        public Button ButtonHelp
        { get { return _Help; } }

    }
}
