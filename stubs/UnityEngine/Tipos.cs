// Stand-in for the Unity engine (UnityEngine), written for this project: no Unity runs here.
// Vectors, colours, sprites, time, random numbers, the log, the application and the input:
// only what the scripts in src/ call, plus what the player (player/) sets between frames.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static float Distance(Vector2 a, Vector2 b) { return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y)); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y) : this(x, y, 0) { }
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        /// <summary>
        /// Shows only x and y, with at most two decimals, unlike Unity, whose Vector3 text also
        /// shows z.
        /// </summary>
        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##})", x, y); }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; a = 1; }
        public static Color yellow { get { return new Color(1, 1, 0); } }
        public static Color green { get { return new Color(0, 1, 0); } }
        /// <summary>
        /// Shows r, g and b only; Unity's Color text also shows alpha.
        /// </summary>
        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", r, g, b); }
    }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    // Passos fixos, sem relógio: cada quadro dura timeScale / targetFrameRate (30 quando não há), e os jogos repetem-se iguais.
    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get { return timeScale / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30); } }
    }

    public static class Random
    {
        /// <summary>
        /// Seeded with 0, so each run draws the same numbers, unlike Unity, whose generator starts
        /// from a varying seed.
        /// </summary>
        internal static System.Random gerador = new System.Random(0);
        public static int Range(int min, int max) { return gerador.Next(min, max); }
    }

    public static class Debug
    {
        public static void Log(object mensagem) { Console.WriteLine(mensagem); }
    }

    public enum RuntimePlatform { Android, LinuxPlayer }
    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        static string pasta;
        public static int targetFrameRate;
        /// <summary>
        /// Always LinuxPlayer here, whichever machine runs the code.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        // Ligada; um teste desliga-a para abrir o jogo sem rede.
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        // Uma pasta desta máquina, criada quando falta; os testes apontam-na para uma pasta temporária.
        public static string persistentDataPath
        {
            get
            {
                string caminho = pasta ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Pranchas");
                Directory.CreateDirectory(caminho);
                return caminho;
            }
            set { pasta = value; }
        }

        /// <summary>
        /// Only sets Motor.Encerrado here, whereas a Unity player closes the application.
        /// </summary>
        public static void Quit() { Motor.Encerrado = true; }
    }

    public enum KeyCode { Q, W, E, R, T, Y, I, O, P, Space, Escape, Delete }

    public struct Touch
    {
        public Vector2 position;
    }

    // O teclado e o rato, que o jogador muda entre os quadros.
    public static class Input
    {
        static HashSet<KeyCode> seguras = new HashSet<KeyCode>(), descidas = new HashSet<KeyCode>(), subidas = new HashSet<KeyCode>();
        static HashSet<KeyCode> aDescer = new HashSet<KeyCode>(), aSubir = new HashSet<KeyCode>(), soltarDepois = new HashSet<KeyCode>();
        static bool botao;
        public static Vector3 mousePosition;
        public static int touchCount { get { return 0; } }

        public static bool GetKeyDown(KeyCode k) { return descidas.Contains(k); }
        public static bool GetKey(KeyCode k) { return seguras.Contains(k); }
        public static bool GetKeyUp(KeyCode k) { return subidas.Contains(k); }
        /// <summary>
        /// Only button 0 is tracked here, so the right and middle buttons always read false, unlike
        /// Unity.
        /// </summary>
        public static bool GetMouseButton(int b) { return b == 0 && botao; }
        public static Touch GetTouch(int indice) { throw new ArgumentException("Index out of bounds."); }

        // Desce no próximo quadro e sobe no seguinte.
        public static void Toca(KeyCode k) { aDescer.Add(k); soltarDepois.Add(k); }
        public static void Desce(KeyCode k) { aDescer.Add(k); }
        public static void Sobe(KeyCode k) { aSubir.Add(k); }
        public static void Rato(float x, float y) { botao = true; mousePosition = new Vector3(x, y, 0); }
        public static void SoltaRato() { botao = false; }

        internal static void ProximoQuadro()
        {
            descidas = new HashSet<KeyCode>(aDescer);
            subidas = new HashSet<KeyCode>(aSubir);
            aDescer.Clear();
            aSubir.Clear();
            seguras.UnionWith(descidas);
            seguras.ExceptWith(subidas);
            foreach (KeyCode k in descidas.Where(soltarDepois.Remove)) aSubir.Add(k);
        }

        internal static void Reinicia()
        {
            foreach (HashSet<KeyCode> h in new[] { seguras, descidas, subidas, aDescer, aSubir, soltarDepois }) h.Clear();
            botao = false;
        }
    }
}
