/*
 * Turns typed phone numbers into a digit string that starts with a country code, and keeps a
 * static registry that links open Outlook appointment inspectors to server-side appointment data.
 * PhoneNumber.FromString strips the input, drops a leading "00", and then either uses the country
 * it is given or works out the country itself. SECurrentAppointments.AddToList creates one Item
 * for each inspector it is given and tags the Outlook item with an "SMSAppointment" user property
 * that holds an internal ID. Items are later found by inspector, by EntryID or by that property;
 * SetInspectorClosed marks them and CleanList drops them. COM objects fetched inside these methods
 * are released with Marshal.ReleaseComObject once they have been used.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Outlook = Microsoft.Office.Interop.Outlook;
namespace Appointment
{
    /// <summary>
    /// Holds one normalized number together with its country; both fields are set only by a
    /// FromString call that returns true.
    /// </summary>
    public class PhoneNumber
    {
        private Server.CountryCodeData _country;
        /// <summary>
        /// Digits only (dots can survive the filter), with the country code as a prefix and no "+"
        /// or "00".
        /// </summary>
        private string _number;

        /// <summary>
        /// Returns "" until a successful FromString has set both fields, otherwise something like
        /// "49171123456 - " followed by the country's text.
        /// </summary>
        public override string ToString()
        {
            if (_number == null)
            {
                return "";
            }
            if (_country == null)
            {
                return "";
            }
            return _number + " - " + _country.ToString();
        }
        public string Number
        {
            get
            {
                return _number;
            }
        }
        /// <summary>
        /// Normalizes against the given country c: for code "49", "0171 123456" becomes
        /// "0171123456" (10 digits, not starting with "49", not a 10-digit US case), so its leading
        /// 0 is replaced to give "49171123456".
        /// </summary>
        public bool FromString(string number, Server.CountryCodeData c)
        {
            if (c == null)
            {
                return false;
            }
            // Only digits and '.' survive, so "+49 (0)171-123" loses the plus, spaces, brackets
            // and dash.
            string rxtext = System.Text.RegularExpressions.Regex.Replace(number, "[^.0-9]", ""); 
            // "0049…" is treated like "49…"; this happens before the length check, so the two
            // zeros don't count towards it.
            if (rxtext.StartsWith("00"))
                rxtext = rxtext.Substring(2);
            // On a false return the fields keep their previous values.
            if (rxtext.Length < 6)
            {
                return false; //to short
            }
            // The country is recorded for every input that passes the length check, even when the
            // final else keeps digits that don't begin with c's code.
            _country = c;
            // A plain text prefix test: code "1" matches any number that begins with 1.
            if (rxtext.StartsWith(c._code))
            {
                _number = rxtext;
            }
            else if (rxtext.Length <=9 )  //if only a number were given, we add the countrycode
            {
                // Short numbers are taken as local: "123456" with code "44" becomes "44123456".
                _number = _country._code + rxtext;
            }
            else if((c._code=="1") && (rxtext.Length == 10)) //add country code for America
            {
                // Ten digits under code "1", e.g. "2125551234", become "12125551234".
                _number = _country._code + rxtext;
            }
            else if (rxtext[0] == '0') //not a good start German number but we asume it is because 0 instead of 49
            {
                // Drops the single trunk zero before the code is prefixed.
                rxtext = rxtext.Substring(1);
                _number = c._code + rxtext;
            }
            else
            {
                _number = rxtext;
            }
            return true;
        }
        /// <summary>
        /// Same clean-up, but the country comes from Server.DefaultCountry or from a search of
        /// Server.GetCountryCodes() instead of a caller-supplied value.
        /// </summary>
        public bool FromString(string number, bool addCountryCodeIfNecessary)
        {
            string rxtext = System.Text.RegularExpressions.Regex.Replace(number, "[^.0-9]", "");
            if (rxtext.StartsWith("00"))
                rxtext = rxtext.Substring(2);
            if (rxtext.Length < 6)
            {
                return false; //to short
            }
            // When addCountryCodeIfNecessary is false, a short number skips this branch and can
            // still match the '0' branch or the code search below.
            if (rxtext.Length <= 9 && addCountryCodeIfNecessary!=false)  //if only a number were given, we add the countrycode
            {
                _number = Server.DefaultCountry._code + rxtext;
                _country = Server.DefaultCountry;
            }
            else if ((Server.DefaultCountry._code == "1") && (rxtext.Length == 10)) //add country code for America
            {
                _number = Server.DefaultCountry._code + rxtext;
                _country = Server.DefaultCountry;
            }
            else if (rxtext[0] == '0') //not a good start German number but we asume it is because 0 instead of 49
            {
                rxtext = rxtext.Substring(1);
                _number = Server.DefaultCountry._code + rxtext;
                _country = Server.DefaultCountry;
            }
            else
            {
                // Searches from the longest code length (6) down to 1, so a longer matching code
                // is chosen ahead of a shorter one that is also a prefix.
                List<Server.CountryCodeData> codes = Server.GetCountryCodes();
                bool foundCountry = false;
                // The loop condition stops after the first length that yields a match, and the
                // break below leaves the inner foreach.
                for (int codelen = 6; codelen > 0 && !foundCountry; codelen--)
                {
                    foreach (Server.CountryCodeData c in codes)
                    {
                        if (c._code.Length == codelen)
                        {
                            if (rxtext.StartsWith(c._code))
                            {
                                _country = c;
                                _number = rxtext;
                                foundCountry = true;
                                break;
                            }
                        }
                    }
                }
                // No code in the list is a prefix of the number, so the call fails and the earlier
                // field values remain.
                if (!foundCountry)
                {
                    return false;
                }
            }
            return true;
        }
    }
    /// <summary>
    /// Static, shared state: every open appointment inspector that AddToList accepted, plus the
    /// counter that numbers them.
    /// </summary>
    class SECurrentAppointments
    {
        /// <summary>
        /// Starts at 1, so no Item ever gets ID 0; Get(ref) accepts only IDs above 0.
        /// </summary>
        static int _currentInternalID = 1;
        static List<Item> _list = new List<Item>();
        /// <summary>
        /// _toSend is true only when the server already had data for the item's EntryID, and
        /// _entryID stays "" for new items until UpdateEntryID fills it.
        /// </summary>
        public class Item
        {
            public Server.AppointmentData _data;
            public bool _inspectorClosed;
            public Outlook.Inspector _inspector;
            public bool _toSend;
            public int _internalID;
            public String _entryID = "";
        }
        
        /// <summary>
        /// Rebuilds the list from the items whose inspector is still open; for closed ones it
        /// releases the inspector COM object before they are dropped.
        /// </summary>
        public static void CleanList()
        {
            Log.Write("CleanList() start");
            List<Item> newlist = new List<Item>();
            foreach (Item i in _list)
            {
                if (!i._inspectorClosed)
                {
                    newlist.Add(i);  //memory leak, but if we delete the inspector, outlook crash afterwards
                }
                else
                {
                    Log.Write("release com object for inspector");
                    if (i._inspector != null)
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(i._inspector);
                    i._inspector = null;
                }
            }
            _list.Clear();
            _list = newlist;
            Log.Write("CleanList() end");
        }
        /// <summary>
        /// Matches by object reference and flags every Item that holds this inspector; removal
        /// waits for CleanList.
        /// </summary>
        public static void SetInspectorClosed(Outlook.Inspector inspector)
        {
            Log.Write("SetInspectorClosed() start");
            foreach (Item i in _list)
            {
                if (i._inspector == inspector)
                {
                    Log.Write("Set closed to true");
                    i._inspectorClosed = true;
                }
            }
            Log.Write("SetInspectorClosed() end");
        }
        /// <summary>
        /// Copies the current EntryID of the inspector's item into each matching Item, which lets
        /// Get(ref) find it by EntryID later, and releases the item after each read.
        /// </summary>
        public static void UpdateEntryID(Outlook.Inspector inspector)
        {
            Log.Write("UpdateEntryID() start");
            foreach (Item i in _list)
            {
                if (i._inspector == inspector)
                {
                    Log.Write("inspector found");
                    Outlook.AppointmentItem aitem = inspector.CurrentItem as Outlook.AppointmentItem;
                    String eid = aitem.EntryID;
                    Log.Write("eid: " + eid);
                    i._entryID = eid;
                    Log.Write("release ai");
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(aitem);
                    aitem = null;
                }
            }
            Log.Write("UpdateEntryID() end");
        }
        /// <summary>
        /// Returns without adding anything when the server is not connected or the inspector's
        /// current item is not an AppointmentItem.
        /// </summary>
        public static void AddToList(Outlook.Inspector inspector)
        {
            Log.Write("AddToList() start");
            if (!Server.IsConnected())
            {
                return;
            }
            Log.Write("connected");
            Outlook.AppointmentItem aitem = null;
            object o = inspector.CurrentItem;
            if (o is Outlook.AppointmentItem)
            {
                aitem = o as Outlook.AppointmentItem;
            }
            if (aitem == null)
            {
                return;
            }
            Log.Write("item found");
            Item newItem = new Item();
            newItem._data = null;
            // Only items that already have a non-empty EntryID are looked up on the server.
            if (aitem.EntryID != null && aitem.EntryID!="")
            {
                Log.Write("entryID: "+aitem.EntryID);
                newItem._data = Server.GetAppointmentData(aitem.EntryID);
                newItem._entryID = aitem.EntryID;
            }
            // Unknown or unsaved appointments start from the server defaults with an empty number
            // list and are not marked to send.
            if (newItem._data == null)
            {
                Log.Write("not found - we create a new one");
                newItem._data = new Server.AppointmentData();
                newItem._data._delay = Server.DefaultDelay;
                newItem._data._message = Server.DefaultMessage;
                newItem._data._numbers = new List<PhoneNumber>();
                newItem._toSend = false;
                newItem._entryID = "";
            }
            else
            {
                Log.Write("tosend=true");
                newItem._toSend = true;
            }
            newItem._inspectorClosed = false;
            newItem._inspector = inspector;
            newItem._internalID = _currentInternalID;
            Log.Write("setting properties");
            Microsoft.Office.Interop.Outlook.UserProperties uprops;
            Microsoft.Office.Interop.Outlook.UserProperty uprop;
            uprops = aitem.UserProperties;
            // Tags the Outlook item with this Item's ID, so Get(ref) can still find it while the
            // item has no EntryID.
            uprop = uprops.Add("SMSAppointment", Microsoft.Office.Interop.Outlook.OlUserPropertyType.olInteger, false, System.Reflection.Missing.Value);
            uprop.Value = _currentInternalID.ToString();
            Log.Write("releasing properties ID:"+_currentInternalID.ToString());
            if (uprop != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(uprop);
            uprop = null;
            if (uprops != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(uprops);
            uprops = null;

            // Incremented only after the property has been written, so each added Item gets its
            // own ID.
            _currentInternalID++;
            _list.Add(newItem);
            Log.Write("release aitem");
            System.Runtime.InteropServices.Marshal.ReleaseComObject(aitem);
            aitem = null;
            Log.Write("AddToList() end");
        }
        /// <summary>
        /// Returns the first Item holding this exact inspector reference, or null.
        /// </summary>
        public static Item Get(Outlook.Inspector inspector)
        {
            Log.Write("Get(1) start");
            foreach (Item i in _list)
            {
                if (i._inspector == inspector)
                {
                    Log.Write("Get(1) end - found");
                    return i;
                }
            }
            Log.Write("Get(1) end - not found");
            return null;
        }
        /// <summary>
        /// Tries an EntryID match first, then the "SMSAppointment" property ID; any exception, for
        /// example from int.Parse on a non-numeric value, is logged and gives null.
        /// </summary>
        public static Item Get(ref Outlook.AppointmentItem aitem)
        {
            Log.Write("Get(2) start");
            try
            {
                if (aitem == null)
                {
                    Log.Write("aitem==null");
                    return null;
                }
                if (aitem.EntryID != null && aitem.EntryID != "")
                {
                    foreach (Item i in _list)
                    {
                        if (i._entryID == aitem.EntryID)
                        {
                            Log.Write("Get(2) end - found");
                            return i;
                        }
                    }
                }
                Log.Write("Get prop");
                Outlook.UserProperties uprops = aitem.UserProperties;
                Outlook.UserProperty uprop = uprops.Item("SMSAppointment");
                if (uprop != null)
                {
                    // Prefixing with "" turns a null Value into an empty string.
                    String prop = "" + uprop.Value;
                    Log.Write("prop:" + prop);
                    if (prop != null && prop != "")
                    {
                        int id = int.Parse(prop);
                        Log.Write("id=" + id);
                        if (id > 0)
                        {
                            foreach (Item i in _list)
                            {
                                if (i._internalID == id)
                                {
                                    // Both property COM objects are released before returning,
                                    // just as on the not-found path below.
                                    Log.Write("Release prop");
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(uprop);
                                    uprop = null;
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(uprops);
                                    uprops = null;
                                    Log.Write("Get(2) end - found with properties");
                                    return i;
                                }
                            }
                        }
                    }
                }
                Log.Write("Release prop");
                if (uprop != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(uprop);
                uprop = null;
                if (uprops != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(uprops);
                uprops = null;
                Log.Write("Get(2) end - not found");
                return null;
            }
            catch (Exception e)
            {
                Log.Write("EXCEPTION Get(2)");
                Log.Write(e);
                return null;
            }
        }
    }
}
