// Plain stand-in of the Unity engine's Physics2D: nearest-hit raycasts over active colliders; a plain fixed step moving bodies, pushing dynamic circles out of solid static colliders and sending enter messages.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class Physics2D
    {
        public const int DefaultRaycastLayers = -5;

        public static Vector2 gravity { get; set; } = new Vector2(0f, -9.81f);

        static HashSet<(Collider2D, Collider2D)> s_Touching = new HashSet<(Collider2D, Collider2D)>(new PairComparer());

        static Physics2D() { Engine.Resetting += () => s_Touching.Clear(); }

        static List<Collider2D> ActiveColliders()
        {
            List<Collider2D> list = new List<Collider2D>();
            foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>())
                if (c.enabled) list.Add(c);
            return list;
        }

        // Triggers are hit too, and a ray starting inside a collider hits it at its origin (the engine's defaults).
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            RaycastHit2D best = new RaycastHit2D();
            Vector2 d = direction.normalized;
            if (d == Vector2.zero) return best;
            float bestDist = float.PositiveInfinity;
            foreach (Collider2D c in ActiveColliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                float s;
                Vector2 n;
                if (!RayShape(c, origin, d, distance, out s, out n) || s >= bestDist) continue;
                bestDist = s;
                best.collider = c;
                best.point = origin + d * s;
                best.normal = new Vector2(n.x + 0f, n.y + 0f); // no -0 in the normal
                best.distance = s;
                best.fraction = float.IsPositiveInfinity(distance) ? 0f : s / distance;
            }
            return best;
        }

        static bool RayShape(Collider2D c, Vector2 o, Vector2 d, float max, out float s, out Vector2 n)
        {
            s = 0f;
            n = -d;
            Vector2[] poly = c.WorldPolygon();
            if (poly == null)
            {
                Vector2 center;
                float r;
                c.WorldCircle(out center, out r);
                Vector2 f = o - center;
                if (f.sqrMagnitude <= r * r) return true;
                float b = Vector2.Dot(f, d);
                float disc = b * b - (f.sqrMagnitude - r * r);
                if (disc < 0f) return false;
                s = -b - (float)Math.Sqrt(disc);
                if (s < 0f || s > max) return false;
                n = (o + d * s - center).normalized;
                return true;
            }
            if (poly.Length < 3) return false;
            if (Inside(o, poly)) return true;
            bool hit = false;
            s = float.PositiveInfinity;
            for (int i = 0; i < poly.Length; i++)
            {
                Vector2 a = poly[i], e = poly[(i + 1) % poly.Length] - a;
                float den = Cross(d, e);
                if (Math.Abs(den) < 1e-12f) continue;
                float t = Cross(a - o, e) / den, u = Cross(a - o, d) / den;
                if (t < 0f || t > max || u < 0f || u > 1f || t >= s) continue;
                hit = true;
                s = t;
                n = new Vector2(e.y, -e.x).normalized;
                if (Vector2.Dot(n, d) > 0f) n = -n;
            }
            return hit;
        }

        static float Cross(Vector2 a, Vector2 b) { return a.x * b.y - a.y * b.x; }

        static bool Inside(Vector2 p, Vector2[] poly)
        {
            bool inside = false;
            for (int i = 0, j = poly.Length - 1; i < poly.Length; j = i++)
            {
                if ((poly[i].y > p.y) != (poly[j].y > p.y) &&
                    p.x < (poly[j].x - poly[i].x) * (p.y - poly[i].y) / (poly[j].y - poly[i].y) + poly[i].x)
                    inside = !inside;
            }
            return inside;
        }

        static float SegmentDistance(Vector2 p, Vector2 a, Vector2 b)
        {
            Vector2 e = b - a;
            float t = e.sqrMagnitude > 0f ? Mathf.Clamp01(Vector2.Dot(p - a, e) / e.sqrMagnitude) : 0f;
            return (a + e * t - p).magnitude;
        }

        static bool SegmentsCross(Vector2 a, Vector2 b, Vector2 c, Vector2 d)
        {
            Vector2 r = b - a, s = d - c;
            float den = Cross(r, s);
            if (Math.Abs(den) < 1e-12f) return false;
            float t = Cross(c - a, s) / den, u = Cross(c - a, r) / den;
            return t >= 0f && t <= 1f && u >= 0f && u <= 1f;
        }

        static bool Overlap(Collider2D a, Collider2D b)
        {
            Vector2[] pa = a.WorldPolygon(), pb = b.WorldPolygon();
            Vector2 ca, cb;
            float ra, rb;
            if (pa == null && pb == null)
            {
                a.WorldCircle(out ca, out ra);
                b.WorldCircle(out cb, out rb);
                return (ca - cb).magnitude <= ra + rb;
            }
            if (pa == null || pb == null)
            {
                Collider2D circle = pa == null ? a : b;
                Vector2[] poly = pa == null ? pb : pa;
                circle.WorldCircle(out ca, out ra);
                if (poly.Length < 3) return false;
                if (Inside(ca, poly)) return true;
                for (int i = 0; i < poly.Length; i++)
                    if (SegmentDistance(ca, poly[i], poly[(i + 1) % poly.Length]) <= ra) return true;
                return false;
            }
            if (pa.Length < 3 || pb.Length < 3) return false;
            if (Inside(pa[0], pb) || Inside(pb[0], pa)) return true;
            for (int i = 0; i < pa.Length; i++)
                for (int j = 0; j < pb.Length; j++)
                    if (SegmentsCross(pa[i], pa[(i + 1) % pa.Length], pb[j], pb[(j + 1) % pb.Length])) return true;
            return false;
        }

        // Called by the engine once per fixed step, after the FixedUpdate messages.
        public static void Simulate(float dt)
        {
            foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
            {
                Vector2 v = body.velocity;
                if (!body.isKinematic) v += gravity * body.gravityScale * dt;
                if ((body.constraints & RigidbodyConstraints2D.FreezePositionX) != 0) v.x = 0f;
                if ((body.constraints & RigidbodyConstraints2D.FreezePositionY) != 0) v.y = 0f;
                body.velocity = v;
                body.position = body.position + v * dt;
            }

            List<Collider2D> cols = ActiveColliders();
            List<Rigidbody2D> bodies = new List<Rigidbody2D>();
            foreach (Collider2D c in cols) bodies.Add(c.Body);
            HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>(new PairComparer());
            List<(Collider2D, Collider2D)> entered = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Rigidbody2D bi = bodies[i], bj = bodies[j];
                    if (bi == null && bj == null || bi != null && ReferenceEquals(bi, bj)) continue;
                    bool trigger = cols[i].isTrigger || cols[j].isTrigger;
                    if (!trigger && (bi == null || bi.isKinematic) && (bj == null || bj.isKinematic)) continue;
                    if (!Overlap(cols[i], cols[j])) continue;
                    touching.Add((cols[i], cols[j]));
                    if (!s_Touching.Contains((cols[i], cols[j]))) entered.Add((cols[i], cols[j]));
                }
            // Only enter messages are sent: a pair that stops touching just drops out of
            // s_Touching, while Unity also sends the Stay and Exit messages.
            s_Touching = touching;
            Resolve(cols);

            foreach ((Collider2D a, Collider2D b) in entered)
            {
                if (a.isTrigger || b.isTrigger)
                {
                    Send(a, "OnTriggerEnter2D", b);
                    Send(b, "OnTriggerEnter2D", a);
                }
                else
                {
                    Send(a, "OnCollisionEnter2D", new Collision2D(b));
                    Send(b, "OnCollisionEnter2D", new Collision2D(a));
                }
            }
        }

        // The collision response, for a dynamic body's solid circle against the solid colliders of the
        // static level (colliders without a body) and of kinematic bodies: it is pushed out of them and
        // loses the part of its velocity that goes into them (no bounce, no friction).
        static void Resolve(List<Collider2D> cols)
        {
            foreach (Collider2D c in cols)
            {
                Rigidbody2D body = c.Body;
                // A dynamic body with a polygon collider, and any pair of two dynamic bodies, is
                // never pushed apart here, though such pairs still get their enter messages; in
                // Unity they collide and separate.
                if (body == null || body.isKinematic || c.isTrigger || c.WorldPolygon() != null) continue;
                foreach (Collider2D o in cols)
                {
                    Rigidbody2D ob = o.Body;
                    if (o.isTrigger || ob != null && !ob.isKinematic) continue;
                    Vector2 n;
                    float depth;
                    if (!Penetration(c, o, out n, out depth)) continue;
                    body.position = body.position + n * depth;
                    float vn = Vector2.Dot(body.velocity, n);
                    if (vn < 0f) body.velocity = body.velocity - n * vn;
                }
            }
        }

        // How far circle c sinks into o, and the way out (n).
        static bool Penetration(Collider2D c, Collider2D o, out Vector2 n, out float depth)
        {
            Vector2 center, oc;
            float r, orad;
            c.WorldCircle(out center, out r);
            n = Vector2.up;
            depth = 0f;
            Vector2[] poly = o.WorldPolygon();
            if (poly == null)
            {
                o.WorldCircle(out oc, out orad);
                float d = (center - oc).magnitude;
                if (d >= r + orad) return false;
                if (d > 0f) n = (center - oc) / d;
                depth = r + orad - d;
                return true;
            }
            if (poly.Length < 3) return false;
            Vector2 q = poly[0];
            float best = float.PositiveInfinity;
            for (int i = 0; i < poly.Length; i++)
            {
                Vector2 a = poly[i], e = poly[(i + 1) % poly.Length] - a;
                float t = e.sqrMagnitude > 0f ? Mathf.Clamp01(Vector2.Dot(center - a, e) / e.sqrMagnitude) : 0f;
                Vector2 p = a + e * t;
                float d = (p - center).magnitude;
                if (d < best) { best = d; q = p; }
            }
            if (Inside(center, poly))
            {
                if (best > 0f) n = (q - center) / best;
                depth = best + r;
                return true;
            }
            if (best >= r || best <= 0f) return false;
            n = (center - q) / best;
            depth = r - best;
            return true;
        }

        // To the collider's object, and to its body's object when that is another one.
        static void Send(Collider2D c, string message, object arg)
        {
            if (c == null) return;
            GameObject go = c.gameObject;
            Rigidbody2D body = c.Body;
            go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
            if (body != null && !ReferenceEquals(body.gameObject, go))
                body.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
        }

        sealed class PairComparer : IEqualityComparer<(Collider2D, Collider2D)>
        {
            public bool Equals((Collider2D, Collider2D) x, (Collider2D, Collider2D) y)
            {
                return (ReferenceEquals(x.Item1, y.Item1) && ReferenceEquals(x.Item2, y.Item2)) ||
                    (ReferenceEquals(x.Item1, y.Item2) && ReferenceEquals(x.Item2, y.Item1));
            }

            public int GetHashCode((Collider2D, Collider2D) p)
            {
                return RuntimeHelpers.GetHashCode(p.Item1) ^ RuntimeHelpers.GetHashCode(p.Item2);
            }
        }
    }
}
