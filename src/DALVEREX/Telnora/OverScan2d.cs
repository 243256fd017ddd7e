namespace DALVEREX.Telnora
{
    using System;

  /// <summary>
  /// A class that finds areas beteen objects that overlap in space (taking
  /// <see cref="IExtents2d.Extents"/> into account), where <typeparamref name="T"/>
  /// supports an <see cref="Extents2d"/> via the <see cref="IExtents2d.Extents"/> property.
  /// </summary>
  /// <typeparam name="T">Type of objects to find overlapping areas of.</typeparam>
  public class OverScan2d<T> where T : IExtents2d
  {
    /// <summary>
    /// Add an object that supports a bounding box in the plane to this overscan.
    /// </summary>
    /// <param name="obj">
    /// Object to add. If it returns an invalid <see cref="IExtents2d.Extents"/> result, or is null,
    /// the object is not added.
    /// </param>
    /// <param name="setIndex">Set tag that represents this object.</param>
    /// <param name="extraInflate">Permits a little extra overlap beyond the strict extents box.</param>
    public void Add(T obj, int setIndex, double extraInflate = 1e-6)
    {
      // Null objects and objects with invalid extents are ignored without notice.
      if (obj == null)
      {
        return;
      }

      Extents2d ext = obj.Extents;
      if (!ext.Valid)
      {
        return;
      }

      if (extraInflate > 0)
      {
        // The default inflation of 1e-6 makes boxes that only touch count as overlapping.
        ext.Offset(extraInflate);
      }

      // Each object adds a leading min corner and a trailing max corner linked to each other; the
      // trailing one is used to leave the active list.
      E0 bot = new E0(ext.BottomLeft, true, obj, setIndex);
      E0 top = new E0(ext.TopRight, false, obj, setIndex);
      bot.other = top;
      top.other = bot;
      _extsIntersect.Add(bot);
      _extsIntersect.Add(top);
    }

    /// <summary>
    /// Run the scan, sending overlaps between <see cref="IExtents2d.Extents"/> back to the <paramref name="cb"/>
    /// delegate, which returns true to abort the scan.
    /// </summary>
    /// <param name="cb">Callback which takes overlapping objects, which returns true for abort or false for
    /// continue.</param>
    /// <returns>True if <paramref name="cb"/> returned true during the scan, and false otherwise.</returns>
    public bool FindOverlaps(OverScanCallback<T> cb)
    {
      LinkList<E0> active = new LinkList<E0>();
      // Only x ranges are compared below, so overlap on the other axis relies on the order the
      // sort gives the corners.
      _extsIntersect.Sort();

      foreach (E0 current in _extsIntersect)
      {
        if (current.leading)
        {
          // Test for overlaps with all active edges.
          LinkListNode<E0> iterator = active.First;
          while (iterator != null)
          {
            // Objects with the same set index are never reported against each other, and boxes
            // whose x ranges are disjoint are skipped.
            if (current.node2dNr == iterator.Data.node2dNr
                    || current.x > iterator.Data.other.x
                    || current.other.x < iterator.Data.x)
            {
              // Definitely not overlapping in possible x locations.
              iterator = iterator.Next;
            }
            else if (cb(current.node, iterator.Data.node))
            {
              // A true from the callback ends the scan at once, and the remaining pairs go
              // unreported.
              return true;
            }
            else
            {
              iterator = iterator.Next;
            }
          }

          // The list node is stored on the trailing corner so it can be erased without searching.
          current.other.activeScanNode = active.AddLast(current);
        }
        else if (current.activeScanNode != null)
        {
          // Leaving trailing edge, erase it's leading edge from the active scan data structure.
          active.Erase(current.activeScanNode);
        }
      }

      return false;
    }

    private readonly System.Collections.Generic.List<E0> _extsIntersect = new System.Collections.Generic.List<E0>();

    /// <summary>
    /// Represents one end of the "extents" box.
    /// </summary>
    private class E0 : Point2d
    {
      /// <summary>
      /// Point with object.
      /// </summary>
      /// <param name="pt">Point.</param>
      /// <param name="leading">True if this point is the min corner, otherwise false.</param>
      /// <param name="node">Object that was scanned.</param>
      /// <param name="setIndex">Set tag.</param>
      public E0(Point2d pt, bool leading, T node, int setIndex) : base(pt)
      {
        this.node = node;
        this.leading = leading;
        node2dNr = setIndex;
      }

      public E0 other = null;
      public LinkListNode<E0> activeScanNode = null;
      public T node = default(T);
      public bool leading = false;
      public int node2dNr = -1;
    }
  }
}
