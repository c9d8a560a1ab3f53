/*
 * Assembly-level attribute that may appear several times; each instance carries one path string
 * fixed at construction.
 */
using System;




namespace Galmeria.Acad
{
    [System.AttributeUsage(System.AttributeTargets.Assembly, AllowMultiple = true)]
    public class UgoAssemblyAttribute : Attribute
    {
        public string Path { get { return _Path; } }
        string _Path = "";
        public UgoAssemblyAttribute(String path)
        { 
            _Path = path;
        }
    }
}
