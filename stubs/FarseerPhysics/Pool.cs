// Stand-in for the FarseerGames.FarseerPhysics library: Pool<T>, a simple object pool
// (GameGumDropManager inserts recycled gum drops and fetches them again).
using System.Collections.Generic;

namespace FarseerGames.FarseerPhysics
{
    public class Pool<T> where T : new()
    {
        private readonly Stack<T> items = new Stack<T>();

        /// <summary>Returns a pooled item, or a new one when the pool is empty.</summary>
        public T Fetch()
        {
            return items.Count > 0 ? items.Pop() : new T();
        }

        public void Insert(T item)
        {
            items.Push(item);
        }
    }
}
