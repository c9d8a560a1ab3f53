using Galmeria.Acad;
using System;
using System.Collections.Generic;
using System.Text;


namespace Galmeria.OPS.Box
{
    /// <summary>
    /// Совокупность контактов уместных в пределах одной ячейки
    /// </summary>
    [UgoType(5042, Version = version, IsVisibleInUgoEditor = false)]
    public sealed class OpsBoxContact
    {
        public const int version = 0;

        /// <summary>
        /// Список контактов - обычно не более двух контактов находятся в одной ячейке
        /// </summary>
        List<int> _contacts = new List<int>();

        /// <summary>
        /// Сторона коммутатора (A/B)
        /// </summary>
        OpsBoxLinkContactSide _contactSide;

        /// <summary>
        /// Сторона коммутатора (A/B)
        /// </summary>
        [UgoProperty]
        public OpsBoxLinkContactSide ContactSide
        {
            get { return _contactSide; }
            set { _contactSide = value; }
        }


        /// <summary>
        /// Список контактов - обычно не более двух контактов находятся в одной ячейке
        /// </summary>
        [UgoProperty]
        public List<int> Contacts
        {
            get { return _contacts; }
        }
        /// <summary>
        /// Получить обозначение контакта - строкой с множ числом контактов
        /// </summary>
        /// <returns></returns>
        public string GetContactName()
        {
            // One contact gives the short form, for example "B[4]".
            if (Contacts.Count == 1)
            {
                return string.Format("{0}[{1}]", ContactSide, Contacts[0]);
            }
            else
            {
                // Contacts are split into two bracketed halves, the first taking the larger half.
                // For 3 contacts on side A, index = ceil(1.5) = 2, giving "A: [1, 2] [3]".
                int index = (int)Math.Ceiling(Contacts.Count / 2d);

                StringBuilder bldA = new StringBuilder();
                StringBuilder bldB = new StringBuilder();
                var bld = bldA;
                var added = 0;
                for (int i = 0; i < Contacts.Count; i++)
                {
                    if (i == index)
                    {
                        bld = bldB;
                        added = 0;
                    }
                    if (added != 0)
                    {
                        bld.Append(", ");
                    }
                    bld.Append(Contacts[i]);
                    added++;
                }

                return string.Format("{0}: [{1}] [{2}]", ContactSide, bldA, bldB);
            }
        }
        /// <summary>
        /// Проверить на наличие одного элемента из входного списка в списке контактов
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public bool ContainsContact(List<int> list)
        {
            foreach (var con in list)
            {
                // True as soon as any one number in the list is shared; an empty list gives false.
                if (Contacts.Contains(con))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Получить список контактов
        /// </summary>
        /// <returns></returns>
        public List<int> GetContacts()
        {
            // A copy is returned so callers can change it without touching this contact; the
            // Contacts property returns the live list.
            return new List<int>(Contacts);
        }

        public static OpsBoxLinkContactSide GetOpositeSide(OpsBoxLinkContactSide contactSide)
        {
            // Any value other than A maps to A.
            return contactSide == OpsBoxLinkContactSide.A ? OpsBoxLinkContactSide.B : OpsBoxLinkContactSide.A;
        }

    }
}
