/*
 * Checks PhoneNumber parsing against a given country and against the signed-in account's country.
 * Also checks that the debug log writes only while the EnableDebug registry value is set. The two
 * Parse helpers turn a false result from FromString into null, so rejected input can be asserted
 * directly.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;
using static Appointment.Tests.TestEnvironment;

namespace Appointment.Tests
{
    /// <summary>Phone number parsing and the debug log.</summary>
    public class RulesTests
    {
        private static string Parse(string text, Server.CountryCodeData country)
        {
            PhoneNumber number = new PhoneNumber();
            // Yields the bare digits with the country code in front.
            return number.FromString(text, country) ? number.Number : null;
        }

        private static string Parse(string text, bool addCountryCode)
        {
            PhoneNumber number = new PhoneNumber();
            // Yields the number followed by the country name and code, as in "491234567 - Germany
            // (49)".
            return number.FromString(text, addCountryCode) ? number.ToString() : null;
        }

        [Fact]
        public void FromStringForACountry()
        {
            SignIn();
            Server.CountryCodeData germany = Server.GetCountryCodes().Find(c => c._code == "49");
            Server.CountryCodeData us = Server.GetCountryCodes().Find(c => c._code == "1");
            // A plain local number gets 49 in front. "+49", a leading trunk 0 and "0049" all end
            // as 491711234567. The US number loses its brackets and dash behind code 1.
            Assert.Equal("491234567", Parse("123 4567", germany));
            Assert.Equal("491711234567", Parse("+49 171 1234567", germany));
            Assert.Equal("491711234567", Parse("0171 1234567", germany));
            Assert.Equal("491711234567", Parse("0049 171 1234567", germany));
            Assert.Equal("12125551234", Parse("(212) 555-1234", us));
            Assert.Null(Parse("12345", germany));
        }

        [Fact]
        public void FromStringWithTheAccountsCountry()
        {
            SignIn();
            Assert.Equal("491234567 - Germany (49)", Parse("1234567", true));
            Assert.Equal("491711234567 - Germany (49)", Parse("0171 1234567", false));
            Assert.Equal("491711234567 - Germany (49)", Parse("0049 171 1234567", false));
            // The four-digit code 1876 is picked for Jamaica rather than the shorter code 1.
            Assert.Equal("18761234567 - Jamaica (1876)", Parse("1876 123 4567", false));
            // Even with addCountryCode true, a leading 44 is read as the United Kingdom code
            // instead of getting 49 in front.
            Assert.Equal("441234567890 - United Kingdom (44)", Parse("44 1234 567890", true));
            // No country code starts with these digits, so parsing fails.
            Assert.Null(Parse("999 1234 5678", false));
            Assert.Null(Parse("12345", true));
        }

        [Fact]
        public void DebugLogAppendsALineTaggedWithItsCaller()
        {
            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "SMSAppointment_log.txt");
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            Registry.SetBool("EnableDebug", true);
            try
            {
                Log.Write("a test line");
            }
            finally
            {
                Registry.SetBool("EnableDebug", false);
            }
            // This line is written with debugging off, so it must not end up as the file's last
            // line.
            Log.Write("not written");
            Assert.EndsWith("[RulesTests::DebugLogAppendsALineTaggedWithItsCaller] - a test line", File.ReadAllLines(path).Last());
        }
    }
}
