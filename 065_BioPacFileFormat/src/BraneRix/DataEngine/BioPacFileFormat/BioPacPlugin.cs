/*
 * Registers the BioPac file format with the plugin host: it supplies a fixed identifier, a
 * localized name and a version, and hands out a new BioPacScanner on each CreateScanner call.
 */
namespace BraneRix.DataEngine.BioPacFileFormat
{
    public sealed class BioPacPlugin : Lorvitor.ComponentModel.FileFormatPlugin
    {
        public BioPacPlugin()
        {
        }

        public override string ID { get { return "48040E34-052A-4e6c-AF6B-CD9E8C334EF5"; } }
        
        public override string Name { get { return ResourceStrings.GetMessage02(); } }
        
        public override System.Version Version { get { return new System.Version( 2, 0, 0 ); } }

        public override Lorvitor.ComponentModel.IScanner CreateScanner()
        {
            return new BioPacScanner();
        }

        /// <summary>
        /// Returns the same type string that BioPacScanResult.Type and BioPacSignal.Name return.
        /// </summary>
        public override string FileType
        {
            get { return "CAED4706-56F3-11D4-9EAC-00001C22C5FB"; } // any DAQ file
        }
    }
}
