/*
 * Holds a list of integer contacts with an IsIn flag; the two-argument constructor keeps the given
 * list itself instead of copying it.
 */
using System.Collections.Generic;

namespace Galmeria.OPS.Box
{
    internal class ContactsWithDirection
    {
        public bool IsIn;
        public List<int> Contacts = new List<int>();

        public ContactsWithDirection()
        {
            
        }

        public ContactsWithDirection(List<int> contacts, bool isIn)
        {
            Contacts = contacts;
            IsIn = isIn;
        }

    }
}
