using System;

namespace Galmeria.Data
{
    /// <summary>
    /// The picture file of an Images member.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class ImageAttribute : Attribute
    {
        public ImageAttribute(string fileName)
        {
            FileName = fileName;
        }

        public string FileName { get; private set; }
    }
}
