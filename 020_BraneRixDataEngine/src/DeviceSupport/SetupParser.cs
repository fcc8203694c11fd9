/*
 * Converts device setup text to and from a RecordingTemplate by dispatching to the parser
 * registered for each SetupParserVersion. The version of incoming text is read from the text
 * itself, and the resulting template is tagged with the given device ID.
 */
using Lorvitor.ComponentModel;
using Lorvitor.ParameterLibrary;
using System.Collections.Generic;

namespace BraneRix.DataEngine.DeviceSupport
{
    public class SetupParser
    {
        readonly Dictionary<SetupParserVersion, VersionSetupParser> _versionToParser = new Dictionary<SetupParserVersion, VersionSetupParser>();

        public SetupParser()
        {
            _versionToParser.Add(SetupParserVersion.OldLegacy, new Version1SetupParser());
            _versionToParser.Add(SetupParserVersion.NewLegacy, new DeviceSupport.Version2SetupParser());
            _versionToParser.Add(SetupParserVersion.FirstGen, new DeviceSupport.Version3SetupParser());
            _versionToParser.Add(SetupParserVersion.SecondGen, new DeviceSupport.Version4SetupParser());
        }

        /// <summary>
        /// Returns null when the detected version has no registered parser, or when that parser
        /// returns null.
        /// </summary>
        public RecordingTemplate ToTemplate(string configuration, string deviceID)
        {
            var version = DeviceFileUtilities.GetVersionFromSetupFile(configuration);
            if (!_versionToParser.ContainsKey(version))
                return null;

            var template = _versionToParser[version].ToTemplate(configuration);
            if (template != null)
                template.DeviceType = deviceID;
            return template;
        }

        /// <summary>
        /// An unregistered version yields an empty string instead of an exception.
        /// </summary>
        public string FromTemplate(RecordingTemplate template, SetupParserVersion version)
        {
            if (!_versionToParser.ContainsKey(version))
                return string.Empty;

            return _versionToParser[version].FromTemplate(template);
        }  
    }
}
