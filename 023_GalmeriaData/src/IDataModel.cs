/*
 * Model contract that holds data assemblies and registers two kinds of converters: old-field
 * converter delegates keyed by attribute type, and converter lists per data type, which are looked
 * up by name. It also creates databases and sources for a reflection Assembly.
 */
using System;
using System.Collections.Generic;
using Galmeria.Studio.Tree;

namespace Galmeria.Data
{
    public interface IDataModel : IItemComposite
    {

        IDataAssemblyCollection DataAssemblies { get; }
        void AddOldFieldAttributeConverterDelegate(Type attributeType, OldFieldConverterDelegate oldFieldConverter);

        void AddConverters(IDataType dataType, List<IDbConverter> converters);
        List<IDbConverter> GetConverters(string name);
        IDataBase CreateDataBase();
        IDataSource CreateDataSource(System.Reflection.Assembly assembly);
    }
}
