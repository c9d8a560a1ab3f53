/*
 * Builds right-click menu entries and, through the Add methods, appends them to a list that each
 * collection owns. Every Create overload fills in the missing arguments with empty text, a null
 * image and a null click handler, then calls one of two abstract three-argument factories that a
 * subclass supplies; separators are the only items built here directly. Each Add overload calls
 * the matching Create and appends the result to CommandItems, so menu entries keep the order of
 * the Add calls.
 */
using System;
using System.Collections.Generic;

namespace Galmeria.Studio.Tree
{
    /// <summary>
    /// 右键菜单命令集合
    /// </summary>
    public abstract class ContextMenuCommandCollection : IContextMenuCommandItemCollection
    {
        /// <summary>
        /// Created with the instance and never reassigned, so CommandItems always returns this same
        /// list; callers that add to it or remove from it change the menu directly.
        /// </summary>
        private List<ContextMenuCommandItem> _commandItems = new List<ContextMenuCommandItem>();

        /// <summary>
        /// 菜单项集合
        /// </summary>
        public List<ContextMenuCommandItem> CommandItems
        {
            get
            {
                return _commandItems;
            }
        }

        /// <summary>
        /// 创建分隔符菜单
        /// </summary>
        public ContextMenuCommandItem CreateSeparatorItem()
        {
            // Separators need no subclass factory, so only CommandType is set here and no other
            // property of the item is assigned.
            var result = new ContextMenuCommandItem()
            {
                CommandType = ContextMenuCommandItemType.SeparatorItem,
            };
            return result;
        }

        /// <summary>
        /// 创建命令菜单
        /// </summary>
        public ContextMenuCommandItem CreateMenuItem()
        {
            // Empty text, no image and no click handler are passed on; the abstract three-argument
            // overload decides how these become an item.
            return this.CreateMenuItem("", null, null);
        }

        /// <summary>
        /// 创建下拉菜单
        /// </summary>
        public ContextMenuCommandItem CreateDropDownItem()
        {
            return this.CreateDropDownItem("", null, null);
        }

        /// <summary>
        /// 创建菜单项
        /// </summary>
        public ContextMenuCommandItem CreateMenuItem(string text)
        {
            return this.CreateMenuItem(text, null, null);
        }

        /// <summary>
        /// 创建下拉菜单
        /// </summary>
        public ContextMenuCommandItem CreateDropDownItem(string text)
        {
            return this.CreateDropDownItem(text, null, null);
        }

        /// <summary>
        /// 创建菜单项 
        /// </summary>
        public ContextMenuCommandItem CreateMenuItem(string text, Enum image)
        {
            // The image is taken as any Enum value, and the subclass factory alone decides what it
            // means.
            return this.CreateMenuItem(text, image, null);
        }

        /// <summary>
        /// 创建下拉菜单
        /// </summary>
        public ContextMenuCommandItem CreateDropDownItem(string text, Enum image)
        {
            return this.CreateDropDownItem(text, image, null);
        }

        /// <summary>
        /// 添加分隔符菜单
        /// </summary>
        public ContextMenuCommandItem AddSeparatorItem()
        {
            var result = this.CreateSeparatorItem();
            this.CommandItems.Add(result);
            return result;
        }

        /// <summary>
        /// 添加命令菜单
        /// </summary>
        public ContextMenuCommandItem AddMenuItem()
        {
            // Routes through the three-argument AddMenuItem, so every menu item is created and
            // appended in that one place.
            return this.AddMenuItem("", null, null);
        }

        /// <summary>
        /// 添加下拉项
        /// </summary>
        public ContextMenuCommandItem AddDropDownItem()
        {
            return this.AddDropDownItem("", null, null);
        }

        /// <summary>
        /// 添加菜单项
        /// </summary>
        public ContextMenuCommandItem AddMenuItem(string text)
        {
            return this.AddMenuItem(text, null, null);
        }

        /// <summary>
        /// 添加下拉项
        /// </summary>
        public ContextMenuCommandItem AddDropDownItem(string text)
        {
            return this.AddDropDownItem(text, null, null);
        }

        /// <summary>
        /// 添加菜单项
        /// </summary>
        public ContextMenuCommandItem AddMenuItem(string text, Enum image)
        {
            return this.AddMenuItem(text, image, null);
        }

        /// <summary>
        /// 添加下拉项
        /// </summary>
        public ContextMenuCommandItem AddDropDownItem(string text, Enum image)
        {
            return this.AddDropDownItem(text, image, null);
        }

        /// <summary>
        /// 添加菜单项
        /// </summary>
        public ContextMenuCommandItem AddMenuItem(string text, Enum image, MenuItemClickDelegate clickDelegate)
        {
            // The subclass factory builds the item, which is then appended at the end of
            // CommandItems and also returned so the caller can set further properties on it.
            var result = this.CreateMenuItem(text, image, clickDelegate);
            this.CommandItems.Add(result);
            return result;
        }

        /// <summary>
        /// 添加下拉项
        /// </summary>
        public ContextMenuCommandItem AddDropDownItem(string text, Enum image, MenuItemClickDelegate clickDelegate)
        {
            // Follows the same create-then-append order as AddMenuItem, using the drop-down
            // factory instead.
            var result = this.CreateDropDownItem(text, image, clickDelegate);
            this.CommandItems.Add(result);
            return result;
        }

        /// <summary>
        /// 创建命令菜单
        /// </summary>
        public abstract ContextMenuCommandItem CreateMenuItem(string text, Enum image, MenuItemClickDelegate clickDelegate);

        /// <summary>
        /// 创建下拉菜单
        /// </summary>
        public abstract ContextMenuCommandItem CreateDropDownItem(string text, Enum image, MenuItemClickDelegate clickDelegate);
    }
}
