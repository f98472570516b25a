/*
 * Wraps a Queue<T> so that every operation, including the count and the copy, runs under one
 * shared lock. Each call is atomic on its own, but a Peek followed by a Dequeue is not, so code
 * that pairs them has to be the only consumer. Peek and Dequeue on an empty queue throw
 * InvalidOperationException from Queue<T>. CopyToArray returns a front-to-back snapshot, and
 * InitFromArray treats a null sequence as empty.
 */
using System.Collections.Generic;

namespace DraveRex
{
    internal class ConcurrentQueue<T>
    {
        private Queue<T> queue;
        private readonly object syncLock = new object();

        public ConcurrentQueue()
        {
            this.queue = new Queue<T>();
        }

        public int Count
        {
            get
            {
                lock (this.syncLock)
                {
                    return this.queue.Count;
                }
            }
        }

        public T Peek()
        {
            lock (this.syncLock)
            {
                return this.queue.Peek();
            }
        }

        public void Enqueue(T obj)
        {
            lock (this.syncLock)
            {
                this.queue.Enqueue(obj);
            }
        }

        public T Dequeue()
        {
            lock (this.syncLock)
            {
                return this.queue.Dequeue();
            }
        }

        public void Clear()
        {
            lock (this.syncLock)
            {
                this.queue.Clear();
            }
        }

        public T[] CopyToArray()
        {
            lock (this.syncLock)
            {
                // An empty queue yields a zero-length array rather than null, so callers can
                // always iterate the result.
                if (this.queue.Count == 0)
                {
                    return new T[0];
                }

                T[] values = new T[this.queue.Count];
                this.queue.CopyTo(values, 0);
                return values;
            }
        }

        public static ConcurrentQueue<T> InitFromArray(IEnumerable<T> initValues)
        {
            ConcurrentQueue<T> queue = new ConcurrentQueue<T>();
            if (initValues == null)
            {
                return queue;
            }

            foreach (T obj in initValues)
            {
                queue.Enqueue(obj);
            }

            return queue;
        }
    }
}
