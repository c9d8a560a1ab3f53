using System;
using System.Collections.Generic;

namespace Galmeria.Studio.Forms.Browser
{
    /// <summary>
    /// TabPages collection.
    /// </summary>
    public class TabPageCollection : CollectionWithEvents
    {
        /// <summary>
        /// Add TabPage.
        /// </summary>
        /// <param name="value">Value.</param>
        public TabPage Add(TabPage value)
        {
            // Returns the same instance it was given, so a caller can add a page and keep the
            // reference in one expression.
            this.List.Add(value);
            return value;
        }

        /// <summary>
        /// Add array of TabPages.
        /// </summary>
        /// <param name="values">Values.</param>
        public void AddRange(TabPage[] values)
        {
            // Pages are added one at a time through Add, in array order. A null array throws
            // before any page is added.
            foreach (TabPage c in values)
            {
                this.Add(c);
            }
        }

        /// <summary>
        /// Remove TabPage.
        /// </summary>
        /// <param name="value">Value.</param>
        public void Remove(TabPage value)
        {
            this.List.Remove(value);
        }

        /// <summary>
        /// Insert TabPage.
        /// </summary>
        /// <param name="index">Index.</param>
        /// <param name="value">Value.</param>
        public void Insert(int index, TabPage value)
        {
            this.List.Insert(index, value);
        }

        /// <summary>
        /// Checks TabPage in collection.
        /// </summary>
        /// <param name="value">Value.</param>
        /// <returns>Result.</returns>
        public bool Contains(TabPage value)
        {
            return this.List.Contains(value);
        }

        /// <summary>
        /// Get TabPage.
        /// </summary>
        /// <param name="index">Index.</param>
        /// <returns>TabPage.</returns>
        public TabPage this[int index]
        {
            get
            {
                // An index out of range throws. An element that is not a TabPage gives null
                // instead of an exception.
                return this.List[index] as TabPage;
            }
        }

        /// <summary>
        /// Get TabPage by title.
        /// </summary>
        /// <param name="title">Title.</param>
        /// <returns>TabPage.</returns>
        public TabPage this[string title]
        {
            get
            {
                // Titles are compared ordinally and case-sensitively. With duplicate titles the
                // first page in list order wins, and no match gives null.
                foreach (TabPage c in this.List)
                {
                    if (c.Title == title)
                    {
                        return c;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Gets index.
        /// </summary>
        /// <param name="value">Value.</param>
        /// <returns>Index.</returns>
        public int IndexOf(TabPage value)
        {
            return this.List.IndexOf(value);
        }
    }
}
