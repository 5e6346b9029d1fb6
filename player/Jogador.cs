// The host's part of the Unity engine, which can't run here: it registers the scenes (Cenas.cs),
// loads "Loading", then takes the player's typed commands from standard input, one a line,
// until the input ends or the game quits. README.md lists the commands.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Jogador
{
    public static void Main(string[] args)
    {
        // Passing "criacao" among the arguments turns on modoCriacao for every load of the Loading
        // scene.
        Cenas.Registra(args.Contains("criacao"));
        Motor.CarregaCena("Loading");
        string linha;
        // Stops when input ends or a script has quit the game, whichever comes first.
        while (!Motor.Encerrado && (linha = Console.ReadLine()) != null)
        {
            Executa(linha);
        }
    }

    public static void Executa(string linha)
    {
        // Text after '#' is dropped, then the rest is split on any whitespace with empty pieces
        // removed. "set VolMusic 0.5 # half" becomes ["set", "VolMusic", "0.5"], and blank or
        // comment-only lines do nothing.
        string[] p = linha.Split('#')[0].Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (p.Length == 0)
        {
            return;
        }
        // Any failure, such as a missing argument, a bad number or an unknown object, is printed
        // here and the next line is read as usual.
        try
        {
            switch (p[0])
            {
                case "frames":
                    // "frames n" runs up to n frames and stops early if the game quits during
                    // them.
                    for (int i = int.Parse(p[1]); i > 0 && !Motor.Encerrado; i--)
                    {
                        Motor.Quadro();
                    }
                    break;
                case "call": Chama(Acha(p[1]), p[2], p.Length > 3 ? p[3] : null); break;
                case "set": Acha(p[1]).GetComponent<Slider>().value = Numero(p[2]); break;
                // Unlike "down" and "up", which only change key state, "key" also runs one frame.
                case "key": Input.Toca(Tecla(p[1])); Motor.Quadro(); break;
                case "down": Input.Desce(Tecla(p[1])); break;
                case "up": Input.Sobe(Tecla(p[1])); break;
                case "mouse": Input.Rato(Numero(p[1]), Numero(p[2])); break;
                case "release": Input.SoltaRato(); break;
                case "show": Mostra(); break;
                default: Console.WriteLine("comando desconhecido: " + p[0]); break;
            }
        }
        catch (Exception e)
        {
            // Errors thrown by an invoked method come wrapped by reflection, so the inner
            // exception is printed when there is one.
            Console.WriteLine((e.InnerException ?? e).GetType().Name + ": " + (e.InnerException ?? e).Message);
        }
    }

    // O objeto ativo com esse nome.
    public static GameObject Acha(string nome)
    {
        // The first match in scene order wins. Inactive objects and prefabs, which are not in the
        // scene list, are never found.
        GameObject achado = Motor.Objetos.FirstOrDefault(o => o.name == nome && o.activeInHierarchy);
        if (achado == null)
        {
            throw new ArgumentException("nenhum objeto ativo se chama " + nome);
        }
        return achado;
    }

    // O que faz um botão da interface: o método público de um script do objeto, com o argumento convertido.
    static void Chama(GameObject objeto, string metodo, string argumento)
    {
        // GetComponentsInChildren also returns children's scripts, so the filter keeps only the
        // object's own. The first script that has a public method of that name is called.
        foreach (MonoBehaviour script in objeto.GetComponentsInChildren<MonoBehaviour>().Where(s => s.gameObject == objeto))
        {
            MethodInfo m = script.GetType().GetMethod(metodo);
            if (m == null)
            {
                continue;
            }
            // Only the first parameter's type is used to convert the text. A GameObject argument
            // is looked up by name among all scene objects, active or not, unlike Acha.
            Type tipo = m.GetParameters().Select(a => a.ParameterType).FirstOrDefault();
            // bool needs "true" or "false". Other types parse with the invariant culture, so "0.5"
            // works whatever the system locale.
            object valor = tipo == null ? null
                : tipo == typeof(GameObject) ? Motor.Objetos.First(o => o.name == argumento)
                : tipo == typeof(bool) ? bool.Parse(argumento)
                : Convert.ChangeType(argumento, tipo, CultureInfo.InvariantCulture);
            m.Invoke(script, tipo == null ? null : new[] { valor });
            return;
        }
        throw new ArgumentException(objeto.name + " não tem o método " + metodo);
    }

    static float Numero(string texto)
    {
        return float.Parse(texto, CultureInfo.InvariantCulture);
    }

    static KeyCode Tecla(string nome)
    {
        // Case-insensitive, so "space" and "Space" give the same key.
        return (KeyCode)Enum.Parse(typeof(KeyCode), nome, true);
    }

    // A tela em texto: a câmera, depois cada objeto ativo sob o seu pai, com a sua posição e o que mostra.
    static void Mostra()
    {
        Camera camera = Camera.main;
        // Prints "-" when there is no camera, as on a frame after a scene was cleared.
        Console.WriteLine("camera " + (camera == null ? "-" : camera.transform.position + " fundo " + camera.backgroundColor));
        // Only roots start the walk; the list is copied first, and children are printed by the
        // recursive overload.
        foreach (GameObject o in Motor.Objetos.Where(o => o.transform.parent == null).ToList())
        {
            Mostra(o, "");
        }
    }

    static void Mostra(GameObject o, string recuo)
    {
        // An inactive object is skipped together with its whole subtree.
        if (!o.activeSelf)
        {
            return;
        }
        string linha = recuo + o.name + " " + o.transform.position;
        Text texto = o.GetComponent<Text>();
        if (texto != null)
        {
            // The colour is printed only when it is not fully transparent.
            linha += " texto \"" + texto.text + "\"" + (texto.color.a > 0 ? " cor " + texto.color : "") + (texto.enabled ? "" : " (desligado)");
        }
        Image imagem = o.GetComponent<Image>();
        if (imagem != null)
        {
            linha += " imagem " + (imagem.sprite == null ? "-" : imagem.sprite.name) + (imagem.enabled ? "" : " (desligada)")
                + " fill " + imagem.fillAmount.ToString(CultureInfo.InvariantCulture) + (imagem.raycastTarget ? "" : " (sem cliques)");
        }
        Slider slider = o.GetComponent<Slider>();
        if (slider != null)
        {
            linha += " valor " + slider.value.ToString(CultureInfo.InvariantCulture);
        }
        AudioSource som = o.GetComponent<AudioSource>();
        if (som != null)
        {
            linha += " som " + (som.clip == null ? "-" : som.clip.name) + (som.isPlaying ? " a tocar" : " parado") + " volume " + som.volume.ToString(CultureInfo.InvariantCulture);
        }
        Console.WriteLine(linha);
        for (int i = 0; i < o.transform.childCount; i++)
        {
            Mostra(o.transform.GetChild(i).gameObject, recuo + "  ");
        }
    }
}
