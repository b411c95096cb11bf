using System;
using System.Collections.Generic;

namespace WelreLio.Sys
{
    /// <summary>
    /// Walks a tree whose children a function gives.
    /// </summary>
    public class TreeEnumerator<T>
    {
        private readonly Func<T, IEnumerable<T>> children;

        public TreeEnumerator(Func<T, IEnumerable<T>> children)
        {
            this.children = children;
        }

        /// <summary>
        /// The root, then its children, then their children, level by level.
        /// </summary>
        public IEnumerable<T> EnumerateBreadthFirst(T root)
        {
            var queue = new Queue<T>();
            queue.Enqueue(root);
            while (queue.Count > 0)
            {
                var node = queue.Dequeue();
                yield return node;
                foreach (var child in children(node))
                    queue.Enqueue(child);
            }
        }
    }
}
