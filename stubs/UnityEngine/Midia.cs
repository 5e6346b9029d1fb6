// Stand-in for the Unity engine (UnityEngine), written for this project: no Unity runs here.
// Audio, sprites, lines and particles hold their state and play no sound and draw nothing;
// the playing time of an AudioSource advances with Time.deltaTime and stops at the clip's end.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length;
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public class AudioSource : Behaviour
    {
        AudioClip som;
        bool tocando, pausado;
        float tempo;
        public float volume = 1;

        public AudioClip clip
        {
            get { return som; }
            set { if (value != som) Stop(); som = value; }
        }
        public bool isPlaying { get { return tocando && !pausado; } }

        public void Play() { if (som != null) { tocando = true; pausado = false; tempo = 0; } }
        public void Stop() { tocando = false; pausado = false; tempo = 0; }
        public void Pause() { pausado = tocando; }
        public void UnPause() { pausado = false; }

        internal void Avanca(float passo)
        {
            if (!isPlaying) return;
            tempo += passo;
            if (tempo >= som.length) Stop();
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class LineRenderer : Component
    {
        Vector3 inicio, fim;
        public void SetPosition(int indice, Vector3 posicao) { if (indice == 0) inicio = posicao; else fim = posicao; }
        public Vector3 GetPosition(int indice) { return indice == 0 ? inicio : fim; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class AsyncOperation
    {
        internal string cena;
        internal int quadros;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }
}
