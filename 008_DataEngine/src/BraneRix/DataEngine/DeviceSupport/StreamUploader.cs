/*
 * Splits text into numbered PutFileCommand chunks of up to 250 bytes, all sent under one file
 * name. Process loads the text and must be called before GetCommand or GetCommands yields
 * anything. A final command with empty chunk data marks the end. Reset rewinds to chunk 0, and
 * Dispose releases the reader.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace BraneRix.DataEngine.DeviceSupport
{
    public class StreamUploader : IDisposable
    {
        #region Fields

        /// <summary>
        /// Stays null until Process is given non-empty data. Release disposes it and sets it back
        /// to null.
        /// </summary>
        private BinaryReader _binaryReader = null;
        private uint _chunkNumber = 0;
        private bool _end = false;
        private string _filename;
        #endregion
        #region Contructors

        public StreamUploader(string filename)
        {
            Initialize(filename);
        }
        #endregion

        #region Public Properties

        public string FileName
        {
            get { return _filename; }
        }        
        
        #endregion
        #region Private Methods

        private void Initialize(string filename)
        {
            _filename = filename;
        }

        #endregion
        #region Process Methods

        public void Process(string data)
        {
            Process(data, Encoding.ASCII);
        }

        public void Process(string data, Encoding encoding)
        {
            // Null or empty data, or a null encoding, returns before Release, so the earlier data
            // and position are kept.
            if (string.IsNullOrEmpty(data) || encoding == null) return;
            // The previous reader is disposed before a new one replaces it, and the chunk count
            // and end flag restart.
            Release();
            _binaryReader = new BinaryReader(new MemoryStream(encoding.GetBytes(data)));
            _chunkNumber = 0;
            _end = false;
        }

        #endregion
        #region Get / GetAll

        public DeviceCommand GetCommand()
        {
            if (_binaryReader == null || _end) return null;
            PutFileCommand command = new PutFileCommand
                                         {
                                             ChunkNumber = _chunkNumber++,
                                             Filename = FileName,
                                             ChunkData = _binaryReader.ReadBytes(250)
                                         };
            // The end is marked by an empty chunk, which is still returned. 600 bytes give chunks
            // 0, 1, 2 and 3 with 250, 250, 100 and 0 bytes. Exactly 500 bytes give three chunks:
            // 250, 250 and 0.
            if ( command.ChunkData.Length == 0 ) _end = true;
            return command;
        }

        /// <summary>
        /// Drains every remaining chunk, including the empty end chunk. After this, GetCommand
        /// returns null until Reset or Process is called.
        /// </summary>
        public DeviceCommand[] GetCommands()
        {
            List<DeviceCommand> result = new List<DeviceCommand>();
            DeviceCommand command = null;
            do
            {
                command = GetCommand();
                if (command != null) result.Add(command);
            } while (command != null);

            return result.ToArray();
        }
        #endregion

        public void Reset()
        {
            // Needs a reader from an earlier Process call. Before Process, or after Dispose,
            // _binaryReader is null and this line throws.
            _binaryReader.BaseStream.Seek(0, SeekOrigin.Begin);
            _chunkNumber = 0;
            _end = false;
        }

        #region IDisposable Members

        /// <summary>
        /// Calling this more than once does nothing further, because the reader is set to null
        /// after disposal.
        /// </summary>
        private void Release()
        {
            if (_binaryReader != null)
            {
                _binaryReader.Dispose();
                _binaryReader = null;
            }
        }
        public void Dispose()
        {
            Release();
        }
        #endregion
    }
}
