/*
 * Wraps an object with a change status that tells new, changed, deleted and unchanged items apart.
 * The status starts as Unchanged unless one is given, and AcceptChanges returns it to Unchanged.
 */
namespace Lorvitor.ComponentModel
{
    public class ChangeTrackingObject<T> where T : class
    {
        public ChangeTrackingObject(T objectToTrack) : this(objectToTrack, ObjectChangeStatus.Unchanged) { }

        public ChangeTrackingObject(T objectToTrack, ObjectChangeStatus changeStatus)
        {
            TrackedObject = objectToTrack;
            ChangeStatus = changeStatus;
        }

        public T TrackedObject { get; private set; }

        public ObjectChangeStatus ChangeStatus { get; set; }

        public bool IsNew
        {
            get { return ChangeStatus == ObjectChangeStatus.New; }
        }

        public bool IsChanged
        {
            get { return ChangeStatus == ObjectChangeStatus.Changed; }
        }

        public bool IsDeleted
        {
            get { return ChangeStatus == ObjectChangeStatus.Deleted; }
        }

        public bool IsClean
        {
            get { return ChangeStatus == ObjectChangeStatus.Unchanged; }
        }

        public void AcceptChanges()
        {
            ChangeStatus = ObjectChangeStatus.Unchanged;
        }

        /// <summary>
        /// A New object stays New, so an object that is created and then edited is still reported
        /// as new, not changed.
        /// </summary>
        public void SetChanged()
        {
            if (!IsNew)
            {
                ChangeStatus = ObjectChangeStatus.Changed;
            }
        }

        /// <summary>
        /// Overrides any status, including New.
        /// </summary>
        public void SetDeleted()
        {
            ChangeStatus = ObjectChangeStatus.Deleted;
        }
    }
}
