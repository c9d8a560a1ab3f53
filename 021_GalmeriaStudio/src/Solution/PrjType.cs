/*
 * Project type that uses reflection to create Project<T> instances closed over its Object type,
 * and that keeps the small icon from its ProjectAttribute.
 */
using System;
using Galmeria.Studio.Tree;
using Galmeria.Studio.Attributes;
using Galmeria.Reflection;
using Galmeria.Studio.Core;

namespace Galmeria.Studio.Solution
{
    /// <summary>
    /// Класс реализует объект, отвечающий за тип проекта
    /// </summary>
    class PrjType : ItemType, IPrjType
    {
        protected override IItemObject CreateItem(IItemType type)
        {
            Type t = typeof(Project<>).MakeGenericType(this.Object);
            return Activator.CreateInstance(t, type as PrjType) as IItemObject;
        }

        public Enum IconSmall { get; set; }

        public PrjType(ProjectAttribute pa, Type type)
            : base(pa, type)
        {
            // The icon is null when the attribute's IconSmall is not an Enum.
            IconSmall = pa.IconSmall as Enum;
        }
    }
}
