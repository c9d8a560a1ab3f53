/*
 * List of RepRecord entries that also carries a chapter index and name; all list behaviour comes
 * from List<RepRecord>.
 */
using System;
using System.Collections.Generic;

namespace Galmeria.Acad
{
    public class SpecificationChapter : List<RepRecord>
    {
        int index;
        string name;

        public int Index
        {
            get { return index; }
            set { index = value; }
        }
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
    }
}
