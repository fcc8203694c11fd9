namespace BraneRix.ComponentModel
{
    using System;

    /// <summary>
    /// Contract for editable objects that track a dirty flag and a list of validation errors. It
    /// raises events when either of them changes.
    /// </summary>
    public interface IBusinessObject
    {
        event EventHandler ErrorsChanged;
        event EventHandler IsDirtyChanged;

        bool IsDirty { get; }
        void ClearDirty();
        bool IsValid { get; }
        void ClearErrors();
        void AddError(Error error);
        void ClearError(string property);
        Error[] Errors { get; }
        bool Validate();
        void MarkDirty();
    }
}
