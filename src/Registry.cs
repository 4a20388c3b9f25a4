/*
 * Stores named settings as values under an SMSAppointment subkey of the current user's registry
 * hive, opening and closing that subkey on each call. Integers, floats and booleans are written as
 * strings and parsed back on read, with booleans kept as the integers 1 and 0. Each getter returns
 * the supplied default when the value is absent.
 */
using System;
using Microsoft.Win32;

namespace Appointment
{
    class Registry
    {
        /// <summary>
        /// Root hive shared by every method; each call opens its own handle to the subkey beneath
        /// it.
        /// </summary>
        static RegistryKey _baseKey = Microsoft.Win32.Registry.CurrentUser;

        public static string GetString(string name, string def)
        {
            RegistryKey key = _baseKey.CreateSubKey("SMSAppointment");
            string val = key.GetValue(name, def).ToString();
            key.Close();
            return val;
        }
        public static void SetString(string name, string value)
        {
            RegistryKey key = _baseKey.CreateSubKey("SMSAppointment");
            key.SetValue(name, value);
            key.Close();
        }
        public static void DeleteValue(string name)
        {
            try
            {
                RegistryKey key = _baseKey.CreateSubKey("SMSAppointment");
                // An absent value is a no-op, and the key is closed either way.
                key.DeleteValue(name, false);
                key.Close();
            }
            catch (Exception)
            {
            }
        }
        public static bool GetBool(string name, bool def)
        {
            // Reading with a default of 1 or 0 means an absent value yields def, while any stored
            // number other than 1 reads as false, so a stored "2" gives false.
            if (def)
                return 1 == GetInt(name, 1);
            else
                return 1 == GetInt(name, 0);
        }
        public static void SetBool(string name, bool value)
        {
            if (value)
                SetInt(name, 1);
            else
                SetInt(name, 0);
        }
        public static int GetInt(string name, int def)
        {
            RegistryKey key = _baseKey.CreateSubKey("SMSAppointment");
            string stringVal = key.GetValue(name, def).ToString();
            // Int32.Parse throws on a stored string that is not a whole number, such as "1.5".
            int val = Int32.Parse(stringVal);
            key.Close();
            return val;
        }
        public static void SetInt(string name, int value)
        {
            RegistryKey key = _baseKey.CreateSubKey("SMSAppointment");
            key.SetValue(name, value.ToString());
            key.Close();
        }

        public static float GetFloat(string name, float def)
        {
            RegistryKey key = _baseKey.CreateSubKey("SMSAppointment");
            string stringVal = key.GetValue(name, def).ToString();
            float val = float.Parse(stringVal);
            key.Close();
            return val;
        }
        public static void SetFloat(string name, float value)
        {
            RegistryKey key = _baseKey.CreateSubKey("SMSAppointment");
            key.SetValue(name, value.ToString());
            key.Close();
        }
    }
}
