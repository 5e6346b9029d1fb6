// Stand-in for the Unity engine (UnityEngine), written for this project: no Unity runs here.
// Objects, components and their hierarchy: only the members that the scripts in src/ call,
// plus what the player (player/) needs to drive them. Motor.cs runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int contador;
        internal int id = NovoId();
        public string name;
        internal bool destruido;

        internal static int NovoId() { return ++contador; }
        internal virtual bool Morto { get { return destruido; } }

        // Como na Unity: um objeto destruído é igual a null e é falso.
        public static bool operator ==(Object a, Object b)
        {
            bool aNulo = (object)a == null || a.Morto, bNulo = (object)b == null || b.Morto;
            if (aNulo || bNulo) return aNulo && bNulo;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return id; }

        public static GameObject Instantiate(GameObject original) { return Motor.Clona(original); }
        /// <summary>
        /// Takes only a GameObject here, unlike Unity, whose Destroy also takes a single component
        /// or any other Object; this stub only queues it.
        /// </summary>
        public static void Destroy(GameObject o) { Motor.aDestruir.Add(o); }
        public static void DontDestroyOnLoad(GameObject o) { o.manter = true; }
        public static void print(object mensagem) { Debug.Log(mensagem); }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Motor.Componentes<T>().FirstOrDefault();
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> componentes = new List<Component>();
        internal bool ativo = true, manter;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Motor.objetos.Add(this);
        }

        public bool activeSelf { get { return ativo; } }
        public bool activeInHierarchy { get { return ativo && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        /// <summary>
        /// Only sets the flag here, whereas Unity also calls OnEnable or OnDisable on the object's
        /// scripts.
        /// </summary>
        public void SetActive(bool valor) { ativo = valor; }
        public bool CompareTag(string t) { return tag == t; }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            componentes.Add(c);
            return c;
        }
        public T GetComponent<T>() { return componentes.OfType<T>().FirstOrDefault(); }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            List<T> achados = new List<T>();
            Junta(achados);
            return achados.ToArray();
        }
        void Junta<T>(List<T> achados)
        {
            if (!ativo) return;
            achados.AddRange(componentes.OfType<T>());
            foreach (Transform f in transform.filhos) f.gameObject.Junta(achados);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        internal override bool Morto { get { return gameObject.Morto; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
        public bool CompareTag(string t) { return gameObject.CompareTag(t); }
        internal Component Copia()
        {
            Component copia = (Component)MemberwiseClone();
            copia.id = NovoId();
            return copia;
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field here: switching it calls no OnEnable or OnDisable, as Unity does.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool acordado, iniciado;

        // O primeiro passo corre já; os outros, um por quadro.
        public void StartCoroutine(IEnumerator rotina)
        {
            // Returns nothing here, unlike Unity, whose StartCoroutine returns a Coroutine that
            // StopCoroutine can take.
            if (Motor.Passo(this, rotina)) Motor.rotinas.Add(Tuple.Create(this, rotina));
        }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        Transform pai;
        internal List<Transform> filhos = new List<Transform>();

        public Transform parent { get { return pai; } }
        public Vector3 position
        {
            get { return pai == null ? localPosition : pai.position + localPosition; }
            set { localPosition = pai == null ? value : value - pai.position; }
        }
        public int childCount { get { return filhos.Count; } }
        public Transform GetChild(int indice) { return filhos[indice]; }
        /// <summary>
        /// Matches only a direct child's exact name, unlike Unity, where a name with slashes walks
        /// down a path of children.
        /// </summary>
        public Transform Find(string nome) { return filhos.FirstOrDefault(f => f.gameObject.name == nome); }

        public void SetParent(Transform novo)
        {
            Vector3 mundo = position;
            if ((object)pai != null) pai.filhos.Remove(this);
            pai = novo;
            if ((object)novo != null) novo.filhos.Add(this);
            position = mundo;
        }
    }
}
