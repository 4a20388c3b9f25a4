/*
 * Builds a list of mobile-number and name pairs from a shared Outlook item collection.
 * ContactItems must be set before GetContacts runs, which walks it with GetFirst and GetNext and
 * keeps only contact entries that have a non-empty mobile number.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace Appointment
{
    class Tools
    {
        private static Outlook.Items _ContactItems;
        public static Outlook.Items ContactItems
        {
            get { return Tools._ContactItems; }
            set { Tools._ContactItems = value; }
        }

        public class ContactItem
        {
            public string _number;
            public string _name;

            public override string ToString()
            {
                // For number 123 and name A this gives "123 (A)".
                return _number + " (" + _name + ")";
            }
        }

        public static List<ContactItem> GetContacts()
        {
            // An empty collection returns an empty list at once.
            if (ContactItems.Count == 0)
            {
                return new List<ContactItem>();
            }

            List<ContactItem> output = new List<ContactItem>();

            object entry = ContactItems.GetFirst();
            while (entry != null)
            {
                // Entries of other Outlook item types become null here and are skipped.
                Outlook.ContactItem contactItem = entry as Outlook.ContactItem;
                if (contactItem != null && contactItem.MobileTelephoneNumber != null && contactItem.MobileTelephoneNumber != "")
                {
                    ContactItem item = new ContactItem();
                    item._number = contactItem.MobileTelephoneNumber;
                    item._name = contactItem.FullName;

                    output.Add(item);
                }

                // GetNext returns null after the last item, which ends the loop.
                entry = ContactItems.GetNext();
            }

            return output;
        }
    }
}
