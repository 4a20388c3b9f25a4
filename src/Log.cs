using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;

namespace Appointment
{
    class Log
    {
        public static void Write(string s)
        {
            // Logging is off unless the EnableDebug registry flag is set, so every call costs only
            // this lookup when disabled.
            if (!Registry.GetBool("EnableDebug", false))
                return;

            StackTrace st = new StackTrace();
            // Frame 1 is the caller of Write, so each line is tagged with the calling class and
            // method; for Write(Exception) that is frame 2.
            StackFrame sf = st.GetFrame(1);
            if (sf.GetMethod().ReflectedType == typeof(Log))
                sf = st.GetFrame(2);

            s = string.Empty
              + DateTime.UtcNow.ToString()
              + " [" + sf.GetMethod().ReflectedType.Name + "::"
              + sf.GetMethod().Name + "] - " + s + "\r\n";

            String desktopPath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            String path = desktopPath + "/SMSAppointment_log.txt";
            File.AppendAllText(path, s);
        }
        /// <summary>
        /// Writes two separate entries, each with its own timestamp and caller tag.
        /// </summary>
        public static void Write(Exception e)
        {
            Write("Message: " + e.Message);
            Write("StackTrace: " + e.StackTrace.ToString());
        }
    }
}
