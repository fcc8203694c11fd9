/*
 * Reads a record identifier as text that spans the whole package, from offset 0 for Size bytes.
 */
using System;

namespace BraneRix.DataEngine.DeviceSupport
{
    public class RecordIDPackage : DataPackage
    {
        public RecordIDPackage()
            : base()
        {
        }

        public string GUID { get { return GetString(0, this.Size); } }
        public override string ToString()
        {
            return String.Format("GUID:{0}", this.GUID);
        }

        /// <summary>
        /// Hides the base factory so that callers get a RecordIDPackage.
        /// </summary>
        public static new DataPackage CreatePackage()
        {
            return new RecordIDPackage();
        }
    }
}
