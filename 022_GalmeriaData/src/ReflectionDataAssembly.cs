/*
 * A data assembly backed by a reflected Assembly. AssemblyName, which is the full name, and
 * Assembly both read Object, so Object must be set before either is used.
 */
using System;
using System.Reflection;
using Galmeria.Studio.Tree;

namespace Galmeria.Data
{
    class ReflectionDataAssembly : DataAssembly, IObjectProvider<Assembly>
    {
        private Assembly _object;

        public Assembly Object
        {
            get { return _object; }
            set { _object = value; }
        }

        public override string AssemblyName
        {
            get { return Object.FullName; }
        }

        public override Assembly Assembly
        {
            get { return Object; }
        }
    }
}
