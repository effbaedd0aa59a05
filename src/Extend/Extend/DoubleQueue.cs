/*
 * Two queues filled and emptied together, so each Dequeue returns a pair in the order it was
 * enqueued; Count reads the first queue, and Dequeue on an empty pair throws from that queue.
 */
using System.Collections.Generic;

namespace TorsaRen.Extend.Extend {
  public class DoubleQueue<T1,T2> {
    private Queue<T1> T1Queue=new Queue<T1>();
    private Queue<T2> T2Queue=new Queue<T2>();

    public void Enqueue(T1 t1, T2 t2) {
      T1Queue.Enqueue(t1);
      T2Queue.Enqueue(t2);
    }

    public void Dequeue(out T1 t1, out T2 t2) {
      t1 = T1Queue.Dequeue();
      t2 = T2Queue.Dequeue();
    }

    public int Count {
      get {
        return T1Queue.Count;
      }
    }

    public void Clear() {
      T1Queue.Clear();
      T2Queue.Clear();
    }
  }
}
