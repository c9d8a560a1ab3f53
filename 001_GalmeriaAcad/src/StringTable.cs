/*
 * Process-wide string lookup backed by one static sorted dictionary shared by every caller.
 */
using System.Collections.Generic;
using System.Windows;
namespace Galmeria.Acad
{
    public class StringTable
    {
        /// <summary>
        /// An unknown key is stored mapping to itself and returned, so GetString("Save") yields
        /// "Save" until another value is put in Dic. A null key makes SortedList throw
        /// ArgumentNullException.
        /// </summary>
        public static string GetString(string key)
        {
            string res;
            if (!Dic.TryGetValue(key, out res))
            {
                Dic.Add(key, key);
                return key;
            }
            return res;
        }
        public static SortedList<string, string> Dic
        {
            get
            {
                return _dic;
            }
        }
        static SortedList<string, string> _dic = new SortedList<string, string>();
    }
}
