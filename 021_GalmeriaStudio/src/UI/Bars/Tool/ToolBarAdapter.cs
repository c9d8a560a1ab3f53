using System;
using System.Collections.Generic;
using System.Drawing;
using Galmeria.Studio.Core;
using System.Collections;
using System.Windows.Forms;

namespace Galmeria.Studio.UI.Bars.Tool
{
    /// <summary>
    /// Адаптер панелей инструментов
    /// </summary>
    class ToolBarAdapter : ICommandBar
    {
        /// <summary>
        /// Built once on first access and then cached; bars added later are not picked up.
        /// </summary>
        BarList _Childs;
        /// <summary>
        /// The wrapped WinForms control; position, size, visibility and enabling pass straight to
        /// it, so it must be set before they are used.
        /// </summary>
        Control owner;

        public virtual void ShowContextMenu()
        {
        }

        /// <summary>
        /// Положение панели
        /// </summary>
        public Point Location
        {
            get { return owner.Location; }
            set { owner.Location = value; }
        }

        /// <summary>
        /// Размер панели
        /// </summary>
        public Size Size
        {
            get { return owner.Size; }
            set { owner.Size = value; }
        }
		
		/// <summary>
        /// Имя панели инструментов
        /// </summary>
        public virtual string Name
        {
            get { return "ToolBar"; }
            set { } // Нельзя сменить имя главной панели
        }

        /// <summary>
        /// Родительская ToolBar. У главной панели родителя нет. Панели первого уровня
        /// родитель MainForm.
        /// </summary>
        public virtual ICommandBar Parent { get { return null; } }

        /// <summary>
        /// Список дочерних ToolBar
        /// </summary>
        public virtual IBars Childs
        {
            // Children are the bars in the studio's bar list whose Parent is this instance,
            // compared by reference.
            get
            {
                if (_Childs == null)
                {
                    _Childs = new BarList();
                    foreach (ICommandBar b in Core.Studio.Instance.Bars)
                        if (b.Parent == this)
                            _Childs.Add(b);
                }
                return _Childs;
            }
        }

        /// <summary>
        /// Список контроллеров.  Меню для ToolBar не имеет смысла.
        /// </summary>
        public virtual IControls Controls
        {
            // A new empty list on each call, so added controls are not kept.
            get { return new ControlList(); }
        }

        /// <summary>
        /// Возвращает toolbar
        /// </summary>
        public virtual object Control
        {
            get { return owner; }
            // A value that is not a Control becomes null.
            set { owner = value as Control; }
        }

        /// <summary>
        /// Имя панели инструментов, отображаемое пользователю
        /// </summary>
        public virtual string Text
        {
            get { return ""; }
            set { } // На главной не имеет смысла
        }

        /// <summary>
        /// Порядок размещения на панели. Для отображения панелей среди глав. меню.
        /// </summary>
        public int Index
        {
            get { return 0; }
            set { }
        }

        /// <summary>
        /// Отображается ли панель.  В отличие от Visible для пользователя
        /// </summary>
        public virtual bool Visible
        {
            get { return owner.Visible; }
            set { owner.Visible = value; }
        }

        /// <summary>
        /// Доступна ли панель
        /// </summary>
        public virtual bool Enabled
        {
            get { return owner.Enabled; }
            set { owner.Enabled = value; }
        }

        /// <summary>
        /// Команда (dummy)
        /// </summary>
        public virtual ICommand Command
        {
            get { return null; }
            set { }
        }

        /// <summary>
        /// Иконка
        /// </summary>
        public virtual Image Icon
        {
            get { return null; }
            set { }
        }

        /// <summary>
        /// Выполняет действие.
        /// </summary>
        public virtual void Execute()
        {
        }

        /// <summary>
        /// Отображает панель
        /// </summary>
        public virtual void Show()
        {
        }

        /// <summary>
        /// Скрывает панель
        /// </summary>
        public virtual void Hide()
        {
        }

        /// <summary>
        ///  Добавляет контроллер
        /// </summary>
        public virtual ICommandControl CreateControl(string name, ICommand command)
        {
            return null;
        }

        /// <summary>
        ///  Удаляет контроллер
        /// </summary>
        public virtual void RemoveControl(ICommandControl c)
        {
        }

        /// <summary>
        /// Создает панель и подключает все дочерние контроллера.
        /// </summary>
        public virtual void Create()
        {
            // Контроллеры в порядке индексов
            ArrayList indexes = new ArrayList();
            ArrayList list = new ArrayList();
            foreach (ICommandBar c in Childs)
            {
                indexes.Add(c.Index);
                list.Add(c);
            }

            // Массив контроллеров
            int[] ind = new int[indexes.Count];
            object[] objs = new object[list.Count];

            indexes.CopyTo(ind);
            list.CopyTo(objs);

            // Array.Sort reorders objs by the keys in ind, so bars and their indexes stay paired.
            Array.Sort(ind, objs);
            // The reverse gives descending order; any later change must keep the highest index
            // first.
            Array.Reverse(objs);
            foreach (object o in objs)
                (o as ICommandBar).Create();
        }

        public ToolBarAdapter(Control owner)
        {
            this.owner = owner;
        }
    }
}
