/*
 * Presents a WinForms MenuStrip as an ICommandBar. Most members are fixed: the name is "MainMenu",
 * there is no parent, command or icon, it is always visible and enabled, and its setters drop
 * their values. Childs finds the bars whose Parent is this adapter. Create makes sure a MenuStrip
 * exists, then builds those children in order of their Index.
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms;

using Galmeria.Studio.UI.Bars;
using Galmeria.Studio.UI.Bars.Menu;
using Galmeria.Studio.Core;

namespace Galmeria.Studio.UI.Bars.Menu
{
    /// <summary>
    /// 集成了MenuStrip控件的适配器
    /// </summary>
    class MainMenuAdapter : ICommandBar
    {
        public virtual void ShowContextMenu()
        {
        }
        /// <summary>
        /// ICommandBar接口里无用
        /// </summary>
        public System.Drawing.Point Location
        {
            get
            {
                // A default Point is (0,0), and the setter stores nothing, so the value never
                // changes.
                return new System.Drawing.Point();
            }
            set
            {
            }
        }
        /// <summary>
        /// ICommandBar接口里无用
        /// </summary>
        public System.Drawing.Size Size
        {
            get
            {
                return new System.Drawing.Size();
            }
            set
            {
            }
        }
        /// <summary>
        /// 菜单的名字
        /// </summary>
        public virtual string Name
        {
            get
            {
                return "MainMenu";
            }
            set
            {
            }
        }
        /// <summary>
        /// 父亲菜单
        /// </summary>
        public virtual Galmeria.Studio.UI.ICommandBar Parent
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// 孩子菜单
        /// </summary>
        BarList _Childs;
        /// <summary>
        /// The list is filled on the first read from the studio's Bars and then cached. Bars
        /// registered later are not picked up. The test bar.Parent == this compares interface
        /// references, so only this exact adapter instance counts as the parent.
        /// </summary>
        public virtual IBars Childs
        {
            get
            {
                if (_Childs == null)
                {
                    _Childs = new BarList();

                    foreach (ICommandBar bar in  Core.Studio.Instance.Bars)
                    {
                        if (bar.Parent == this)
                        {
                            _Childs.Add(bar);
                        }
                    }
                }
                return _Childs;
            }
        }
        /// <summary>
        /// 菜单里面从来没有控件
        /// </summary>
        public virtual IControls Controls
        {
            get
            {
                // Each read returns a new empty ControlList, so anything added to the result is
                // not kept.
                return new ControlList();
            }
        }

        private MenuStrip _Control;
        /// <summary>
        /// 菜单真正的控件MenuStrip
        /// </summary>
        public virtual object Control
        {
            get
            {
                return _Control;
            }
            set
            {
                // Through the as cast, a value that is not a MenuStrip stores null, and Create
                // will then make a fresh MenuStrip.
                _Control = value as MenuStrip;
            }
        }
        /// <summary>
        /// MenuStrip控件本身没有文字
        /// </summary>
        public virtual string Text
        {
            get
            {
                return "";
            }
            set
            {
            }
        }

        public int Index
        {
            get
            {
                return 0;
            }
            set
            {
            }
        }

        /// <summary>
        /// 总是可见
        /// </summary>
        public virtual bool Visible
        {
            get
            {
                return true;
            }
            set
            {
            }
        }
        /// <summary>
        /// 总是可用
        /// </summary>
        public virtual bool Enabled
        {
            get
            {
                return true;
            }
            set
            {
            }
        }
        /// <summary>
        /// 菜单上运行的时候没有命令
        /// </summary>
        public virtual Galmeria.Studio.Core.ICommand Command
        {
            get
            {
                return null;
            }
            set
            {
            }
        }
        /// <summary>
        /// 菜单上没有图片
        /// </summary>
        public virtual System.Drawing.Image Icon
        {
            get
            {
                return null;
            }
            set
            {
            }
        }
        /// <summary>
        /// 菜单上运行的时候没有命令
        /// </summary>
        public virtual void Execute()
        {
        }

        public virtual void Show()
        {
        }

        public virtual void Hide()
        {
        }
        /// <summary>
        /// 菜单上没有可以创建的子控件
        /// </summary>
        public virtual ICommandControl CreateControl(string name, Core.ICommand command)
        {
            return null;
        }
        /// <summary>
        /// 菜单上没有可以创建的子控件
        /// </summary>
        public virtual void RemoveControl(ICommandControl c)
        {
        }

        public virtual void Create()
        {
            // The MenuStrip passed to the constructor may be null; a new empty one is made here in
            // that case.
            if (_Control == null)
            {
                _Control = new MenuStrip();
            }

            // Two parallel lists are built: the Index of each child and the child itself, in the
            // same order.
            System.Collections.ArrayList sortKeys = new System.Collections.ArrayList();

            System.Collections.ArrayList sortList = new System.Collections.ArrayList();

            foreach (ICommandBar child in Childs)
            {
                sortKeys.Add(child.Index);
                sortList.Add(child);
            }

            int[] keys = new int[sortKeys.Count];

            object[] sorts = new object[sortList.Count];

            sortKeys.CopyTo(keys);
            sortList.CopyTo(sorts);

            // Array.Sort reorders sorts in step with keys. For example, children with Index 2, 0,
            // 1 are created as 0, 1, 2. The sort is not stable, so children with equal Index can
            // come out in any order.
            Array.Sort<int, object>(keys, sorts);

            foreach (ICommandBar child  in sorts)
            {
                // Each child builds its own part of the menu; this adapter adds nothing to the
                // MenuStrip itself.
                child.Create();
            }
        }

        /// <summary>
        /// The given menu is stored without checks; Create fills in a MenuStrip later if this one
        /// is null.
        /// </summary>
        public MainMenuAdapter(MenuStrip menu)
        {
            _Control = menu;
        }
    }
}
