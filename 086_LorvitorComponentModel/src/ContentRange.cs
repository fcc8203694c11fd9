/*
 * Pairs an index range from the base class with a carried value of type T; every constructor
 * funnels into the first one, which sets the range and then the content.
 */
using System;
namespace Lorvitor.ComponentModel
{
  public class ContentRange<T>  : IndexRange
  {
    public ContentRange(long startIndex, long count, T content) : base(startIndex, count)
    {
      this.Content = content;
    }

    public ContentRange(IndexRange src, T content) : this(src.FirstIndex, src.Count, content)
    {
    }

    public ContentRange(ContentRange<T> src) : this(src.FirstIndex, src.Count, src.Content)
    {
    }

    public T Content { get; private set; }
    
    public override string ToString()
    {
      // A null content is printed as an empty last field instead of throwing.
      string s = Content != null ? Content.ToString() : string.Empty;
      return string.Format("{0} - {1} - {2} - {3}", FirstIndex, LastIndex, Count, s);
    }
  }
}
