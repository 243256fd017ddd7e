namespace DALVEREX.Telnora
{
    using System;
    using System.Threading.Tasks;

  /// <summary>
  /// Provides methods to run actions in parallel.
  /// </summary>
  internal class ParallelUtil
  {
    public delegate void IndexCallback(int i);
    public delegate void Worker();

    /// <summary>
    /// Calls cb for every index in [from, to) on one task per processor and blocks until all tasks
    /// finish. Callbacks run concurrently and in no fixed order.
    /// </summary>
    public static void For(int from, int to, IndexCallback cb)
    {
      // Each thread gets an interleaved set of unit handed out 4 at a time.
      int interleave = 4;
      int k = System.Environment.ProcessorCount;
      int n = from - interleave;
      Worker worker = new Worker(delegate ()
      {
        for (; ; )
        {
          int init = 0;
          lock (typeof(ParallelUtil))
          {
            // Each task claims the next block of interleave indices under the lock; e.g. from 0
            // and to 10 give blocks at 0, 4 and 8, and a task stops on reaching 10.
            n += interleave;
            init = n;
          }

          for (int j = init; j < init + interleave; j++)
          {
            if (j >= to)
            {
              return;
            }

            cb(j);
          }
        }
      });

      Task[] ar = new Task[k];
      for (int x = 0; x < k; x++)
      {
        ar[x] = Task.Run(new Action(worker));
      }

      Task.WaitAll(ar);
    }
  }
}
