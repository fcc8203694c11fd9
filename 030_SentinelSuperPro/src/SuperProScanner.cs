using System;
using System.Collections.Generic;
using System.Globalization;

namespace Sentinel.SuperPro
{
    /// <summary>
    /// This is the main SuperPro scanner class. It provides the SuperPro scanning functionality where you can
    /// obtain SuperPro serials.
    /// </summary>
    public class SuperProScanner
    {
        SuperProOwner _owner;

        /// <summary>
        /// Create an instance of a SuperPro scanner
        /// </summary>
        /// <param name="owner">The owner the dongles should be scanned for. Please note that this parameter is required.</param>
        public SuperProScanner(SuperProOwner owner)
        {
            _owner = owner;
        }

        /// <summary>
        /// Scan the host machine for the specified dongle serial number.
        /// </summary>
        /// <param name="serial">
        /// The serial number of the dongle you're trying to find. 
        /// This is an 8-digit number typically printed on the bottom of the dongle
        /// in addition to a barcode.
        /// </param>
        /// <returns>Whether the dongle with the specified serial was found</returns>
        public bool IsConnected(string serial)
        {
            // This counts the entries of a filtered scan. A nonempty serial only ever yields
            // matched, error-free entries.
            return Scan(serial).Count > 0;
        }
        /// <summary>
        /// Scan the host machine for connected SuperPro dongles for the specified owner
        /// </summary>
        /// <returns>A list describing connected dongles</returns>
        public IList<SuperProScanResult> Scan()
        {
            // The empty string means no filter: every unit found is listed, and the list gets an
            // error entry when none are found.
            return Scan(string.Empty);
        }
        /// <summary>
        /// Scan the host machine for the specified dongle serial number.
        /// </summary>
        /// <param name="serial">
        /// The serial number of the dongle you're trying to find. 
        /// This is an 8-digit number typically printed on the bottom of the dongle
        /// in addition to a barcode.
        /// </param>
        /// <returns>A list describing connected dongles</returns>
        public IList<SuperProScanResult> Scan(string serial)
        {
            List<SuperProScanResult> results = new List<SuperProScanResult>();

            // The API object is disposed when the scan ends, even when an exception is thrown.
            using (Superpro sp = new Superpro())
            {
                ushort result = sp.RNBOsproInitialize();
                if (result == 0)
                {
                    // An owner of None gets an empty string from GetOwnerString. ushort.Parse
                    // rejects an empty string with a FormatException, which leaves Scan uncaught.
                    // Only BraneRix and EVRALIX scan. HexNumber parsing ignores case, so "34d3"
                    // and "820E" both parse.
                    ushort owner = ushort.Parse(GetOwnerString(), NumberStyles.HexNumber);
                    result = sp.RNBOsproSetContactServer(
                        "RNBO_SPN_ALL_MODES" // this is what allows us to search across USB and network
                    );

                    if (result == 0)
                    {
                        // The loop runs while the API returns 0. Any nonzero code ends it, whether
                        // no more units remain or a call failed.
                        result = sp.RNBOsproFindFirstUnit(owner);
                        while (result == 0)
                        {
                            // A unit whose reads fail keeps an empty Serial and no error message.
                            // It is still added when no serial filter is given.
                            SuperProScanResult spsr = new SuperProScanResult(_owner);
                            ushort serialWord = 0;
                            ushort lblSerialWord7 = 0;
                            ushort lblSerialWord8 = 0;

                            // Word 0 holds the serial. Words 62 and 63 give the label serial. A
                            // failure at any step skips the later reads and leaves the nonzero
                            // result in place, so the loop then stops after this unit is handled.
                            result = sp.RNBOsproRead(
                                0,
                                ref serialWord
                            );
                            if (result == 0)
                            {
                                result = sp.RNBOsproRead(
                                    62, // word offset
                                    ref lblSerialWord7
                                );
                                if (result == 0)
                                {
                                    result = sp.RNBOsproRead(
                                        63, // word offset
                                        ref lblSerialWord8
                                    );
                                    if (result == 0)
                                    {
                                        // valid system!
                                        try
                                        {
                                            // Hex is written in lowercase without leading zeros,
                                            // so 0x00AB becomes "ab". A serial passed to Scan must
                                            // use that same form to match.
                                            spsr.Serial = Convert.ToString(serialWord, 16);

                                            spsr.SetLabelSerial(lblSerialWord7, lblSerialWord8);
                                        }
                                        catch
                                        {
                                            // The catch covers SetLabelSerial as well as the
                                            // serial conversion.
                                            spsr.SetErrorMessage(InvalidHexError);
                                        }
                                    }
                                }
                            }
                            // Scan for a specific serial
                            if (serial == string.Empty)
                            {
                                // No serial specified, add all dongles
                                results.Add(spsr);
                            }
                            else
                            {
                                // The comparison is an exact, case-sensitive string match, and
                                // units with an error never match. For example, "AB" does not
                                // match "ab".
                                bool filterMatches = (spsr.ErrorMessage.Length == 0 && spsr.Serial == serial);
                                // Serial specified, determine if current is a match
                                if (filterMatches)
                                {
                                    results.Add(spsr);
                                    // The search stops at the first match. Result is still 0 at
                                    // that point, so the no-dongle entry below is skipped.
                                    break;
                                }
                            }
                            // This runs for every unit that is not a filtered match, including
                            // units whose reads failed.
                            result = sp.RNBOsproFindNextUnit();
                        }
                    }

                    // The loop normally leaves result nonzero. When nothing was collected, an
                    // error entry is added, but only for an unfiltered scan. A filtered scan that
                    // finds nothing returns an empty list.
                    if (result != 0 && results.Count == 0 && serial == string.Empty)
                    {
                        SuperProScanResult spsr = new SuperProScanResult(_owner);
                        spsr.SetErrorMessage("No appropriate dongle detected");
                        results.Add(spsr);
                    }
                }
            }

            return results;
        }
        static string InvalidHexError { get { return "Invalid Hex data read"; } }
        /// <summary>
        /// The owner ID of the dongles being scanned
        /// </summary>
        public string OwnerId { get { return _owner.ToString(); } }

        string GetOwnerString()
        {
            string ret = string.Empty;

            // Each owner maps to a fixed hex owner code. Any other value falls through to the
            // empty string.
            switch (_owner)
            {
                case SuperProOwner.BraneRix:
                    return "34d3";
                case SuperProOwner.EVRALIX:
                    return "820E";
            }

            return ret;
        }
    }

    /// <summary>
    /// The result of a SuperProScan contains information about scanned
    /// items and will contain error information if an error has occurred.
    /// </summary>
    public class SuperProScanResult : SuperProDongle
    {
        string _error;

        internal SuperProScanResult(SuperProOwner owner, string shortIdentifier, string fullIdentifier)
            :
            base(owner, shortIdentifier, fullIdentifier)
        {
            // An empty error string is what HasErrors treats as success.
            _error = string.Empty;
        }

        internal SuperProScanResult(SuperProOwner owner)
            : this(owner, string.Empty, string.Empty)
        { }

        /// <summary>
        /// Formatted to return data associated with this SuperProScanResult. This information specifically
        /// includes the owner and either the LabelSerial or the Serial, or the error message.
        /// </summary>
        /// <returns>String indicating relevant data</returns>
        public override string ToString()
        {
            // Errors override everything, so an entry with an error never shows a serial.
            if (HasErrors)
            {
                return string.Format("Error: {0}", _error);
            }

            // The label serial takes precedence, and the word serial is shown only when no label
            // serial was set.
            if (LabelSerial != string.Empty)
                return string.Format("{0} SuperPro dongle. SN = {1}", Owner.ToString(), LabelSerial);

            return string.Format("{0} SuperPro dongle. Serial = {1}", Owner.ToString(), Serial);
        }

        /// <summary>
        /// Does this object have any errors. If it does, please check the
        /// ErrorMessage
        /// </summary>
        public bool HasErrors { get { return _error != string.Empty; } }

        /// <summary>
        /// If this instance has errors, this will give you an error message.
        /// If this instance does not have errors, this will return an empty string.
        /// </summary>
        public string ErrorMessage { get { return _error; } }

        internal void SetErrorMessage(string message)
        {
            _error = message;
        }
    }

    /// <summary>
    /// Specifies which SuperPro dongles the user wants to scan for.
    /// </summary>
    public enum SuperProOwner
    {
        /// <summary>
        /// Not specified
        /// </summary>
        None = 0,
        /// <summary>
        /// Only scan for dongles of the first owner.
        /// </summary>
        BraneRix = 1,
        /// <summary>
        /// Only scan for dongles of the second owner.
        /// </summary>
        EVRALIX = 2
    }
}
