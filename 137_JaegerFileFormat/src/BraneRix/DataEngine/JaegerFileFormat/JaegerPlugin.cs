/*
 * Describes a file format plugin whose ID and file type come from a string table and whose name is
 * localized; callers obtain a separate scanner from it for each request.
 */
using System;
using Lorvitor.ComponentModel;

namespace BraneRix.DataEngine.JaegerFileFormat
{
    public sealed class JaegerPlugin : FileFormatPlugin
    {
        public JaegerPlugin()
        {
        }

        public override string ID { get { return StringLookup.GetString(-1610826229); } }

        public override string Name { get { return ResourceText.GetLocalizedString(); } }

        public override Version Version
        {
            // Allocates a new 1.0.0 instance on every read.
            get { return (new Version(1, 0, 0)); }
        }
        
        public override IScanner CreateScanner()
        {
            // No scanner is cached, so each caller gets its own instance.
            return new JaegerScanner();
        }

        public override string FileType { get { return StringLookup.GetString(-1610825741); } }
    }
}
