/*
 * Keeps key-value pairs sorted by a caller-supplied comparison, inserting and deleting recursively
 * while rotations and color flips keep the same number of black links on every root-to-leaf path.
 * Add and Remove call the recursive Insert and Delete, which finish each level through Balance on
 * the way back up; Add and Remove then repaint the root black. Reads go through FindNode, Extreme
 * or the stack-based Walk, and none of them change the tree. Count changes only where a node is
 * really created or where Remove succeeds.
 */
using System;
using System.Collections.Generic;
using BraneRix.ComponentModel;

namespace Lorvitor.ScoringEngine.Core
{
    /// <summary>
    /// An ordered map kept balanced as a left-leaning red-black tree (Sedgewick's 2-3 form). One value
    /// per key: the comparison decides which keys are the same. EventData keeps its markers here,
    /// keyed by period start.
    /// </summary>
    internal class LeftLeaningRedBlackTree<TKey, TValue>
    {
        private sealed class Node
        {
            public TKey Key;
            public TValue Value;
            public Node Left, Right;
            /// <summary>
            /// New nodes start red, so a fresh key joins its parent's 2-3 node instead of adding
            /// black height. Balance then repairs any red link that leans right or doubles up.
            /// </summary>
            public bool IsRed = true;
        }

        private readonly Comparison<TKey> _keyComparison;
        private Node _root;

        public LeftLeaningRedBlackTree(Comparison<TKey> keyComparison)
        {
            _keyComparison = keyComparison ?? throw new ArgumentNullException(nameof(keyComparison));
        }

        public int Count { get; private set; }

        /// <summary>
        /// Both extremes throw InvalidOperationException on an empty tree, so callers check Count
        /// first.
        /// </summary>
        public TKey MinimumKey => Extreme(true).Key;

        public TKey MaximumKey => Extreme(false).Key;

        /// <summary>Adds the pair; a key already present gets the new value.</summary>
        public void Add(TKey key, TValue value)
        {
            // Insert returns the possibly rotated subtree root, so the result must be stored back.
            // Painting the root black afterwards undoes a color flip that reached the top.
            _root = Insert(_root, key, value);
            _root.IsRed = false;
        }

        /// <summary>Removes the key; false when it is not present.</summary>
        public bool Remove(TKey key)
        {
            // Delete assumes the key is present, because it reads h.Left.Left and h.Right.Left on
            // the way down without null checks. This lookup rules out missing keys first.
            if (FindNode(key) == null)
                return false;
            // When both children of the root are black, the root is painted red so the top-down
            // descent has a red link to push down through MoveRedLeft or MoveRedRight.
            if (!IsRed(_root.Left) && !IsRed(_root.Right))
                _root.IsRed = true;
            _root = Delete(_root, key);
            if (_root != null)
                _root.IsRed = false;
            Count--;
            return true;
        }

        public bool CheckIfValueExistsFor(TKey key) => FindNode(key) != null;

        /// <summary>The value stored for the key, or the default value when the key is not present.</summary>
        public TValue GetValueForKey(TKey key)
        {
            Node node = FindNode(key);
            return node == null ? default(TValue) : node.Value;
        }

        /// <summary>All keys in ascending order.</summary>
        public IEnumerable<TKey> GetKeys()
        {
            // A range function that returns 0 for every key puts the whole tree in range, which
            // gives a full in-order walk.
            foreach (var pair in FindInRange(key => 0))
                yield return pair.First;
        }

        /// <summary>
        /// The pairs whose key the range function maps to 0, in ascending order. The function returns
        /// a negative number for a key before the range and a positive one for a key after it, so whole
        /// subtrees outside the range are skipped.
        /// </summary>
        public IEnumerable<Pair<TKey, TValue>> FindInRange(Func<TKey, int> range) => Walk(range, false);

        /// <summary>As FindInRange, in descending order.</summary>
        public IEnumerable<Pair<TKey, TValue>> FindInRangeReverse(Func<TKey, int> range) => Walk(range, true);

        /// <summary>
        /// Iterative in-order traversal: in-range nodes are pushed while heading toward the near
        /// side, yielded when popped, and then their far subtree is visited. The range function has
        /// to agree with the key order, or subtrees that hold matching keys are skipped.
        /// </summary>
        private IEnumerable<Pair<TKey, TValue>> Walk(Func<TKey, int> range, bool reverse)
        {
            var stack = new Stack<Node>();
            Node node = _root;
            while (node != null || stack.Count > 0)
            {
                if (node != null)
                {
                    int position = range(node.Key);
                    // A negative result means this key lies before the range, so only the right
                    // subtree can hold matches and the left one is never visited.
                    if (position < 0)
                        node = node.Right;
                    else if (position > 0)
                        node = node.Left;
                    else
                    {
                        stack.Push(node);
                        node = reverse ? node.Right : node.Left;
                    }
                }
                else
                {
                    node = stack.Pop();
                    yield return new Pair<TKey, TValue>(node.Key, node.Value);
                    node = reverse ? node.Left : node.Right;
                }
            }
        }

        private Node Extreme(bool minimum)
        {
            if (_root == null)
                throw new InvalidOperationException("The tree is empty.");
            Node node = _root;
            while ((minimum ? node.Left : node.Right) != null)
                node = minimum ? node.Left : node.Right;
            return node;
        }

        private Node FindNode(TKey key)
        {
            Node node = _root;
            while (node != null)
            {
                int c = _keyComparison(key, node.Key);
                if (c == 0)
                    return node;
                node = c < 0 ? node.Left : node.Right;
            }
            return null;
        }

        /// <summary>
        /// Example of adding 1, 2, 3 in order. 2 lands red on the right of 1, and Balance rotates
        /// it left, giving 2 with a red left child 1. 3 then lands red on the right of 2. With both
        /// children red, FlipColors makes 1 and 3 black and 2 red, and Add repaints 2 black. An
        /// equal key only replaces the value and leaves Count unchanged.
        /// </summary>
        private Node Insert(Node h, TKey key, TValue value)
        {
            if (h == null)
            {
                Count++;
                return new Node { Key = key, Value = value };
            }
            int c = _keyComparison(key, h.Key);
            if (c < 0)
                h.Left = Insert(h.Left, key, value);
            else if (c > 0)
                h.Right = Insert(h.Right, key, value);
            else
                h.Value = value;
            return Balance(h);
        }

        /// <summary>
        /// Top-down delete: each step down makes sure the current node or its child on the search
        /// side is red, so the node finally removed is never a lone black one. Balance repairs the
        /// tree on the way back up.
        /// </summary>
        private Node Delete(Node h, TKey key)
        {
            if (_keyComparison(key, h.Key) < 0)
            {
                if (!IsRed(h.Left) && !IsRed(h.Left.Left))
                    h = MoveRedLeft(h);
                h.Left = Delete(h.Left, key);
            }
            else
            {
                if (IsRed(h.Left))
                    h = RotateRight(h);
                // Any red left child has just been rotated away, so a node without a right child
                // is a leaf here, and a matching key can simply be dropped.
                if (_keyComparison(key, h.Key) == 0 && h.Right == null)
                    return null;
                if (!IsRed(h.Right) && !IsRed(h.Right.Left))
                    h = MoveRedRight(h);
                // A match higher up is overwritten with its in-order successor, the smallest key
                // of the right subtree, and that successor node is then removed by DeleteMinimum.
                // Count is lowered once, in Remove, and not here.
                if (_keyComparison(key, h.Key) == 0)
                {
                    Node min = h.Right;
                    while (min.Left != null)
                        min = min.Left;
                    h.Key = min.Key;
                    h.Value = min.Value;
                    h.Right = DeleteMinimum(h.Right);
                }
                else
                    h.Right = Delete(h.Right, key);
            }
            return Balance(h);
        }

        private static Node DeleteMinimum(Node h)
        {
            if (h.Left == null)
                return null;
            if (!IsRed(h.Left) && !IsRed(h.Left.Left))
                h = MoveRedLeft(h);
            h.Left = DeleteMinimum(h.Left);
            return Balance(h);
        }

        private static bool IsRed(Node node) => node != null && node.IsRed;

        /// <summary>
        /// The new subtree root takes the color of the old root, and the old root turns red, so
        /// black height along every path stays the same.
        /// </summary>
        private static Node RotateLeft(Node h)
        {
            Node x = h.Right;
            h.Right = x.Left;
            x.Left = h;
            x.IsRed = h.IsRed;
            h.IsRed = true;
            return x;
        }

        private static Node RotateRight(Node h)
        {
            Node x = h.Left;
            h.Left = x.Right;
            x.Right = h;
            x.IsRed = h.IsRed;
            h.IsRed = true;
            return x;
        }

        private static void FlipColors(Node h)
        {
            h.IsRed = !h.IsRed;
            h.Left.IsRed = !h.Left.IsRed;
            h.Right.IsRed = !h.Right.IsRed;
        }

        /// <summary>
        /// Borrows for the left side. The flip merges h with both children; if the left child of
        /// the right child is red, two rotations move a key over from the right, and the second
        /// flip splits the result.
        /// </summary>
        private static Node MoveRedLeft(Node h)
        {
            FlipColors(h);
            if (IsRed(h.Right.Left))
            {
                h.Right = RotateRight(h.Right);
                h = RotateLeft(h);
                FlipColors(h);
            }
            return h;
        }

        private static Node MoveRedRight(Node h)
        {
            FlipColors(h);
            if (IsRed(h.Left.Left))
            {
                h = RotateRight(h);
                FlipColors(h);
            }
            return h;
        }

        /// <summary>
        /// Three fix-ups run in this order: a right-leaning red link turns left, two reds in a row
        /// rotate right, and a node with two red children flips, passing red up to its parent.
        /// </summary>
        private static Node Balance(Node h)
        {
            if (IsRed(h.Right) && !IsRed(h.Left))
                h = RotateLeft(h);
            if (IsRed(h.Left) && IsRed(h.Left.Left))
                h = RotateRight(h);
            if (IsRed(h.Left) && IsRed(h.Right))
                FlipColors(h);
            return h;
        }
    }
}
