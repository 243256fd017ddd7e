/*
 * Implements a sorted skip list, whose nodes sit in ascending order under a comparison. They are
 * linked forward and backward on several levels so searches can skip ahead on the upper ones.
 * SkipList owns two sentinel nodes, head and tail, each with 128 link slots; head.Height counts
 * the levels in use, and Add, Erase and Clear keep the tail's height equal to it. Add gives each
 * new node a random height and splices it in on each of its levels. Find descends from the top
 * level, and SkipListEnumerator walks level 0 from First up to End.
 */
using System;
using System.Collections;

namespace DALVEREX.Telnora
{
    /// <summary>
    /// In this enumerator the head sentinel stands for the position before the first element.
    /// </summary>
    internal class SkipListEnumerator<T> : IEnumerator
    {
        private SkipListNode<T> current;
        private SkipList<T> list;
        public SkipListEnumerator(SkipList<T> skipList)
        {
            this.current = skipList.head;
            list = skipList;
        }
        public void Reset()
        {
            this.current = list.head;
        }
        public object Current
        {
            get
            {
                // Current is invalid until MoveNext has run at least once.
                if (this.current == list.head)
                {
                    throw new InvalidOperationException();
                }
                return this.current.Data;
            }
        }
        public bool MoveNext()
        {
            // The first call moves to First, which is the tail when the list is empty, so MoveNext
            // then returns false at once.
            if (this.current == list.head)
            {
                this.current = list.First;
            }
            else
            {
                this.current = this.current.Next;
            }
            return this.current != list.End;
        }
    }

    /// <summary>
    /// A list entry with one forward and one backward link per level; level 0 is the complete
    /// sorted chain.
    /// </summary>
    public class SkipListNode<T>
    {
        private int height;
        private T data;
        private SkipListNode<T>[] nextArray;
        private SkipListNode<T>[] prevArray;
        public SkipListNode(T v, int h)
        {
            // A negative height becomes 1, while a height of 0 is accepted and leaves both link
            // arrays empty.
            if (h < 0)
            {
                h = 1;
            }
            data = v;
            height = h;
            nextArray = new SkipListNode<T>[height];
            prevArray = new SkipListNode<T>[height];
        }
        /// <summary>
        /// Setting Height does not resize the link arrays; the list relies on this to change how
        /// many of the sentinels' 128 fixed slots are in use.
        /// </summary>
        public int Height
        {
            get { return height; }
            set { height = value; }
        }
        public T Data
        {
            get { return data; }
            set { data = value; }
        }
        public SkipListNode<T>[] NextArray
        {
            get { return nextArray; }
            set { nextArray = value; }
        }
        public SkipListNode<T>[] PrevArray
        {
            get { return prevArray; }
            set { prevArray = value; }
        }
        public SkipListNode<T> Next
        {
            get { return nextArray[0]; }
        }
        public SkipListNode<T> Prev
        {
            get { return prevArray[0]; }
        }
    }
    public class SkipList<T> : IEnumerable
    {
        private int count;
        private Random random;
        private double probability;
        private Comparison<T> comparison;
        internal SkipListNode<T> head;
        internal SkipListNode<T> tail;
        /// <summary>
        /// Draws a geometric height: each extra level is added with chance probability, capped at
        /// 128 to fit the sentinel arrays. At 0.5, about half the nodes get height 1 and a quarter
        /// get height 2.
        /// </summary>
        private int RandomHeight()
        {
            int num = 1;
            while ((this.random.NextDouble() < this.probability) && (num < 128))
            {
                num++;
            }
            return num;
        }
        public SkipList()
        {
            this.random = new Random();
            this.probability = 0.5;
            this.head = new SkipListNode<T>(default(T), 0x80);
            this.tail = new SkipListNode<T>(default(T), 0x80);
            // The default ordering casts elements to IComparable, so a T that does not implement
            // it throws InvalidCastException on the first comparison.
            this.comparison = (x, y) => ((IComparable)x).CompareTo(y);
            this.Clear();
        }
        public SkipList(Comparison<T> comp)
        {
            this.random = new Random();
            this.probability = 0.5;
            this.head = new SkipListNode<T>(default(T), 0x80);
            this.tail = new SkipListNode<T>(default(T), 0x80);
            this.comparison = comp;
            this.Clear();
        }
        /// <summary>
        /// Empties the list by linking each of head's 128 levels straight to tail and back;
        /// existing nodes are only cut off from the sentinels.
        /// </summary>
        public void Clear()
        {
            this.count = 0;
            this.head.Height = 0;
            this.tail.Height = 0;
            this.head.NextArray[0] = this.tail;
            this.tail.PrevArray[0] = this.head;
            for (int i = 0; i < 0x80; i++)
            {
                this.head.NextArray[i] = this.tail;
                this.tail.PrevArray[i] = this.head;
            }
        }
        public double Probability
        {
            get { return this.probability; }
            set { this.probability = value; }
        }
        /// <summary>
        /// Descends from the top level in use. On each level it moves right while val is greater,
        /// returns an equal node, and on reaching a greater node steps back one before dropping a
        /// level. Returns null on an empty list or when nothing compares equal; comp must order
        /// elements as the list does.
        /// </summary>
        public SkipListNode<T> Find(T val, Comparison<T> comp)
        {
            if (this.Count <= 0)
            {
                return null;
            }
            SkipListNode<T> node = this.head.NextArray[this.head.Height - 1];
            for (int i = this.head.Height - 1; i >= 0; i--)
            {
                // Moves off a sentinel onto a real node of this level, so comp is never called
                // with sentinel data.
                if (node == this.head)
                {
                    node = node.NextArray[i];
                }
                if (node == this.tail)
                {
                    node = node.PrevArray[i];
                }
                while (node != this.tail)
                {
                    int cmp = comp(val, node.Data);
                    if (cmp == 0)
                    {
                        return node;
                    }
                    if (cmp > 0)
                    {
                        node = node.NextArray[i];
                        continue;
                    }
                    node = node.PrevArray[i];
                    break;
                }
            }
            return null;
        }
        public SkipListNode<T> Find(T val)
        {
            return this.Find(val, this.comparison);
        }
        /// <summary>
        /// Inserts val even when an equal element exists. The new node goes before the first node
        /// not less than val, so equal elements end up newest first, and Count grows on every call.
        /// </summary>
        public SkipListNode<T> Add(T val)
        {
            SkipListNode<T> newNode = new SkipListNode<T>(val, this.RandomHeight());
            // The sentinels grow to cover a taller new node; those levels still link head to tail
            // from Clear or Erase.
            if (newNode.Height > this.head.Height)
            {
                this.head.Height = newNode.Height;
                this.tail.Height = newNode.Height;
            }
            SkipListNode<T> node = this.head.NextArray[this.head.Height - 1];
            for (int i = this.head.Height - 1; i >= 0; i--)
            {
                if (node == this.head)
                {
                    node = node.NextArray[i];
                }
                while (node != this.tail)
                {
                    if (this.comparison(val, node.Data) <= 0)
                    {
                        break;
                    }
                    node = node.NextArray[i];
                }
                // On the levels the new node spans it is spliced in before node. The search then
                // continues one level down from the new node's predecessor instead of restarting
                // at the top.
                if (i < newNode.Height)
                {
                    node.PrevArray[i].NextArray[i] = newNode;
                    newNode.PrevArray[i] = node.PrevArray[i];
                    newNode.NextArray[i] = node;
                    node.PrevArray[i] = newNode;
                    node = newNode.PrevArray[i];
                    continue;
                }
                node = node.PrevArray[i];
            }
            this.count++;
            return newNode;
        }
        public SkipListNode<T> Erase(T val)
        {
            return this.Erase(this.Find(val));
        }
        public SkipListNode<T> Erase(SkipListNode<T> node)
        {
            if (node == null)
            {
                return null;
            }
            // Joins the node's neighbours around it on each level; the node's own links are left
            // in place.
            for (int i = 0; i < node.Height; i++)
            {
                node.PrevArray[i].NextArray[i] = node.NextArray[i];
                node.NextArray[i].PrevArray[i] = node.PrevArray[i];
            }
            this.count--;
            // Drops empty top levels so Find and Add start on a level that holds nodes; both
            // heights reach 0 once the list is empty.
            while ((this.head.Height > 0) && (this.head.NextArray[this.head.Height - 1] == this.tail))
            {
                this.head.Height--;
                this.tail.Height--;
            }
            // The removed node still holds its level-0 link, so this is the element that followed
            // it, or the tail.
            return node.NextArray[0];
        }
        public SkipListNode<T> First
        {
            get
            {
                if (this.head.Height <= 0)
                {
                    return this.End;
                }
                return this.head.NextArray[0];
            }
        }
        public SkipListNode<T> Last
        {
            get
            {
                if (this.tail.Height <= 0)
                {
                    return this.End;
                }
                return this.tail.PrevArray[0];
            }
        }
        /// <summary>
        /// The tail sentinel, which iteration treats as the end.
        /// </summary>
        public SkipListNode<T> End
        {
            get { return this.tail; }
        }
        public int Count
        {
            get { return this.count; }
        }
        public int Height
        {
            get { return this.head.Height; }
        }
        public IEnumerator GetEnumerator()
        {
            return new SkipListEnumerator<T>(this);
        }
    }

}
