/*
 * Sets one application setting from a name:value argument and saves the settings. Execute splits
 * the argument and rejects anything that is not exactly one non-blank name and one non-blank
 * value, each rejection giving error -1. SetValue then picks the setting type from the value's
 * text and stores it.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using BraneRix.Data;
using System.Threading.Tasks;

namespace Lorvitor.SelveZa.CommandLineHandlers.LorvitorCommandLineHandler
{
    public class LorvitorSetConfigTask : LorvitorCommandLineTask
    {
        public override string Name { get { return "Set configuration value"; } }

        public override string Description { get { return "Sets a configuration value"; } }

        public override string[] Usages
        {
            get
            {
                return new string[] { @"/setconfiguration <configuration_name>:<value>" };
            }
        }

        public override string[] UsageExamples
        {
            get
            {
                return new string[] { @"/setconfiguration ""T3.IgnoreSmallSegments:false""" };
            }
        }

        protected override Task<bool> Execute(ILorvitorCommandContext context)
        {
            if (context.Settings.ConfigurationKeyValue == null)
            {
                return Task.FromResult(WriteErrorMessageAndReturn(context));
            }

            // Splitting on every colon means a value that itself contains a colon is rejected:
            // "Path:C:\x" gives three parts and error -1.
            string[] configValList = context.Settings.ConfigurationKeyValue.Split(':');
            if (configValList.Length != 2)
            {
                return Task.FromResult(WriteErrorMessageAndReturn(context));
            }

            string configName = configValList[0];
            string valueToSetString = configValList[1];
            if (string.IsNullOrWhiteSpace(valueToSetString) || string.IsNullOrWhiteSpace(configName))
            {
                return Task.FromResult(WriteErrorMessageAndReturn(context));
            }

            return Task.FromResult(SetValue(context, configName, valueToSetString));
        }

        /// <summary>
        /// Parsing order decides the type. "true" or "false" becomes a bool; after that, anything
        /// double.TryParse accepts becomes a double, so "5" and "0.5" are both stored with
        /// SetDoubleValue. Other text such as "abc" falls through to SetStringValue.
        /// double.TryParse uses the current culture, so decimal separators are read according to
        /// the machine's settings.
        /// </summary>
        private bool SetValue(ILorvitorCommandContext context, string configName, string valueToSetString)
        {
            bool valueBool;
            if (bool.TryParse(valueToSetString, out valueBool))
            {
                context.Application.Settings.SetBoolValue(configName, valueBool);
            }
            else
            {
                if(double.TryParse(valueToSetString, out double valueDouble))
                {
                    context.Application.Settings.SetDoubleValue(configName, valueDouble);
                }
                else
                {
                    if(int.TryParse(valueToSetString, out int valueInt))
                    {
                        context.Application.Settings.SetIntValue(configName, valueInt);
                    }
                    else
                    {
                        context.Application.Settings.SetStringValue(configName, valueToSetString);
                    }
                }
            }

            // SaveSettings runs on every path through SetValue, which returns true in every case.
            context.Application.Settings.SaveSettings();
            return true;
        }

        private bool WriteErrorMessageAndReturn(ILorvitorCommandContext context)
        {
            context.WriteError(-1, "Invalid input. Value should on the form name:value", "");
            return false;
        }
    }
}
