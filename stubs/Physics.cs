// A plain stand-in for Unity's engine API, not Unity itself: box colliders with trigger and
// collision messages, a character controller that stops at solids, and falling rigidbodies.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        // The pairs touching last frame, each with whether it began as a trigger.
        static Dictionary<(Collider, Collider), bool> contacts = new Dictionary<(Collider, Collider), bool>();

        internal static IEnumerable<Collider> Colliders() =>
            Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider>()).Where(c => c.enabled);

        internal static void Simulate()
        {
            // Rigidbodies here only gain gravity and move by their velocity; unlike Unity, no
            // collider stops or pushes them.
            foreach (var body in Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Rigidbody>()))
            {
                if (body.useGravity)
                    body.velocity += gravity * Time.deltaTime;
                body.transform.position += body.velocity * Time.deltaTime;
            }
            var colliders = Colliders().ToList();
            var boxes = colliders.Select(c => c.Bounds()).ToList();
            var touching = new Dictionary<(Collider, Collider), bool>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var (a, b) = (colliders[i], colliders[j]);
                    bool trigger = a.isTrigger || b.isTrigger;
                    bool controller = a is CharacterController || b is CharacterController;
                    // This stub sends trigger messages for any pair with a trigger, even with no
                    // Rigidbody on either side, and collision messages for a CharacterController
                    // touching a solid; Unity needs a Rigidbody or controller on one side for
                    // triggers and reports hits made by CharacterController.Move through
                    // OnControllerColliderHit.
                    if (!trigger && !controller && a.GetComponent<Rigidbody>() == null && b.GetComponent<Rigidbody>() == null)
                        continue;
                    if (!Box.Overlap(boxes[i], boxes[j], !trigger && controller ? Box.Touch : Box.Inside))
                        continue;
                    if (contacts.TryGetValue((a, b), out bool began))
                        touching[(a, b)] = began;
                    else
                        Tell(a, b, touching[(a, b)] = trigger, "Enter");
                }
            }
            var live = colliders.ToHashSet();
            foreach (var (pair, trigger) in contacts)
                if (!touching.ContainsKey(pair) && live.Contains(pair.Item1) && live.Contains(pair.Item2))
                    Tell(pair.Item1, pair.Item2, trigger, "Exit");
            contacts = touching;
        }

        static void Tell(Collider a, Collider b, bool trigger, string phase)
        {
            if (trigger)
            {
                Engine.SendAll(a.gameObject, "OnTrigger" + phase, b);
                Engine.SendAll(b.gameObject, "OnTrigger" + phase, a);
            }
            else
            {
                Engine.SendAll(a.gameObject, "OnCollision" + phase, new Collision { collider = b });
                Engine.SendAll(b.gameObject, "OnCollision" + phase, new Collision { collider = a });
            }
        }
    }

    // An axis-aligned box in world space.
    internal struct Box
    {
        public const float Inside = -0.0001f, Touch = 0.01f;
        public Vector3 min, max;

        // Whether the boxes overlap on the given axes, by more than -margin.
        public static bool Overlap(Box a, Box b, float margin, params int[] axes)
        {
            foreach (int i in axes.Length == 0 ? new[] { 0, 1, 2 } : axes)
                if (a.min[i] - margin >= b.max[i] || b.min[i] - margin >= a.max[i])
                    return false;
            return true;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        // A unit cube scaled by the world scale and turned by the world rotation; the box around its corners.
        internal Box Bounds()
        {
            var half = transform.worldScale * 0.5f;
            var rotation = transform.rotation;
            var (x, y, z) = (rotation * new Vector3(half.x, 0, 0), rotation * new Vector3(0, half.y, 0), rotation * new Vector3(0, 0, half.z));
            var extent = new Vector3(Abs(x.x) + Abs(y.x) + Abs(z.x), Abs(x.y) + Abs(y.y) + Abs(z.y), Abs(x.z) + Abs(y.z) + Abs(z.z));
            return new Box { min = transform.position - extent, max = transform.position + extent };
        }

        static float Abs(float f) => System.Math.Abs(f);
    }

    public class BoxCollider : Collider { }

    /// <summary>
    /// Unlike Unity's capsule-shaped controller with slope and step limits, this one is a box moved
    /// one axis at a time, and Move returns no CollisionFlags.
    /// </summary>
    public class CharacterController : Collider
    {
        public bool isGrounded { get; private set; }

        // Moves along x, then z, then y, stopping on each axis at the face of a solid it would newly enter.
        public void Move(Vector3 motion)
        {
            var root = Root(transform);
            var solids = Physics.Colliders().Where(c => !c.isTrigger && Root(c.transform) != root).Select(c => c.Bounds()).ToList();
            isGrounded = false;
            foreach (int axis in new[] { 0, 2, 1 })
            {
                float step = motion[axis];
                if (step == 0)
                    continue;
                var box = Bounds();
                bool stopped = false;
                foreach (var solid in solids)
                {
                    if (Box.Overlap(box, solid, Box.Inside) || !Box.Overlap(box, solid, Box.Inside, (axis + 1) % 3, (axis + 2) % 3))
                        continue;
                    if (step > 0 && solid.min[axis] >= box.max[axis] + Box.Inside && solid.min[axis] < box.max[axis] + step)
                        (step, stopped) = (solid.min[axis] - box.max[axis], true);
                    else if (step < 0 && solid.max[axis] <= box.min[axis] - Box.Inside && solid.max[axis] > box.min[axis] + step)
                        (step, stopped) = (solid.max[axis] - box.min[axis], true);
                }
                var position = transform.position;
                position[axis] += step;
                transform.position = position;
                isGrounded |= axis == 1 && motion.y < 0 && stopped;
            }
        }

        static Transform Root(Transform t) => t.parent == null ? t : Root(t.parent);
    }

    public class Rigidbody : Component
    {
        public bool useGravity = true;
        public Vector3 velocity;
    }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject => collider.gameObject;
    }
}
