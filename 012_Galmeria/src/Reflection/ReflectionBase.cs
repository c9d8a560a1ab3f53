using System;
using System.Collections.Generic;
using System.Reflection;
using Galmeria.Studio.Tree;

namespace Galmeria.Reflection
{
    /// <summary>
    /// One step of a Reflector pass over T (an assembly, a type or a member). A value is taken when
    /// it carries AttributeType (any value when AttributeType is null): ReflectAction may put an
    /// item into the event args, an item that provides IObjectProvider&lt;T&gt; gets the value, the
    /// nested reflections run over the value's parts and their items become the children of this
    /// item, and PostReflectAction follows.
    /// </summary>
    public abstract class ReflectionBase<T> : IReflection<T> where T : ICustomAttributeProvider
    {
        private readonly IReflector _reflector;

        protected ReflectionBase(IReflector reflector)
        {
            _reflector = reflector;
        }

        public IReflector Reflector
        {
            get { return _reflector; }
        }

        public Type AttributeType { get; set; }

        public event EventHandler<ReflectionEventArgs<T>> ReflectAction;

        public event EventHandler<ReflectionEventArgs<T>> PostReflectAction;

        public IItem Reflect(T value)
        {
            Attribute attribute = null;
            if (AttributeType != null)
            {
                object[] attributes;
                try
                {
                    attributes = value.GetCustomAttributes(AttributeType, false);
                }
                catch (System.IO.FileNotFoundException)
                {
                    // Under Mono there is no WPF: an attribute of PresentationFramework on the value (the
                    // Kit's [assembly: ThemeInfo]) makes every attribute read of it throw. It is taken as
                    // not carrying AttributeType.
                    return null;
                }
                if (attributes.Length == 0)
                    return null;
                attribute = (Attribute)attributes[0];
            }
            if (!Accepts(value))
                return null;

            var args = new ReflectionEventArgs<T>(value, attribute);
            if (ReflectAction != null)
                ReflectAction(this, args);

            var provider = args.Item as IObjectProvider<T>;
            if (provider != null)
                provider.Object = value;
            ApplyAttribute(args.Item as Item, attribute as ItemAttribute, value);

            var composite = args.Item as IItemComposite;
            foreach (IItem child in ReflectParts(value))
            {
                if (composite != null && child != null && child.Parent == null)
                    composite.Children.Add(child);
            }

            if (PostReflectAction != null)
                PostReflectAction(this, args);
            return args.Item;
        }

        /// <summary>
        /// The item made for a member takes the name, text, category, description and icon its
        /// attribute gives, where the reflect action left them empty; without a name in the
        /// attribute the member's own name is taken, and the text defaults to the name.
        /// </summary>
        private static void ApplyAttribute(Item item, ItemAttribute attribute, T value)
        {
            if (item == null)
                return;
            if (string.IsNullOrEmpty(item.Name))
            {
                var name = attribute != null ? ResourceExtractor.ExtractString(attribute.Name) : null;
                item.Name = string.IsNullOrEmpty(name) ? GetName(value) : name;
            }
            if (string.IsNullOrEmpty(item.Text))
            {
                var text = attribute != null ? ResourceExtractor.ExtractString(attribute.Text) : null;
                item.Text = string.IsNullOrEmpty(text) ? item.Name : text;
            }
            if (attribute == null)
                return;
            if (string.IsNullOrEmpty(item.Category))
            {
                var category = ResourceExtractor.ExtractString(attribute.Category);
                if (!string.IsNullOrEmpty(category))
                    item.Category = category;
            }
            if (string.IsNullOrEmpty(item.Description))
            {
                var description = ResourceExtractor.ExtractString(attribute.Description);
                if (!string.IsNullOrEmpty(description))
                    item.Description = description;
            }
            if (item.Image == null && attribute.Icon is Enum)
                item.Image = (Enum)attribute.Icon;
        }

        private static string GetName(T value)
        {
            var member = value as MemberInfo;
            if (member != null)
                return member.Name;
            var assembly = value as Assembly;
            return assembly != null ? assembly.GetName().Name : value.ToString();
        }

        protected virtual bool Accepts(T value)
        {
            return true;
        }

        /// <summary>
        /// Runs the nested reflections; yields the items they made.
        /// </summary>
        protected virtual IEnumerable<IItem> ReflectParts(T value)
        {
            yield break;
        }
    }

    public class AssemblyReflection : ReflectionBase<Assembly>, IAssemblyReflection
    {
        private readonly List<TypeReflection> _types = new List<TypeReflection>();

        public AssemblyReflection(IReflector reflector)
            : base(reflector)
        {
        }

        public ITypeReflection AddTypeReflection()
        {
            var reflection = new TypeReflection(Reflector);
            _types.Add(reflection);
            return reflection;
        }

        protected override IEnumerable<IItem> ReflectParts(Assembly value)
        {
            if (_types.Count == 0)
                yield break;
            Type[] types;
            try
            {
                types = value.GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                types = ex.Types;
            }
            foreach (Type type in types)
            {
                if (type == null)
                    continue;
                foreach (TypeReflection reflection in _types)
                {
                    IItem item;
                    try
                    {
                        item = reflection.Reflect(type);
                    }
                    catch (Exception e) when (e is TypeLoadException || e is System.IO.FileNotFoundException)
                    {
                        // Under Mono there is no WPF: the members of a type built on it can't be read.
                        continue;
                    }
                    yield return item;
                }
            }
        }
    }

    public class TypeReflection : ReflectionBase<Type>, ITypeReflection
    {
        private readonly List<PropertyReflection> _properties = new List<PropertyReflection>();
        private readonly List<FieldReflection> _fields = new List<FieldReflection>();
        private readonly List<MethodReflection> _methods = new List<MethodReflection>();

        public TypeReflection(IReflector reflector)
            : base(reflector)
        {
        }

        /// <summary>
        /// When set, only types implementing every one of these interfaces are taken.
        /// </summary>
        public Type[] SupportInterfaces { get; set; }

        public IPropertyReflection AddPropertyReflection()
        {
            var reflection = new PropertyReflection(Reflector);
            _properties.Add(reflection);
            return reflection;
        }

        public IFieldReflection AddFieldReflection()
        {
            var reflection = new FieldReflection(Reflector);
            _fields.Add(reflection);
            return reflection;
        }

        public IMethodReflection AddMethodReflection()
        {
            var reflection = new MethodReflection(Reflector);
            _methods.Add(reflection);
            return reflection;
        }

        protected override bool Accepts(Type value)
        {
            if (SupportInterfaces == null)
                return true;
            foreach (Type iface in SupportInterfaces)
            {
                if (!iface.IsAssignableFrom(value))
                    return false;
            }
            return true;
        }

        protected override IEnumerable<IItem> ReflectParts(Type value)
        {
            foreach (PropertyReflection reflection in _properties)
                foreach (PropertyInfo info in value.GetProperties(reflection.Binding))
                    yield return reflection.Reflect(info);
            foreach (FieldReflection reflection in _fields)
                foreach (FieldInfo info in value.GetFields(reflection.Binding))
                    yield return reflection.Reflect(info);
            foreach (MethodReflection reflection in _methods)
                foreach (MethodInfo info in value.GetMethods(reflection.Binding))
                    yield return reflection.Reflect(info);
        }
    }

    /// <summary>
    /// Members are looked up with Binding, public instance members by default.
    /// </summary>
    public abstract class MemberReflection<T> : ReflectionBase<T>, ITypeMemberReflection<T> where T : MemberInfo
    {
        protected MemberReflection(IReflector reflector)
            : base(reflector)
        {
            Binding = BindingFlags.Public | BindingFlags.Instance;
        }

        public BindingFlags Binding { get; set; }
    }

    public class PropertyReflection : MemberReflection<PropertyInfo>, IPropertyReflection
    {
        public PropertyReflection(IReflector reflector) : base(reflector) { }
    }

    public class FieldReflection : MemberReflection<FieldInfo>, IFieldReflection
    {
        public FieldReflection(IReflector reflector) : base(reflector) { }
    }

    public class MethodReflection : MemberReflection<MethodInfo>, IMethodReflection
    {
        public MethodReflection(IReflector reflector) : base(reflector) { }
    }
}
