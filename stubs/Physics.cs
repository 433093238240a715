// Stand-in for Unity's math types, camera, colliders and ray casts. Not the engine: a collider
// here is a sphere around its object, and a ray meets the nearest one in front of it.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        /// <summary>
        /// Prints the components as plain floats, such as (0, 0, 5000), where Unity rounds to a
        /// fixed number of decimals.
        /// </summary>
        public override string ToString() => $"({x}, {y}, {z})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public static Quaternion identity => new Quaternion { w = 1 };

        public static Vector3 operator *(Quaternion rotation, Vector3 point)
        {
            Vector3 axis = new Vector3(rotation.x, rotation.y, rotation.z);
            Vector3 t = Vector3.Cross(axis, point) * 2;
            return point + t * rotation.w + Vector3.Cross(axis, t);
        }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public bool Contains(Vector2 point)
        {
            return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
        }

        public override string ToString() => $"({x:0.#}, {y:0.#}, {width:0.#}, {height:0.#})";
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            // A zero direction gives NaN components here, where Unity's normalising yields a zero
            // vector.
            this.direction = direction * (1 / MathF.Sqrt(Vector3.Dot(direction, direction)));
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
    }

    public class Collider : Component
    {
        public float radius = 0.5f;
    }

    public class CharacterController : Collider
    {
    }

    public class Rigidbody : Component
    {
        public Vector3 force;

        /// <summary>
        /// The force is only summed into a field and the body never moves, unlike Unity.
        /// </summary>
        public void AddForce(Vector3 force)
        {
            this.force = this.force + force;
            PlayerLoop.Say(gameObject.name + " pushed " + force);
        }
    }

    public static class Physics
    {
        /// <summary>The nearest active collider in front of the ray; one that the ray starts inside,
        /// as the player's own, is not met.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            float nearest = float.MaxValue;
            foreach (GameObject o in PlayerLoop.scene)
            {
                Collider collider = o.GetComponent<Collider>();
                if (!o.activeSelf || collider == null)
                {
                    continue;
                }
                Vector3 toCentre = o.transform.position - ray.origin;
                float along = Vector3.Dot(toCentre, ray.direction);
                float missSquared = Vector3.Dot(toCentre, toCentre) - along * along;
                float radiusSquared = collider.radius * collider.radius;
                if (missSquared > radiusSquared)
                {
                    continue;
                }
                float distance = along - MathF.Sqrt(radiusSquared - missSquared);
                if (distance >= 0 && distance < nearest)
                {
                    nearest = distance;
                    hitInfo.collider = collider;
                    hitInfo.point = ray.origin + ray.direction * distance;
                }
            }
            return hitInfo.collider != null;
        }
    }

    public class Camera : Behaviour
    {
        float fov = 60;

        public float fieldOfView
        {
            get { return fov; }
            set
            {
                if (fov != value)
                {
                    PlayerLoop.Say("field of view " + value);
                }
                fov = value;
            }
        }

        /// <summary>
        /// Whether the Camera component is enabled is not checked here, as Unity does.
        /// </summary>
        public static Camera main => PlayerLoop.scene.Find(o => o.activeSelf && o.tag == "MainCamera")?.GetComponent<Camera>();

        /// <summary>The ray from the camera through a point of the view, 0..1 across and up.</summary>
        public Ray ViewportPointToRay(Vector3 position)
        {
            float half = MathF.Tan(fov * MathF.PI / 360);
            Vector3 direction = new Vector3((2 * position.x - 1) * half * Screen.width / Screen.height, (2 * position.y - 1) * half, 1);
            return new Ray(transform.position, transform.TransformDirection(direction));
        }
    }

    public static class Random
    {
        static System.Random source = new System.Random();

        public static int Range(int minInclusive, int maxExclusive)
        {
            return source.Next(minInclusive, maxExclusive);
        }
    }
}
