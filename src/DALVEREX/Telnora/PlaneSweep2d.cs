namespace DALVEREX.Telnora
{
    using System;
    using System.Collections.Generic;

  /// <summary>
  /// Result of a single plane sweep intersection.
  /// </summary>
  public class PlaneSweepIntersection
  {
    /// <summary>
    /// Point of the intersection.
    /// </summary>
    public Point2d Point;

    /// <summary>
    /// ID of the first intersected.
    /// </summary>
    public int ID1;

    /// <summary>
    /// THe second ID of the second intersected.
    /// </summary>
    public int ID2;

    /// <summary>
    /// Construct a result of a <see cref="PlaneSweepDelegate"/>.
    /// </summary>
    /// <param name="pos">Position.</param>
    /// <param name="id1">ID of the first intersected.</param>
    /// <param name="id2">ID of the second intersected.</param>
    public PlaneSweepIntersection(Point2d pos, int id1, int id2)
    {
      this.Point = pos;
      this.ID1 = id1;
      this.ID2 = id2;
    }
  }

  /// <summary>
  /// A class that finds pairs of objects whose <see cref="IExtents2d.Extents"/> overlap,
  /// by sweeping over the sorted extents boxes.
  /// </summary>
  public class PlaneSweep2d
  {
    /// <summary>
    /// Add an object that supports a bounding box in the plane to this sweep.
    /// </summary>
    /// <param name="obj">
    /// Object to add. If it returns an invalid <see cref="IExtents2d.Extents"/> result, the node is skipped.
    /// </param>
    /// <param name="id">Object ID.</param>
    public void Add(IExtents2d obj, int id)
    {
      // The corners are built before the validity check, so an invalid object is dropped without
      // trace.
      E0 bot = new E0();
      E0 top = new E0();
      bot.other = top;
      top.other = bot;
      bot.identity = id;
      top.identity = id;

      Extents2d ext = (obj).Extents;
      if (!ext.Valid)
      {
        return;
      }

      // The min corner is read before the fuzz is applied, so only the max corner is enlarged by
      // BoxFuzz.
      bot.position = ext.BottomLeft;
      ext.Offset(BoxFuzz);
      top.position = ext.TopRight;

      // Only the leading corner carries the object; Sweep uses a null node to recognise a trailing
      // corner.
      bot.node = obj;

      _extsIntersect.Insert(null, bot);
      _extsIntersect.Insert(null, top);
    }
    
    /// <summary>
    /// Gets/sets the amount of allowed overlap between plane sweep objects advertising their extents <see cref="IExtents2d.Extents"/>.
    /// </summary>
    public double BoxFuzz { get { return _boxFuzz; } set { _boxFuzz = value; } }

    /// <summary>
    /// Perform a plane sweep.
    /// </summary>
    /// <param name="callback">Called for each pair of objects whose extents overlap.</param>
    /// <param name="res">List of intersections, passed on to <paramref name="callback"/>.</param>
    /// <returns>True if any call of <paramref name="callback"/> reported intersections, otherwise false.</returns>
    public bool Sweep(PlaneSweepDelegate callback, ref List<PlaneSweepIntersection> res)
    {
      // Only x ranges are compared below, so overlap on the other axis relies on the sorted order
      // of the corners.
      _extsIntersect.Sort();

      bool retval = false;
      foreach (E0 current in _extsIntersect)
      {
        if (current.node != null)
        {
          // Test for overlaps with all active edges.
          foreach (E0 iterator in _active)
          {
            if (current.position.x > iterator.other.position.x
                    || current.other.position.x < iterator.position.x)
            {
              // Definitely not overlapping in possible x locations.
            }
            else
            {
              // Response.
              PlaneSweepResult ctr = callback(current.node, iterator.node, current.identity, iterator.identity, 
                              ref res);

              if ((ctr & PlaneSweepResult.IntersectionsFound) == PlaneSweepResult.IntersectionsFound)
              {
                retval = true;
              }

              // StopSweep only ends the checks for the current object; it is still made active,
              // and the sweep goes on.
              if ((ctr & PlaneSweepResult.StopSweep) == PlaneSweepResult.StopSweep)
              {
                // Stop testing the active edges.
                break;
              }
            }
          }

          // The list node is kept on the trailing corner so it can be erased without searching.
          current.other.activeScanNode = _active.Insert(null, current);
        }
        else
        {
          // Leaving trailing edge, erase it's leading edge from the active scan data structure.
          _active.Erase(current.activeScanNode);
        }
      }

      return retval;
    }

    /// <summary>
    /// Clear all data.
    /// </summary>
    public void Clear()
    {
      // Sweep never empties the active list itself; this resets it along with the corners.
      _active.Clear();
      _extsIntersect.Clear();
    }

    /// <summary>
    /// List of end points to consider.
    /// </summary>
    private LinkList<E0> _extsIntersect = new LinkList<E0>();

    /// <summary>
    /// List of active point to consider.
    /// </summary>
    private LinkList<E0> _active = new LinkList<E0>();

    /// <summary>
    /// The amount of overlap on the borders of extents to allow.
    /// </summary>
    private double _boxFuzz = 1e-6;

    /// <summary>
    /// Represents one end of the "extents" box.
    /// </summary>
    private class E0 : IComparable
    {
      public E0 other = null;
      public Point2d position = null;
      public LinkListNode<E0> activeScanNode = null;

      public IExtents2d node = null;
      public int identity = -1;

      /// <summary>
      /// Implement <see cref="IComparable.CompareTo(object)"/>.
      /// </summary>
      /// <param name="obj">Object to compare to.</param>
      /// <returns>
      /// Less than zero if this is less than <paramref name="obj"/>, zero if this is equal to <paramref name="obj"/>,
      /// or greater than zero if this is greater than <paramref name="obj"/>.
      /// </returns>
      public int CompareTo(object obj)
      {
        return position.CompareTo(((E0)obj).position);
      }
    }
  }
}
