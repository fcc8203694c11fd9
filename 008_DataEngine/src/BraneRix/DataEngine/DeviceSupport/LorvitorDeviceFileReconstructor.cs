/*
 * Collects file chunks keyed by an index and writes them to a new file in ascending index order,
 * joined end to end; Flush writes whatever chunks have arrived.
 */
using System.Collections.Generic;
using System.IO;
namespace BraneRix.DataEngine.DeviceSupport
{
    public class LorvitorDeviceFileReconstructor
    {
        private SortedList<uint, byte[]> buffers = new SortedList<uint, byte[]>();
        string filePath;
        public LorvitorDeviceFileReconstructor(string filepath)
        {
            FilePath = filepath;
        }

        public string FilePath
        {
            get { return filePath; }
            private set { filePath = value; }
        }

        /// <summary>
        /// The first buffer for an index is kept; duplicates and null buffers are ignored.
        /// </summary>
        public void AddBuffer(uint index, byte[] buffer)
        {
            if (buffers.ContainsKey(index) || buffer == null)
            {
                return;
            }

            buffers.Add(index, buffer);
        }

        public void Flush()
        {
            FileStream fsBackup = null;

            try
            {
                // CreateNew throws if the file exists, so a second Flush fails. Gaps stay closed:
                // chunks 0 and 2 are written back to back.
                fsBackup = new FileStream(FilePath, FileMode.CreateNew, FileAccess.ReadWrite);

                foreach (KeyValuePair<uint, byte[]> kvp in buffers)
                {
                    fsBackup.Write(kvp.Value, 0, kvp.Value.Length);
                }

            }
            finally
            {
                if (fsBackup != null)
                    fsBackup.Close();
            }
        }
    }
}
