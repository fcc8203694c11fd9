/*
 * Binary-searches a sequence it does not own: callers pass a length, an indexer and two predicates
 * saying whether the sought value lies before or after a given item. FindEntry returns the
 * position of one matching item and FindRange the inclusive bounds of the run of matches; when
 * nothing matches, both report in Suggested the index where such an item would be inserted. Items
 * must be ordered so happensAfter holds for a prefix and happensBefore for a suffix.
 */
using System;
namespace BraneRix.ComponentModel {
  public static class ItemFinder {
    public struct Result {
      public int Position;
      public int Suggested;
      public Result(int position) {
        this.Position = position;
        Suggested = -1;
      }
      /// <summary>
      /// Position -1 marks no match; Suggested then holds the insertion index.
      /// </summary>
      public bool IsEmpty {
        get { return Position < 0; }
      }
      public static ItemFinder.Result Empty {
        get { return new ItemFinder.Result(-1); }
      }
    }
    public struct RangeResult {
      public int Start;
      public int Stop;
      public int Suggested;
      public RangeResult(int start, int stop) {
        Start = start;
        Stop = stop;
        Suggested = -1;
      }
      /// <summary>
      /// Start 0 and Stop -1, so Count is 0.
      /// </summary>
      public static ItemFinder.RangeResult Empty {
        get { return new ItemFinder.RangeResult(0, -1); }
      }
      public bool IsEmpty {
        get { return Stop < Start; }
      }
      public int Count {
        get { return Stop - Start + 1; }
      }
    }
    public static ItemFinder.Result FindEntry<T>(int length,
      Func<int, T> indexer, Func<T, bool> happensBefore,
      Func<T, bool> happensAfter) {
      Result result = Result.Empty;
      if (length == 0) {
        result.Suggested = 0;
        return result;
      }
      T firstItem = indexer(0);
      if (happensBefore(firstItem)) {
        result.Suggested = 0;
        return result;
      }
      T lastItem = indexer(length - 1);
      if (happensAfter(lastItem)) {
        result.Suggested = length;
        return result;
      }
      // left and right are exclusive bounds; Mid returns left once they are adjacent, meaning no
      // candidates remain and right is the insertion point. With length 4 the first probe is
      // Mid(-1, 4) = 1.
      int left = -1;
      int right = length;
      int i;
      while (true) {
        i = Mid(left, right);
        if (i == left) {
          result.Suggested = right;
          break;
        }
        T item = indexer(i);
        if (happensAfter(item)) {
          left = i;
        } else if (happensBefore(item)) {
          right = i;
        } else {
          // Stops at the first match probed, which need not be the lowest index; Suggested stays
          // -1.
          result.Position = i;
          break;
        }
      }
      return result;
    }
    public static ItemFinder.RangeResult FindRange<T>(int length,
      Func<int, T> indexer, Func<T, bool> happensBefore,
      Func<T, bool> happensAfter) {
      int i;
      RangeResult result = RangeResult.Empty;
      if (length == 0) {
        result.Suggested = 0;
        return result;
      }
      T firstItem = indexer(0);
      if (happensBefore(firstItem)) {
        result.Suggested = 0;
        return result;
      }
      T lastItem = indexer(length - 1);
      if (happensAfter(lastItem)) {
        result.Suggested = length;
        return result;
      }
      int left = -1;
      int right = length;
      while (true) {
        // After a first match, probes go between left and Start to extend Start downward; once
        // those converge, left jumps to Stop and probes go between Stop and right to extend Stop.
        // For items 1,2,2,2,3 seeking 2, the probes are indexes 2, 0, 1, 3, 4, giving Start 1 and
        // Stop 3.
        if (!result.IsEmpty) {
          if (left < result.Stop) {
            i = Mid(left, result.Start);
            if (i == left) {
              left = result.Stop;
              continue;
            }
          } else {
            i = Mid(left, right);
            if (i == left) {
              break;
            }
          }
        } else {
          i = Mid(left, right);
          if (i == left) {
            result.Suggested = right;
            break;
          }
        }
        T item = indexer(i);
        if (happensAfter(item)) {
          left = i;
        } else if (happensBefore(item)) {
          right = i;
        } else {
          if (result.IsEmpty) {
            result.Start = i;
            result.Stop = i;
          } else {
            if (i < result.Start) {
              result.Start = i;
            } else {
              result.Stop = i;
              left = i;
            }
          }
        }
      }
      return result;
    }
    /// <summary>
    /// Halves the gap without adding a and b: Mid(-1, 5) is 2, and when b = a + 1 it returns a.
    /// </summary>
    static int Mid(int a, int b) {
      return a + (b - a) / 2;
    }
  }
}
