// Stand-in for the Unity engine's player loop, written for this project: no Unity runs here.
// A frame: scene loading, input, Awake, Start, Update, coroutines, audio time, 2D triggers, Destroy.
// The player (player/) registers a builder for each scene, loads the first and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Motor
    {
        internal static List<GameObject> objetos = new List<GameObject>();
        internal static List<GameObject> aDestruir = new List<GameObject>();
        internal static List<Tuple<MonoBehaviour, IEnumerator>> rotinas = new List<Tuple<MonoBehaviour, IEnumerator>>();
        internal static List<Action> fimDoQuadro = new List<Action>();
        internal static AsyncOperation carregando;
        static HashSet<Tuple<Collider2D, Collider2D>> contatos = new HashSet<Tuple<Collider2D, Collider2D>>();
        static Dictionary<string, Action> cenas = new Dictionary<string, Action>();

        // Application.Quit foi chamado.
        public static bool Encerrado;

        public static void RegistraCena(string nome, Action construtor) { cenas[nome] = construtor; }

        // Os objetos da cena, ativos ou não.
        public static IEnumerable<GameObject> Objetos { get { return objetos; } }
        // Os componentes de tipo T nos objetos ativos da cena.
        internal static List<T> Componentes<T>() { return objetos.Where(o => o.activeInHierarchy).SelectMany(o => o.componentes).OfType<T>().ToList(); }

        // Tira da cena um objeto e os seus filhos: fica como um prefab, que só serve para Instantiate.
        public static void Prefab(GameObject prefab)
        {
            foreach (Transform f in prefab.transform.filhos) Prefab(f.gameObject);
            objetos.Remove(prefab);
        }

        // Destrói o que não foi guardado por DontDestroyOnLoad e constrói a cena.
        public static void CarregaCena(string nome)
        {
            Existe(nome);
            foreach (GameObject o in objetos.ToList())
            {
                if (!Raiz(o).manter) Remove(o);
            }
            cenas[nome]();
        }

        internal static void Existe(string nome)
        {
            if (!cenas.ContainsKey(nome)) throw new ArgumentException("Scene '" + nome + "' couldn't be loaded because it has not been added to the build settings");
        }

        // Volta ao estado de um programa novo, sem cena.
        public static void Reinicia()
        {
            foreach (GameObject o in objetos.ToList()) Remove(o);
            aDestruir.Clear(); rotinas.Clear(); fimDoQuadro.Clear(); contatos.Clear();
            carregando = null;
            Encerrado = false;
            Time.timeScale = 1;
            Application.targetFrameRate = 0;
            Input.Reinicia();
            Random.gerador = new System.Random(0);
        }

        public static void Quadro()
        {
            Carrega();
            Input.ProximoQuadro();
            foreach (MonoBehaviour s in Componentes<MonoBehaviour>())
            {
                // In this stub Awake runs at the start of the next frame for any script not yet
                // awake, unlike Unity, which calls Awake as soon as an active object is created or
                // loaded.
                if (!s.acordado && s.gameObject.activeInHierarchy) { s.acordado = true; Chama(s, "Awake"); }
            }
            foreach (MonoBehaviour s in Componentes<MonoBehaviour>())
            {
                if (!s.iniciado && s.acordado && s.enabled && s.gameObject.activeInHierarchy) { s.iniciado = true; Chama(s, "Start"); }
            }
            foreach (MonoBehaviour s in Componentes<MonoBehaviour>())
            {
                if (s.iniciado && s.enabled && s.gameObject.activeInHierarchy) Chama(s, "Update");
            }
            foreach (Tuple<MonoBehaviour, IEnumerator> r in rotinas.ToList())
            {
                // Here each coroutine moves one step per frame whatever it yields, unlike Unity,
                // which honours WaitForSeconds and the like. A coroutine on an inactive object is
                // kept and resumes later, where Unity stops it.
                if (r.Item1 == null || (r.Item1.gameObject.activeInHierarchy && !Passo(r.Item1, r.Item2))) rotinas.Remove(r);
            }
            foreach (AudioSource a in Componentes<AudioSource>()) a.Avanca(Time.deltaTime);
            Contatos();
            foreach (Action depois in fimDoQuadro.ToList()) { fimDoQuadro.Remove(depois); depois(); }
            foreach (GameObject o in aDestruir.ToList()) Remove(o);
            aDestruir.Clear();
        }

        static void Carrega()
        {
            if (carregando == null) return;
            carregando.progress = 0.9f;
            if (++carregando.quadros < 3) return;
            AsyncOperation feito = carregando;
            carregando = null;
            CarregaCena(feito.cena);
            feito.progress = 1;
            feito.isDone = true;
        }

        static GameObject Raiz(GameObject o) { return o.transform.parent == null ? o : Raiz(o.transform.parent.gameObject); }

        static void Remove(GameObject o)
        {
            foreach (Transform t in o.transform.filhos.ToList()) Remove(t.gameObject);
            if (o.transform.parent != null) o.transform.SetParent(null);
            o.destruido = true;
            objetos.Remove(o);
        }

        // Um erro num script é escrito e o quadro segue, como na Unity.
        static void Chama(MonoBehaviour s, string metodo, params object[] argumentos)
        {
            MethodInfo m = s.GetType().GetMethod(metodo, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return;
            try { m.Invoke(s, argumentos.Length == 0 ? null : argumentos); }
            catch (TargetInvocationException e) { Erro(e.InnerException, s.GetType().Name + "." + metodo); }
        }

        internal static bool Passo(MonoBehaviour dono, IEnumerator rotina)
        {
            try { return rotina.MoveNext(); }
            catch (Exception e) { Erro(e, dono.GetType().Name); return false; }
        }

        static void Erro(Exception e, string onde)
        {
            Console.WriteLine(e.GetType().Name + ": " + e.Message + " (" + onde + ")");
        }

        // Cada par de colisores 2D ativos que passa a sobrepor-se recebe OnTriggerEnter2D; que deixa de se sobrepor, OnTriggerExit2D.
        static void Contatos()
        {
            List<Collider2D> colisores = Componentes<Collider2D>().Where(c => c.enabled).OrderBy(c => c.id).ToList();
            HashSet<Tuple<Collider2D, Collider2D>> agora = new HashSet<Tuple<Collider2D, Collider2D>>();
            for (int i = 0; i < colisores.Count; i++)
            {
                for (int j = i + 1; j < colisores.Count; j++)
                {
                    Collider2D a = colisores[i], b = colisores[j];
                    // Any two enabled 2D colliders on different objects that overlap get trigger
                    // messages in this stub, unlike Unity, which needs a trigger collider and a
                    // Rigidbody2D in the pair.
                    if (a.gameObject != b.gameObject && a.Sobrepoe(b)) agora.Add(Tuple.Create(a, b));
                }
            }
            foreach (Tuple<Collider2D, Collider2D> par in agora.Where(p => !contatos.Contains(p)).ToList()) Avisa(par, "OnTriggerEnter2D");
            foreach (Tuple<Collider2D, Collider2D> par in contatos.Where(p => !agora.Contains(p) && p.Item1 != null && p.Item2 != null).ToList()) Avisa(par, "OnTriggerExit2D");
            contatos = agora;
        }

        static void Avisa(Tuple<Collider2D, Collider2D> par, string metodo)
        {
            foreach (MonoBehaviour s in par.Item1.gameObject.componentes.OfType<MonoBehaviour>().ToList()) Chama(s, metodo, par.Item2);
            foreach (MonoBehaviour s in par.Item2.gameObject.componentes.OfType<MonoBehaviour>().ToList()) Chama(s, metodo, par.Item1);
        }

        // Cópia funda: a raiz chama-se "X(Clone)"; os campos dos componentes são copiados e as referências
        // a objetos da própria hierarquia passam a apontar para as cópias.
        internal static GameObject Clona(GameObject original)
        {
            Dictionary<Object, Object> copias = new Dictionary<Object, Object>();
            GameObject copia = Copia(original, null, copias);
            copia.name = original.name + "(Clone)";
            foreach (Component c in copias.Values.OfType<Component>())
            {
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        Object valor = f.GetValue(c) as Object;
                        if ((object)valor != null && copias.ContainsKey(valor)) f.SetValue(c, copias[valor]);
                    }
                }
            }
            return copia;
        }

        static GameObject Copia(GameObject original, Transform pai, Dictionary<Object, Object> copias)
        {
            GameObject copia = new GameObject(original.name);
            copia.tag = original.tag;
            copia.ativo = original.ativo;
            copia.transform.SetParent(pai);
            copia.transform.localPosition = original.transform.localPosition;
            copias[original] = copia;
            copias[original.transform] = copia.transform;
            foreach (Component c in original.componentes.Where(c => !(c is Transform)))
            {
                Component novo = c.Copia();
                novo.gameObject = copia;
                if (novo is MonoBehaviour) { ((MonoBehaviour)novo).acordado = false; ((MonoBehaviour)novo).iniciado = false; }
                copia.componentes.Add(novo);
                copias[c] = novo;
            }
            foreach (Transform f in original.transform.filhos) Copia(f.gameObject, copia.transform, copias);
            return copia;
        }
    }
}
