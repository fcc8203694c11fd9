/*
 * An ordered collection of EDFSignalInfo backed by an ArrayList and exposed as a non-generic
 * ICollection. Add and AddRange append in order. The indexer casts items back to EDFSignalInfo.
 * Enumeration, copying and synchronization members pass straight through to the ArrayList.
 */
using System;
using System.Collections;

namespace BraneRix.DataEngine.EDFFileFormat
{
    public class EDFSignalInfos : ICollection
    {
        readonly ArrayList _arrayList;

        public EDFSignalInfos()
        {
            _arrayList = new ArrayList();
        }

        /// <summary>
        /// An index out of range throws from the ArrayList.
        /// </summary>
        public EDFSignalInfo this[int index]{get {return (EDFSignalInfo)_arrayList[index];}}
        public void Add(EDFSignalInfo info)
        {
            _arrayList.Add(info);
        }
        public void AddRange(EDFSignalInfos infos)
        {
            foreach (EDFSignalInfo t in infos)
            {
                _arrayList.Add(t);
            }
        }
        public bool IsSynchronized => _arrayList.IsSynchronized;

        public int Count => _arrayList.Count;

        public void CopyTo(Array array, int index)
        {
            _arrayList.CopyTo(array,index);
        }
        public object SyncRoot => _arrayList.SyncRoot;

        public IEnumerator GetEnumerator()
        {
            return _arrayList.GetEnumerator();
        }
    }
}
