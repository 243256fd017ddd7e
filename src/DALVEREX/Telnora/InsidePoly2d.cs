namespace DALVEREX.Telnora;

using System;
using System.Collections.Generic;

/// <summary>
/// 2d structure for performing "point inside polygon" queries.
/// </summary>
public class InsidePoly2d
{
    internal class ArcItem : IComparable
    {
        public ArcItem(Arc2d a)
        {
            this.arc = new Arc2d(a);
            ext = a.Extents;
        }

        #region IComparable Members

        public int CompareTo(object obj)
        {
            // Orders by extents Bottom only; equal bottoms compare as greater. Expects another
            // ArcItem.
            if (this.ext.Bottom < (obj as ArcItem).ext.Bottom)
            {
                return -1;
            }

            return 1;
        }

        #endregion

        public Arc2d arc;

        public Extents2d ext;
    }

    /// <summary>
    /// Adds the specified region.
    /// </summary>
    /// <param name="r">The region.</param>
    public void Add(Region2d r)
    {
        for (int i = 0; i < r.Count; i++)
        {
            Add(r[i]);
        }
    }

    /// <summary>
    /// Adds the specified polygon.
    /// </summary>
    /// <param name="pl">The polygon.</param>
    public void Add(Poly2d pl)
    {
        for (int i = 0; i < pl.EdgeCount; i++)
        {
            Add(pl.Arc(i));
        }
    }

    /// <summary>
    /// Adds an arc to the object.
    /// </summary>
    /// <param name="a">The arc.</param>
    public void Add(Arc2d a)
    {
        // A horizontal straight edge never changes crossing parity, so it is dropped; horizontal
        // circular arcs are kept because their bulge can cross the row.
        if (a.Start.y == a.End.y && a.Linear)
        {
            return;
        }

        arcs.Add(new ArcItem(a));
    }

    /// <summary>
    /// Adds a line to the object.
    /// </summary>
    /// <param name="l">The line.</param>
    public void Add(Line2d l)
    {
        Arc2d a = new Arc2d(l.Start, l.End, 0);
        Add(a);
    }

    /// <summary>
    /// Prepares this object.
    /// </summary>
    public void Prepare()
    {
        // Must run after the last Add and before Inside, because Inside stops at the first arc
        // whose bottom is above the point and relies on ascending Bottom order.
        arcs.Sort();
    }

    /// <summary>
    /// Determines whether the point is inside the object.
    /// </summary>
    /// <param name="pnt">The point.</param>
    /// <returns>true if the specified point is inside; otherwise, false.</returns>
    public bool Inside(Point2d pnt)
    {
        // Even-odd rule: each counted crossing flips the result.
        bool inside = false;

        foreach (ArcItem a in arcs)
        {
            // Arcs are sorted by ascending Bottom, so every later arc also starts above the point
            // and cannot cross its row.
            if (a.ext.Bottom > pnt.y)
            {
                break;
            }

            if (a.ext.Bottom <= pnt.y && a.ext.Top >= pnt.y)
            {
                Arc2d arc = a.arc;

                Direction fancw;
                // Picks the side a crossing must be on: CCW for upward edges, or rightward ones
                // when horizontal.
                if (arc.Y2 > arc.Y1 || (arc.Y1 == arc.Y2 && arc.X2 > arc.X1))
                {
                    fancw = Direction.CCW;
                }
                else
                {
                    fancw = Direction.CW;
                }

                Side side = pnt.Side(arc.Start, arc.End, 0);
                if (arc.Linear)
                {
                    // The half-open y range counts a vertex shared by two edges once, not twice.
                    if (side == (Side)fancw && ((pnt.y >= arc.Y1 && pnt.y < arc.Y2) || (pnt.y >= arc.Y2 && pnt.y < arc.Y1)))
                    {
                        inside = !inside;
                    }
                }
                else
                {
                    // Circular arc
                    if (arc.Y1 == arc.Y2)
                    {
                        if (arc.SegmentContains(pnt))
                        {
                            inside = !inside;
                        }
                        else if (arc.Direction != fancw && ((arc.X1 < pnt.x && pnt.x < arc.X2) || (arc.X2 < pnt.x && pnt.x < arc.X1)) && arc.Y1 == pnt.y)
                        {
                            inside = !inside;
                        }
                    }
                    else
                    {
                        if (side == Side.ON) // Point lies on one of the lines
                        {
                            // Point on the chord line counts only when it lies between Start and
                            // End, where the two vectors point opposite ways.
                            if (arc.Direction == fancw && (pnt - arc.Start).DirectionalWith(-(pnt - arc.End), 1e-6))
                            {
                                inside = !inside;
                            }
                        }
                        else if (side == (Side)fancw)
                        {
                            if ((pnt.y >= arc.Y1 && pnt.y < arc.Y2) || (pnt.y >= arc.Y2 && pnt.y < arc.Y1))
                            {
                                if (!arc.SegmentContains(pnt))
                                {
                                    inside = !inside;
                                }
                            }
                            else if (arc.SegmentContains(pnt))
                            {
                                inside = !inside;
                            }
                        }
                        else
                        {
                            if (arc.SegmentContains(pnt))
                            {
                                inside = !inside;
                            }
                        }
                    }
                }
            }
        }

        return inside;
    }

    /// <summary>
    /// Sorted array of the arcs.
    /// </summary>
    private List<ArcItem> arcs = new List<ArcItem>();
}
