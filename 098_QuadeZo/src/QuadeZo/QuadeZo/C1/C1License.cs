using System;
using System.Collections.Generic;
using log4net;
using Newtonsoft.Json.Linq;

namespace QuadeZo.QuadeZo.C1
{
    /// <summary> 
    /// The Json message containined the C1 licenses,  please don't change the json attributes 
    /// {
    ///  "license": {
    ///     "ADC_BASIC": true,
    ///     "ADC_CHAN": {
    ///        "CH1": true,
    ///         "CH2": true,
    ///         "CH3": false,
    ///         "CH4": false,
    ///         "CH5": false,
    ///         "CH6": false,
    ///         "CH7": false,
    ///         "CH8": false,
    ///         "CH9": false,
    ///         "CH10": false,
    ///         "CH11": false,
    ///         "CH12": false,
    ///         "CH13": false,
    ///         "CH14": false
    ///         },
    ///     "BLUETOOTH": true,
    ///     "SERIAL": true, 
    ///     "USB": true
    ///     }
    /// }
    /// </summary>
    public class C1License
    {
        private static readonly ILog logger = LogManager.GetLogger(typeof(C1License));

        public C1License(bool fullAdc, bool bluetooth, bool serial, bool usb)
        {
            FullAdc = fullAdc;
            Bluetooth = bluetooth;
            Serial = serial;
            Usb = usb;
            LicensedAdcChannels = new List<int>();
            if (FullAdc)
            {
                // C1 has 14 Adc channels.
                for (int i = 1; i <= 14; ++i)
                {
                    AddAdcChannel(i);
                }
            }
        }

        public IList<int> LicensedAdcChannels { get; private set; }
        public bool FullAdc { get; private set; }
        public bool Bluetooth { get; private set; }
        public bool Serial { get; private set; }
        public bool Usb { get; private set; }

        public void AddAdcChannel(int channelNumber)
        {
            if (!LicensedAdcChannels.Contains(channelNumber))
            {
                LicensedAdcChannels.Add(channelNumber);
            }
        }

        public bool DcChannelsLicensed
        {
            get { return FullAdc || LicensedAdcChannels.Count == 14; }
        }

        public bool NoLicense
        {
            get { return !Bluetooth && LicensedAdcChannels.Count == 0; }
        }

        /// <summary>
        /// Parses a json string into an C1License;
        /// The Json message containined the C1 licenses,  please don't change the json attributes 
        /// {
        ///  "license": {
        ///     "ADC_BASIC": true,
        ///     "ADC_CHAN": {
        ///        "CH1": true,
        ///         "CH2": true,
        ///         "CH3": false,
        ///         "CH4": false,
        ///         "CH5": false,
        ///         "CH6": false,
        ///         "CH7": false,
        ///         "CH8": false,
        ///         "CH9": false,
        ///         "CH10": false,
        ///         "CH11": false,
        ///         "CH12": false,
        ///         "CH13": false,
        ///         "CH14": false
        ///         },
        ///     "BLUETOOTH": true,
        ///     "SERIAL": true, 
        ///     "USB": true
        ///     }
        /// }
        /// </summary>
        /// <param name="json">Device status as json string.</param>
        /// <returns>C1 Device Status</returns>
        public static C1License FromJson(string json)
        {
            try
            {
                JToken licenseToken = JObject.Parse(json)["license"]["ADC_CHAN"];
                if (licenseToken == null)
                {
                    // If no info was returned then it is an old unit that has no restrictions.
                    return new C1License(true, true, true, true);
                }
                var license = new C1License(
                   JSonHelper.GetBoolValue(licenseToken, "ADC_BASIC", false),
                   JSonHelper.GetBoolValue(licenseToken, "BLUETOOTH", false),
                   JSonHelper.GetBoolValue(licenseToken, "SERIAL", false),
                   JSonHelper.GetBoolValue(licenseToken, "USB", false));
                if (JSonHelper.GetBoolValue(licenseToken, "CH1", false))
                {
                    license.AddAdcChannel(1);
                }
                if (JSonHelper.GetBoolValue(licenseToken, "CH2", false))
                {
                    license.AddAdcChannel(2);
                }
                for (int i = 1; i <= 12; ++i)
                {
                    if (JSonHelper.GetBoolValue(licenseToken, string.Format("CH{0}", i), false))
                    {
                        license.AddAdcChannel(i + 2);
                    }
                }

                if (!license.FullAdc && license.DcChannelsLicensed)
                {
                    // If all DC channels, don't bother storing individually.
                    license.FullAdc = true;
                }

                return license;
            }
            catch (Exception exception)
            {
                logger.Error("Error while parsing the json string as C1 license", exception);
                logger.ErrorFormat("Json: {0}", json);
            }
            return null;
        }
    }
}
