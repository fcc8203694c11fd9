/*
 * Holds EDFSignalInfo objects in an untyped ArrayList behind a typed Add and indexer. Infos are
 * kept in insertion order, so position i is signal i in the header and in each data record.
 */
using System;
using System.Collections;

namespace BraneRix.Devices.ResMedDevices.EDF
{
    /// <summary>
    /// Class describing a collection of EDFSignalInfo infos.
    /// </summary>
    public class EDFSignalInfos : ICollection
    {
        #region Private members

        private readonly ArrayList _signalInfos;

        #endregion

        #region Constructors

        public EDFSignalInfos()
        {
            _signalInfos = new ArrayList();
        }

        #endregion

        public EDFSignalInfo this[int index]
        {
            get { return (EDFSignalInfo)_signalInfos[index]; }
        }

        public void Add(EDFSignalInfo info)
        {
            _signalInfos.Add(info);
        }

        public void AddRange(EDFSignalInfos infos)
        {
            // Appends each info in enumeration order after the existing entries, with no duplicate
            // check.
            foreach (EDFSignalInfo info in infos)
            {
                _signalInfos.Add(info);
            }
        }

        #region ICollection methods

        public bool IsSynchronized
        {
            get { return _signalInfos.IsSynchronized; }
        }

        public int Count
        {
            get { return _signalInfos.Count; }
        }

        public void CopyTo(Array array, int index)
        {
            _signalInfos.CopyTo(array, index);
        }

        public object SyncRoot
        {
            get { return _signalInfos.SyncRoot; }
        }

        public IEnumerator GetEnumerator()
        {
            return _signalInfos.GetEnumerator();
        }

        #endregion
    }
}
