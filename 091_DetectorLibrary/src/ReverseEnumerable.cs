/*
 * Yields the Signal items in FStack from the last index down to the first, so enumeration runs in
 * reverse of their stored order.
 */
using System.Collections.Generic;

internal sealed partial class ReverseEnumerable : IEnumerable<Signal>
{
   //***********************//
   // IEnumerator METHODS   //
   //***********************//

   public IEnumerator<Signal> GetEnumerator()
   {
      // When FStack is empty, i starts at -1 and nothing is yielded.
      for (int i = FStack.Count - 1; i >= 0; i--)
         yield return FStack[i];
   }
   System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
   {
      return GetEnumerator();
   }
}
