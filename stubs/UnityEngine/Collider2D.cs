// Stand-in for Unity's UnityEngine (the engine is not rebuilt): 2D trigger colliders (BoxCollider2D, axis-aligned), sending OnTriggerEnter2D.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        internal static readonly List<Collider2D> all = new List<Collider2D>();
        // pairs (by id) that overlapped at the last check
        static HashSet<long> touching = new HashSet<long>();
        static int lastId;
        readonly int id = ++lastId;

        public bool isTrigger;
        public Vector2 offset;

        internal virtual Vector2 Size
        {
            get { return Vector2.zero; }
        }

        // world box: centre and half size
        void Bounds(out Vector2 centre, out Vector2 half)
        {
            Vector3 s = transform.lossyScale;
            Vector3 p = transform.position;
            centre = new Vector2(p.x + offset.x * s.x, p.y + offset.y * s.y);
            half = new Vector2(System.Math.Abs(Size.x * s.x) / 2f, System.Math.Abs(Size.y * s.y) / 2f);
        }

        // after each FixedUpdate: a pair that starts to overlap, one of them a trigger, sends
        // OnTriggerEnter2D(other) to the behaviours of both objects
        internal static void SendTriggers()
        {
            // Boxes stay axis-aligned with rotation ignored, no Rigidbody2D is needed, and only
            // entry is reported. Unity's 2D physics uses the rotated shape, needs a Rigidbody2D on
            // one side of the pair, and also sends OnTriggerStay2D and OnTriggerExit2D.
            List<Collider2D> live = new List<Collider2D>();
            foreach (Collider2D c in all)
            {
                if (c.IsAlive && c.isActiveAndEnabled)
                {
                    live.Add(c);
                }
            }
            int n = live.Count;
            Vector2[] centres = new Vector2[n];
            Vector2[] halves = new Vector2[n];
            for (int i = 0; i < n; i++)
            {
                live[i].Bounds(out centres[i], out halves[i]);
            }
            HashSet<long> now = new HashSet<long>();
            List<(Collider2D, Collider2D)> entered = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < n; i++)
            {
                if (!live[i].isTrigger)
                {
                    continue;
                }
                for (int j = 0; j < n; j++)
                {
                    Collider2D a = live[i];
                    Collider2D b = live[j];
                    if ((b.isTrigger && j <= i) || ReferenceEquals(a.gameObject, b.gameObject)
                        || System.Math.Abs(centres[i].x - centres[j].x) > halves[i].x + halves[j].x
                        || System.Math.Abs(centres[i].y - centres[j].y) > halves[i].y + halves[j].y)
                    {
                        continue;
                    }
                    long key = a.id < b.id ? ((long)a.id << 32) | (uint)b.id : ((long)b.id << 32) | (uint)a.id;
                    now.Add(key);
                    if (!touching.Contains(key))
                    {
                        entered.Add((a, b));
                    }
                }
            }
            touching = now;
            foreach ((Collider2D a, Collider2D b) in entered)
            {
                Send(a.gameObject, b);
                Send(b.gameObject, a);
            }
        }

        static void Send(GameObject go, Collider2D other)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb && mb.IsAlive)
                {
                    Engine.CallMessage(mb, "OnTriggerEnter2D", other);
                }
            }
        }

        internal static void Clear()
        {
            all.Clear();
            touching.Clear();
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        internal override Vector2 Size
        {
            get { return size; }
        }
    }
}
