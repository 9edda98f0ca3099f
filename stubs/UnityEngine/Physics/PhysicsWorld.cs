// Part of the Unity stand-in: the physics world behind Physics, Collider, Rigidbody and CharacterController. Every
// collider is taken as its box in world space. Each fixed step moves the bodies that are not kinematic, rests them on
// the solid colliders they meet (OnCollisionEnter once a contact starts), then sends OnTriggerEnter and
// OnTriggerExit for each trigger contact that starts or ends, to both objects and to their rigidbodies' objects.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Colliders get rising ids as they register, and the key built from two ids, smaller first,
    /// names a contact from one fixed step to the next; all lists, ids and contact sets empty
    /// whenever the engine resets. Casts and character-controller moves read the same box list but
    /// leave contact state alone. Step swaps in this step's collision contacts before the trigger
    /// contacts are compared, so it belongs once per fixed step.
    /// </summary>
    internal static class PhysicsWorld
    {
        private const float Skin = 0.001f;

        private sealed class Shape
        {
            public Collider Collider;
            public Rigidbody Body;
            public Vector3 Min;
            public Vector3 Max;
            public int Id;
            public int Layer;
            public bool Moves;
        }

        private static readonly List<Collider> s_colliders = new List<Collider>();
        private static readonly List<Rigidbody> s_bodies = new List<Rigidbody>();
        private static readonly Dictionary<Collider, int> s_ids = new Dictionary<Collider, int>(ReferenceComparer.Instance);
        private static Dictionary<long, Collider[]> s_triggerContacts = new Dictionary<long, Collider[]>();
        private static HashSet<long> s_collisionContacts = new HashSet<long>();
        private static int s_nextId;

        // Which layers pass through each other (the project's layer collision matrix).
        internal static readonly bool[,] s_ignoredLayers = new bool[32, 32];

        static PhysicsWorld()
        {
            Engine.Resetting += Clear;
        }

        private sealed class ReferenceComparer : IEqualityComparer<Collider>
        {
            public static readonly ReferenceComparer Instance = new ReferenceComparer();

            public bool Equals(Collider a, Collider b)
            {
                return ReferenceEquals(a, b);
            }

            public int GetHashCode(Collider c)
            {
                return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(c);
            }
        }

        internal static void Add(Collider collider)
        {
            s_colliders.Add(collider);
            s_ids[collider] = ++s_nextId;
        }

        internal static void Add(Rigidbody body)
        {
            s_bodies.Add(body);
        }

        private static void Clear()
        {
            s_colliders.Clear();
            s_bodies.Clear();
            s_ids.Clear();
            s_triggerContacts.Clear();
            s_collisionContacts.Clear();
        }

        internal static bool Ignores(int layerA, int layerB)
        {
            return s_ignoredLayers[layerA & 31, layerB & 31];
        }

        // The collider's box in world space.
        private static bool Bounds(Collider c, out Vector3 min, out Vector3 max)
        {
            Vector3 center, extents;
            if (!c.GetLocalBox(out center, out extents))
            {
                min = max = Vector3.zero;
                return false;
            }
            Transform t = c.transform;
            Vector3 mid = t.TransformPoint(center);
            Vector3 x = t.TransformVector(new Vector3(extents.x, 0f, 0f));
            Vector3 y = t.TransformVector(new Vector3(0f, extents.y, 0f));
            Vector3 z = t.TransformVector(new Vector3(0f, 0f, extents.z));
            var half = new Vector3(Math.Abs(x.x) + Math.Abs(y.x) + Math.Abs(z.x), Math.Abs(x.y) + Math.Abs(y.y) + Math.Abs(z.y), Math.Abs(x.z) + Math.Abs(y.z) + Math.Abs(z.z));
            min = mid - half;
            max = mid + half;
            return true;
        }

        private static bool Overlap(Vector3 aMin, Vector3 aMax, Vector3 bMin, Vector3 bMax)
        {
            return aMin.x < bMax.x - Skin && aMax.x > bMin.x + Skin
                && aMin.y < bMax.y - Skin && aMax.y > bMin.y + Skin
                && aMin.z < bMax.z - Skin && aMax.z > bMin.z + Skin;
        }

        private static float Across(Vector3 offset)
        {
            return offset.x * offset.x + offset.z * offset.z;
        }

        // The live colliders with their boxes, in the order they were made.
        private static List<Shape> Shapes()
        {
            s_colliders.RemoveAll(c => c.m_destroyed && s_ids.Remove(c));
            var shapes = new List<Shape>();
            foreach (Collider c in s_colliders)
            {
                Vector3 min, max;
                if (c.IsLive && Bounds(c, out min, out max))
                {
                    shapes.Add(new Shape { Collider = c, Body = c.attachedRigidbody, Min = min, Max = max, Id = s_ids[c], Layer = c.gameObject.layer });
                }
            }
            return shapes;
        }

        // ---- casts ----

        internal static List<RaycastHit> Cast(Vector3 origin, Vector3 direction, float radius, float maxDistance, int layerMask, bool all)
        {
            var hits = new List<RaycastHit>();
            float length = direction.magnitude;
            if (length <= 0f)
            {
                return hits;
            }
            Vector3 dir = direction / length;
            foreach (Shape s in Shapes())
            {
                if (((1 << (s.Layer & 31)) & layerMask) == 0)
                {
                    continue;
                }
                RaycastHit hit;
                if (CastAt(s.Collider, origin, dir, radius, maxDistance, out hit))
                {
                    hits.Add(hit);
                }
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            if (!all && hits.Count > 1)
            {
                hits.RemoveRange(1, hits.Count - 1);
            }
            return hits;
        }

        // A ray (or a sphere of the radius) against the collider's box, in the box's own space; a cast that starts
        // inside the box does not hit it, as in Unity.
        private static bool CastAt(Collider c, Vector3 origin, Vector3 dir, float radius, float maxDistance, out RaycastHit hit)
        {
            hit = new RaycastHit();
            Vector3 center, extents;
            c.GetLocalBox(out center, out extents);
            Transform t = c.transform;
            Vector3 scale = t.lossyScale;
            Vector3 o = t.InverseTransformPoint(origin) - center;
            Vector3 d = t.InverseTransformVector(dir);
            float near = float.NegativeInfinity;
            float far = float.PositiveInfinity;
            int axis = 0;
            float sign = 1f;
            for (int i = 0; i < 3; i++)
            {
                float e = extents[i] + (radius > 0f && scale[i] != 0f ? radius / Math.Abs(scale[i]) : 0f);
                if (Math.Abs(d[i]) < 1e-9f)
                {
                    if (o[i] < -e || o[i] > e)
                    {
                        return false;
                    }
                    continue;
                }
                float t1 = (-e - o[i]) / d[i];
                float t2 = (e - o[i]) / d[i];
                if (t1 > t2)
                {
                    float swap = t1;
                    t1 = t2;
                    t2 = swap;
                }
                if (t1 > near)
                {
                    near = t1;
                    axis = i;
                    sign = d[i] > 0f ? -1f : 1f;
                }
                far = Math.Min(far, t2);
                if (near > far)
                {
                    return false;
                }
            }
            if (near < 0f || near > maxDistance)
            {
                return false;
            }
            Vector3 localNormal = Vector3.zero;
            localNormal[axis] = sign;
            Vector3 normal = t.TransformDirection(localNormal).normalized;
            hit.distance = near;
            hit.normal = normal;
            hit.point = origin + dir * near - normal * radius;
            hit.collider = c;
            return true;
        }

        // ---- character controllers ----

        internal static CollisionFlags Move(CharacterController controller, Vector3 motion)
        {
            // The controller moves as its box, sliding only along x or z and climbing by
            // stepOffset alone, unlike Unity's capsule sweep.
            Transform t = controller.transform;
            Vector3 min, max;
            if (!controller.IsLive || !Bounds(controller, out min, out max))
            {
                return CollisionFlags.None;
            }
            Vector3 pos = t.position;
            Vector3 low = min - pos;
            Vector3 high = max - pos;
            Rigidbody own = controller.attachedRigidbody;
            var solids = new List<Shape>();
            foreach (Shape s in Shapes())
            {
                if (!s.Collider.isTrigger && !ReferenceEquals(s.Collider, controller) && (own == null || !ReferenceEquals(s.Body, own))
                    && !s.Collider.transform.IsChildOf(t) && !Ignores(s.Layer, controller.gameObject.layer))
                {
                    solids.Add(s);
                }
            }
            CollisionFlags flags = CollisionFlags.None;
            var across = new Vector3(motion.x, 0f, motion.z);
            if (across.sqrMagnitude > 0f)
            {
                // Blocked across the way, it slides along the side it met (the boxes' faces lie along x and z).
                var ways = Math.Abs(across.x) >= Math.Abs(across.z)
                    ? new[] { across, new Vector3(across.x, 0f, 0f), new Vector3(0f, 0f, across.z) }
                    : new[] { across, new Vector3(0f, 0f, across.z), new Vector3(across.x, 0f, 0f) };
                foreach (Vector3 way in ways)
                {
                    Vector3 next = pos + way;
                    float feet = next.y + low.y;
                    float climb = 0f;
                    bool blocked = false;
                    foreach (Shape s in solids)
                    {
                        // What the controller already stands in (a car pushed onto it) lets it walk away from its middle, not in.
                        if (Overlap(next + low, next + high, s.Min, s.Max)
                            && (!Overlap(pos + low, pos + high, s.Min, s.Max) || Across(next - (s.Min + s.Max) / 2f) < Across(pos - (s.Min + s.Max) / 2f)))
                        {
                            if (s.Max.y <= feet + controller.stepOffset)
                            {
                                climb = Math.Max(climb, s.Max.y - feet);
                            }
                            else
                            {
                                blocked = true;
                            }
                        }
                    }
                    if (!blocked)
                    {
                        pos = next + Vector3.up * climb;
                        break;
                    }
                    flags |= CollisionFlags.Sides;
                }
            }
            if (motion.y != 0f)
            {
                Vector3 next = pos + Vector3.up * motion.y;
                // The whole way swept, so a fast fall does not pass through a thin floor.
                Vector3 sweptMin = Vector3.Min(pos, next) + low;
                Vector3 sweptMax = Vector3.Max(pos, next) + high;
                foreach (Shape s in solids)
                {
                    if (!Overlap(sweptMin, sweptMax, s.Min, s.Max))
                    {
                        continue;
                    }
                    if (motion.y < 0f && s.Max.y <= pos.y + low.y + 0.01f)
                    {
                        next.y = Math.Max(next.y, s.Max.y - low.y);
                        flags |= CollisionFlags.Below;
                    }
                    else if (motion.y > 0f && s.Min.y >= pos.y + high.y - 0.01f)
                    {
                        next.y = Math.Min(next.y, s.Min.y - high.y);
                        flags |= CollisionFlags.Above;
                    }
                }
                pos = next;
            }
            if ((flags & CollisionFlags.Below) == 0 && motion.y <= 0f)
            {
                // Standing on something that the move did not reach into.
                Vector3 feetMin = pos + low - Vector3.up * 0.02f;
                Vector3 feetMax = new Vector3(pos.x + high.x, pos.y + low.y + 0.005f, pos.z + high.z);
                foreach (Shape s in solids)
                {
                    if (Overlap(feetMin, feetMax, s.Min, s.Max) && s.Max.y <= pos.y + low.y + 0.01f)
                    {
                        flags |= CollisionFlags.Below;
                    }
                }
            }
            t.position = pos;
            return flags;
        }

        // ---- the fixed step ----

        internal static void Step()
        {
            float dt = Time.fixedDeltaTime;
            s_bodies.RemoveAll(b => b.m_destroyed);
            var moved = new Dictionary<Rigidbody, Vector3>();
            var collisions = new HashSet<long>();
            // Only positions change here: angularVelocity never turns a body, unlike Unity.
            foreach (Rigidbody body in s_bodies.ToArray())
            {
                if (body.m_destroyed || body.isKinematic || !body.gameObject.activeInHierarchy)
                {
                    continue;
                }
                if (body.useGravity)
                {
                    body.velocity += Physics.gravity * dt;
                }
                if (body.drag > 0f)
                {
                    body.velocity *= Mathf.Clamp01(1f - body.drag * dt);
                }
                Vector3 step = body.velocity * dt;
                body.transform.position += step;
                moved[body] = step;
                Rest(body, collisions);
            }
            s_collisionContacts = collisions;
            Triggers(moved);
        }

        // Pushes the body out of the solid colliders it overlaps, along the shallowest way out, and stops its
        // velocity into them; a contact that starts sends OnCollisionEnter to both sides.
        private static void Rest(Rigidbody body, HashSet<long> collisions)
        {
            List<Shape> shapes = Shapes();
            foreach (Shape mine in shapes)
            {
                if (!ReferenceEquals(mine.Body, body) || mine.Collider.isTrigger)
                {
                    continue;
                }
                foreach (Shape other in shapes)
                {
                    if (ReferenceEquals(other.Body, body) || other.Collider.isTrigger || Ignores(mine.Layer, other.Layer)
                        || !Overlap(mine.Min, mine.Max, other.Min, other.Max))
                    {
                        continue;
                    }
                    Vector3 velocityBefore = body.velocity;
                    float best = float.PositiveInfinity;
                    Vector3 push = Vector3.zero;
                    for (int i = 0; i < 3; i++)
                    {
                        float up = other.Max[i] - mine.Min[i];
                        float down = mine.Max[i] - other.Min[i];
                        if (up < best)
                        {
                            best = up;
                            push = Vector3.zero;
                            push[i] = up;
                        }
                        if (down < best)
                        {
                            best = down;
                            push = Vector3.zero;
                            push[i] = -down;
                        }
                    }
                    body.transform.position += push;
                    foreach (Shape s in shapes)
                    {
                        if (ReferenceEquals(s.Body, body))
                        {
                            s.Min += push;
                            s.Max += push;
                        }
                    }
                    Vector3 v = body.velocity;
                    for (int i = 0; i < 3; i++)
                    {
                        if (push[i] * v[i] < 0f)
                        {
                            v[i] = 0f;
                        }
                    }
                    body.velocity = v;
                    long key = Key(mine.Id, other.Id);
                    collisions.Add(key);
                    // Only OnCollisionEnter is sent; Unity also sends OnCollisionStay while a
                    // contact lasts and OnCollisionExit when it ends, which never happen here.
                    if (!s_collisionContacts.Contains(key))
                    {
                        Vector3 relative = velocityBefore - (other.Body != null ? other.Body.velocity : Vector3.zero);
                        Send(mine.Collider, other.Collider, "OnCollisionEnter", new Collision { collider = other.Collider, relativeVelocity = relative });
                        Send(other.Collider, mine.Collider, "OnCollisionEnter", new Collision { collider = mine.Collider, relativeVelocity = relative });
                    }
                }
            }
        }

        private static void Triggers(Dictionary<Rigidbody, Vector3> moved)
        {
            List<Shape> shapes = Shapes();
            var movers = new List<Shape>();
            foreach (Shape s in shapes)
            {
                s.Moves = s.Body != null || s.Collider is CharacterController;
                Vector3 step;
                if (s.Body != null && moved.TryGetValue(s.Body, out step))
                {
                    // The way it came this step counts, so a fast body does not pass through a thin trigger.
                    s.Min = Vector3.Min(s.Min, s.Min - step);
                    s.Max = Vector3.Max(s.Max, s.Max - step);
                }
                if (s.Moves)
                {
                    movers.Add(s);
                }
            }
            var contacts = new Dictionary<long, Collider[]>();
            foreach (Shape a in movers)
            {
                foreach (Shape b in shapes)
                {
                    if (ReferenceEquals(a, b) || (b.Moves && b.Id < a.Id) || !(a.Collider.isTrigger || b.Collider.isTrigger)
                        || (a.Body != null && ReferenceEquals(a.Body, b.Body)) || Ignores(a.Layer, b.Layer)
                        || !Overlap(a.Min, a.Max, b.Min, b.Max))
                    {
                        continue;
                    }
                    long key = Key(a.Id, b.Id);
                    contacts[key] = new[] { a.Collider, b.Collider };
                }
            }
            Dictionary<long, Collider[]> before = s_triggerContacts;
            s_triggerContacts = contacts;
            // No OnTriggerStay is sent, unlike Unity, which sends it each step that a trigger
            // contact lasts.
            foreach (KeyValuePair<long, Collider[]> contact in contacts)
            {
                if (!before.ContainsKey(contact.Key))
                {
                    Send(contact.Value[0], contact.Value[1], "OnTriggerEnter", contact.Value[1]);
                    Send(contact.Value[1], contact.Value[0], "OnTriggerEnter", contact.Value[0]);
                }
            }
            foreach (KeyValuePair<long, Collider[]> contact in before)
            {
                if (!contacts.ContainsKey(contact.Key) && contact.Value[0].IsLive && contact.Value[1].IsLive)
                {
                    Send(contact.Value[0], contact.Value[1], "OnTriggerExit", contact.Value[1]);
                    Send(contact.Value[1], contact.Value[0], "OnTriggerExit", contact.Value[0]);
                }
            }
        }

        private static long Key(int a, int b)
        {
            return a < b ? ((long)a << 32) | (uint)b : ((long)b << 32) | (uint)a;
        }

        // To the scripts on the collider's object, and on its rigidbody's object where that is another.
        private static void Send(Collider to, Collider other, string message, object value)
        {
            if (!to.IsLive || !other.IsLive)
            {
                return;
            }
            GameObject go = to.gameObject;
            Rigidbody body = to.attachedRigidbody;
            go.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
            if (body != null && !body.m_destroyed && !ReferenceEquals(body.gameObject, go))
            {
                body.gameObject.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
