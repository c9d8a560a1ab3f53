/*
 * Fallback view that shows the centred text "View Undefined" filling the whole control. It only
 * records the document it was created for and an open flag, and draws nothing from the document.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Galmeria.Studio.Attributes;
using Galmeria.Studio.Solution;

namespace Galmeria.Studio.UI
{
    /// <summary>
    /// Класс определяет отображение неизвестного объекта
    /// </summary>
    [View("Default")]
    [ToolboxItem(false)]
    public class DefaultView : UserControl, IView
    {
        /// <summary>
        /// Сообщение
        /// </summary>
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Designer container; Dispose releases it when it is present.
        /// </summary>
        private System.ComponentModel.Container components = null;

        private bool _IsOpen;
        private IDocument _IDoc;

        /// <summary>
        /// Конструктор
        /// </summary>
        public DefaultView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Освобождение ресурсов
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if( components != null )
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Код, автоматически созданный конструктором форм

        /// <summary>
        /// Обязательный метод для поддержки конструктора - не изменяйте
        /// содержимое данного метода при помощи редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(304, 256);
            this.label1.TabIndex = 0;
            this.label1.Text = "View Undefined";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // DefaultView
            // 
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.label1});
            this.Name = "UndefinedView";
            this.Size = new System.Drawing.Size(304, 256);
            this.Resize += new System.EventHandler(this.UndefinedView_Resize);
            this.ResumeLayout(false);

        }
        #endregion

        private void UndefinedView_Resize(object sender, System.EventArgs e)
        {
            // Resizes the label to the client area on every resize; Update repaints it at once.
            label1.Size = this.ClientSize;
            this.Update();
        }

        #region Implementation of IView

        public IDocument Document { get { return _IDoc; } }
        public Control Control { get { return this; } }
        /// <summary>
        /// A plain flag that this view never changes itself.
        /// </summary>
        public bool IsOpen { get { return _IsOpen; } set { _IsOpen = value; } }

        public void Create(IDocument document)
        {
            // Only stores the document; nothing is loaded from it or displayed.
            _IDoc = document;
        }
        public void OnActivate()
        {
        }
        /// <summary>
        /// The explicit IView.Update maps to the control's own Update, which repaints invalidated
        /// areas.
        /// </summary>
        void IView.Update()
        {
            this.Update();
        }

        #endregion
    }

}
