using System;
using System.Linq;
using BraneRix.CommonStrings;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Holds a range of indexes together with content for that range
    /// </summary>
    /// <typeparam name="T">Object type that holds the content</typeparam>
    public class ContentRange<T> : IndexRange
    {
    /// <summary>
    /// Stays whatever was passed in, including null or default(T) for value types.
    /// </summary>
    private T _content;
        
    
        /// <summary>
        /// Instantiates a contented range
        /// </summary>
        /// <param name="startIndex">Start index in the data</param>
        /// <param name="count">Length of relevant data, counting from start index</param>
        /// <param name="content">The content for this range</param>
        /// <remarks>Please note that the last index is decremented with one since indexes are starting with 0. So after constructing a range of 0 and 5 its Count is 5.</remarks>
        public ContentRange(long startIndex, long count, T content) : base(startIndex, count)
        {
            // Content is set once and never changed afterwards, because the setter is private.
            SetContent(content);
        }

        /// <summary>
        /// Instantiates a contented range
        /// </summary>
        /// <param name="src">Basic index range</param>
        /// <param name="content">The content for this range</param>
        public ContentRange(IndexRange src, T content) : this( src.FirstIndex, src.Count, content )
        {
        }
        
        /// <summary>
        /// Instatiates a contented range
        /// </summary>
        /// <param name="src">Contented range to copy</param>
        public ContentRange(ContentRange<T> src) : this(src.FirstIndex, src.Count, src.Content)
        {
        }



        /// <summary>
        /// Gets the content of this range
        /// </summary>
        public T Content
        {
            get { return _content; }
        }
        private void SetContent(T value)
        {
            _content = value;
        }



        /// <summary>
        /// Returns a string representing this range
        /// </summary>
        /// <returns>String that can be used to display this range</returns>
        public override string ToString()
        {
            string contentString;
            T contentValue = Content;
            // Content may be null, in which case the content part of the string stays empty.
            contentString = contentValue != null ? contentValue.ToString() : string.Empty;
            return string.Format("FirstIndex: {0}, LastIndex: {1}, Count: {2}, Content: {3}", this.FirstIndex, this.LastIndex, this.Count, contentString);
        }
    }
}
