using System;
using Galmeria.Reflection;

namespace Galmeria.Studio.Attributes
{
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
	public class ItemAttribute : Galmeria.Reflection.ItemAttribute
	{
		/// <summary>
		/// Определяет, будет ли элемент дерева создаваться автоматически при повторной загрузке
		/// </summary>
		public bool IsAutoLoad
		{
			get;
			set;
		}

		/// <summary>
		/// Дополнительные возможные расширения-фильтры при экспорте файла
		/// директриса - описание
		/// значение - расширение через ;
		/// </summary>
		public string[] FileExt
		{
			get;
			set;
		}

		/// <summary>
		/// Тип объекта, для создания и инициализации этого объекта
		/// </summary>
		public Type Creator
		{
			get;
			set;
		}

		/// <summary>
		/// Сериализация объекта
		/// </summary>
		public Type Serializer
		{
			get;
			set;
		}

        public bool User { get; set; }

		/// <summary>
		/// The category defaults to the empty string.
		/// </summary>
		public ItemAttribute(object name)
			: this(name, "")
		{
		}

		public ItemAttribute(object name, object category)
		{
            // User is on by default, and FileExt starts empty rather than null.
            User = true;
			FileExt = new string[0];
			Name = name;
			Category = category;
		}

		#region Object

		public override int GetHashCode()
		{
			// The hash depends only on Name, and a null Name makes this throw.
			return Name.GetHashCode();
		}

		#endregion
	}
}
