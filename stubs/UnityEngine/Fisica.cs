// Stand-in for the Unity engine (UnityEngine), written for this project: no Unity runs here.
// Camera, sphere casts against 3D colliders and 2D trigger colliders, plain: x and y only,
// no rotation or scale, boxes for overlaps. Motor.cs sends the trigger messages.
using System;
using System.Linq;

namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    // Um ponto (x, y) da tela é o ponto (x, y) do mundo somado à posição da câmera.
    public class Camera : Behaviour
    {
        public Color backgroundColor;
        public static Camera main { get { return FindObjectOfType<Camera>(); } }
        public Vector3 ScreenToWorldPoint(Vector3 p) { return new Vector3(transform.position.x + p.x, transform.position.y + p.y, p.z); }
        public Ray ScreenPointToRay(Vector3 p) { return new Ray(new Vector3(transform.position.x + p.x, transform.position.y + p.y, transform.position.z), new Vector3(0, 0, 1)); }
    }

    public class Collider : Component
    {
        public float radius = 0.5f;
    }

    public static class Physics
    {
        // O colisor 3D ativo mais perto do raio, entre os que ficam a menos de radius + o seu raio.
        public static bool SphereCast(Ray ray, float radius, out RaycastHit hit)
        {
            hit = new RaycastHit();
            hit.collider = Motor.Componentes<Collider>()
                .Where(c => Vector2.Distance(c.transform.position, ray.origin) <= radius + c.radius)
                .OrderBy(c => Vector2.Distance(c.transform.position, ray.origin)).FirstOrDefault();
            return hit.collider != null;
        }
    }

    public abstract class Collider2D : Behaviour
    {
        public Vector2 offset;
        internal abstract Vector2 Metade { get; }

        internal bool Sobrepoe(Collider2D outro)
        {
            Vector3 a = transform.position, b = outro.transform.position;
            return Math.Abs(a.x + offset.x - b.x - outro.offset.x) < Metade.x + outro.Metade.x
                && Math.Abs(a.y + offset.y - b.y - outro.offset.y) < Metade.y + outro.Metade.y;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 Metade { get { return new Vector2(size.x / 2, size.y / 2); } }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override Vector2 Metade { get { return new Vector2(radius, radius); } }
    }
}
