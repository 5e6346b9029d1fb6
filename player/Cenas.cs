// The host's part of the Unity engine: the scenes "Loading", "Menu" and "Game", built in code with
// every field that the scripts read wired as in the editor, with the prefabs and the boards.
// No engine scene file is written; art is a blank placeholder (a Sprite with a name).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Cenas
{
    /// <summary>
    /// Three clips of 12, 14 and 10 seconds. A clip's length sets how many pieces its board gets
    /// (length − 3) and how high its WinPoint goes. Prefabs builds boards only for the first two
    /// clips, so the third has a menu entry but no board.
    /// </summary>
    public static readonly AudioClip[] Musicas = { new AudioClip("Aurora", 12), new AudioClip("Brisa", 14), new AudioClip("Cometa", 10) };
    /// <summary>
    /// Six lane x positions, one unit apart and centred on 0. Boards place piece k in lane k % 6,
    /// and Game builds "Pista1".."Pista6" at the same x values, so pieces and lanes line up.
    /// </summary>
    public static readonly float[] Pistas = { -2.5f, -1.5f, -0.5f, 0.5f, 1.5f, 2.5f };
    /// <summary>
    /// Built once in Prefabs and then taken out of the scene list by Motor.Prefab, so scene loads
    /// don't remove them. Marcador being non-null is what tells Registra they already exist.
    /// </summary>
    public static GameObject Marcador, Coracao, Caveira, Corrida, WinPoint, Particula;
    /// <summary>
    /// Index 0, 1 and 2 hold the boards for speeds 6, 8 and 10, which Menu wires as Easy, Normal
    /// and Hard. Each entry is a list with one board per song that has one.
    /// </summary>
    static List<GameObject>[] pranchas;

    public static void Registra(bool modoCriacao)
    {
        // Prefabs and boards are built only on the first call, so registering again reuses the
        // same objects instead of making a second set.
        if (Marcador == null)
        {
            Prefabs();
        }
        // The lambda captures modoCriacao, so every later load of "Loading" passes the same flag
        // to the Loading script.
        Motor.RegistraCena("Loading", () => Carregamento(modoCriacao));
        Motor.RegistraCena("Menu", Menu);
        Motor.RegistraCena("Game", Game);
    }

    static void Prefabs()
    {
        // NovaPeca sets exactly one type flag per prefab: normal, vida or cavera. These three must
        // exist before the boards are built below, because Prancha instantiates them.
        Marcador = NovaPeca("Peca", p => p.normal = true);
        Coracao = NovaPeca("Coracao", p => p.vida = true);
        Caveira = NovaPeca("Caveira", p => p.cavera = true);

        Corrida = Novo("PecaCorrida");
        Corrida.tag = "peca";
        Corrida.AddComponent<PecaCorrida>();
        Corrida.AddComponent<CircleCollider2D>().radius = 0.25f;
        // The line starts at the local origin and reaches (0, 1). Each board stretches it to its
        // own speed, so its length equals one second of travel.
        Novo("Linha", Corrida.transform).AddComponent<LineRenderer>().SetPosition(1, new Vector3(0, 1));
        Novo("Final", Corrida.transform, 0, 1);
        // "Cabeca" gets a 3D Collider of radius 0.4 so Physics.SphereCast can hit it. The
        // CircleCollider2D on the root serves the 2D trigger checks instead.
        Novo("Cabeca", Corrida.transform).AddComponent<Collider>().radius = 0.4f;

        WinPoint = Novo("WinPoint");
        WinPoint.tag = "WinPoint";
        // An 8-wide box spans x from −4 to 4, so it covers all six lanes (−2.5 to 2.5) whatever
        // lane a piece is in.
        WinPoint.AddComponent<BoxCollider2D>().size = new Vector2(8, 0.5f);
        Particula = Novo("p1");
        Particula.AddComponent<ParticleSystem>();
        Motor.Prefab(Corrida);
        Motor.Prefab(WinPoint);
        Motor.Prefab(Particula);

        // Runs last because Prancha instantiates Corrida, WinPoint and the piece prefabs. For
        // example, pranchas[2][1] is the board for "Brisa" at speed 10.
        pranchas = new[] { 6, 8, 10 }.Select(v => Musicas.Take(2).Select(m => Prancha(m, v)).ToList()).ToArray();
    }

    static GameObject NovaPeca(string nome, Action<Peca> tipo)
    {
        GameObject peca = Novo(nome);
        peca.tag = "peca";
        Peca p = peca.AddComponent<Peca>();
        tipo(p);
        p.fundoActive = new Sprite(nome + "Ativa");
        p.dobrada = new Sprite(nome + "Dobrada");
        peca.AddComponent<SpriteRenderer>().sprite = new Sprite(nome);
        peca.AddComponent<BoxCollider2D>().size = new Vector2(0.8f, 0.5f);
        Novo("alinhador", peca.transform);
        Novo("Clique", peca.transform).AddComponent<Collider>().radius = 0.4f;
        Motor.Prefab(peca);
        return peca;
    }

    // A prancha de uma música para a velocidade v: o StartPoint 6v acima da linha de toque, uma peça por
    // segundo nas pistas em volta (uma delas um coração), uma caveira no Hard, uma peça corrida de um
    // segundo e o WinPoint no fim da música.
    static GameObject Prancha(AudioClip musica, int v)
    {
        // The board starts as a scene object so its children can be parented to it. Motor.Prefab
        // at the end removes it and its children from the scene.
        GameObject prancha = new GameObject(musica.name);
        // The board scrolls v units per second, so the StartPoint sits six seconds of travel above
        // the origin; for v = 8 that is y = 48.
        float inicio = 6 * v;
        GameObject start = Poe(WinPoint, prancha, 0, inicio);
        start.tag = "StartPoint";
        start.name = "StartPoint";
        // For "Aurora" (12 s) this gives 9 pieces, at k = 1..9.
        int pecas = (int)musica.length - 3;
        for (int k = 1; k <= pecas; k++)
        {
            // Piece k lands in lane k % 6 at y = inicio + k·v, one second apart. With v = 6 on
            // "Aurora", k = 1 sits at (−1.5, 42) and k = 4, the heart, at (1.5, 60).
            Poe(k == 4 ? Coracao : Marcador, prancha, Pistas[k % 6], inicio + k * v);
        }
        if (v == 10)
        {
            // Only the speed-10 board gets the skull. It goes in the first lane half a second
            // after piece 1: y = 60 + 15 = 75, between piece 1 at 70 and piece 2 at 80.
            Poe(Caveira, prancha, Pistas[0], inicio + 1.5f * v);
        }
        // The held piece follows the last ordinary one. For "Aurora", pecas + 1 = 10 gives lane 10
        // % 6 = 4 (x = 1.5) at y = inicio + 10v.
        GameObject corrida = Poe(Corrida, prancha, Pistas[(pecas + 1) % 6], inicio + (pecas + 1) * v);
        // "Final" and the line's far end are both moved to v, so the held piece lasts one second
        // at this speed. Find relies on the child names given in Prefabs.
        corrida.transform.Find("Final").localPosition = new Vector3(0, v);
        corrida.transform.Find("Linha").GetComponent<LineRenderer>().SetPosition(1, new Vector3(0, v));
        // The WinPoint sits at the song's full length. For v = 6 on "Aurora" that is 36 + 12·6 =
        // 108, one second after the held piece ends at 36 + 11·6.
        Poe(WinPoint, prancha, 0, inicio + musica.length * v);
        Motor.Prefab(prancha);
        return prancha;
    }

    static GameObject Poe(GameObject prefab, GameObject prancha, float x, float y)
    {
        // Poe places a copy of the prefab at (x, y) relative to the board. x is a lane value and y
        // a time converted to distance.
        GameObject o = Object.Instantiate(prefab);
        o.transform.SetParent(prancha.transform);
        o.transform.localPosition = new Vector3(x, y);
        return o;
    }

    static void Carregamento(bool modoCriacao)
    {
        // Every scene builder makes its own camera, because CarregaCena removes all objects of the
        // previous scene.
        NovaCamera();
        GameObject tela = Novo("Loading");
        Loading loading = tela.AddComponent<Loading>();
        loading.modoCriacao = modoCriacao;
        loading.loadingBar = Imagem("Barra", tela.transform);
        loading.progressoTxt = Texto("Progresso", tela.transform);
        // Both stores live as root objects of the Loading scene, not as children of the loading
        // screen.
        Novo("LojaIAP").AddComponent<LojaIAP>();
        Novo("AdControler").AddComponent<AdControler>();
    }

    static void Menu()
    {
        NovaCamera();
        GameObject menu = Novo("Menu");
        Memu memu = menu.AddComponent<Memu>();
        AudioSource efeito = menu.AddComponent<AudioSource>();
        efeito.clip = new AudioClip("Clique", 0.2f);
        // "Dificuldade" is left empty; it is used only as the first entry of memu.abas.
        GameObject dificuldade = Novo("Dificuldade", menu.transform);

        GameObject songs = Novo("Songs", menu.transform);
        SongsGameplay lista = songs.AddComponent<SongsGameplay>();
        lista.containers = songs.transform;
        lista.memu = memu;
        lista.pranchasEasy = pranchas[0];
        lista.pranchasNormal = pranchas[1];
        lista.pranchasHard = pranchas[2];
        lista.musicContainers = new List<MusicContainer>();
        Sprite selecionada = new Sprite("MusicaSelecionada"), normal = new Sprite("Musica");
        // Every song, including the one without a board, gets a container. Containers are stacked
        // one unit apart downward (y = −i) under "Songs".
        for (int i = 0; i < Musicas.Length; i++)
        {
            GameObject container = Novo(Musicas[i].name, songs.transform, 0, -i);
            MusicContainer musica = container.AddComponent<MusicContainer>();
            container.AddComponent<Image>().sprite = normal;
            musica.musica = Musicas[i];
            // The selected sprite comes first and the normal one second. The container's own Image
            // starts on the normal one.
            musica.img = new[] { selecionada, normal };
            musica.cadiado = Imagem("Cadeado", container.transform);
            musica.nome = Texto("Nome", container.transform);
            musica.porecentTxt = Texto("Porcento", container.transform);
            musica.scoreTxt = Texto("Pontos", container.transform);
        }

        GameObject opcoes = Novo("Opcoes", menu.transform, 20, 0);
        Options options = opcoes.AddComponent<Options>();
        options.VolMusic = Novo("VolMusic", opcoes.transform).AddComponent<Slider>();
        options.VolGame = Novo("VolGame", opcoes.transform).AddComponent<Slider>();
        options.Contraste = Novo("Contraste", opcoes.transform).AddComponent<Slider>();
        options.fpsSlider = Novo("Fps", opcoes.transform).AddComponent<Slider>();
        options.fpsTxt = Texto("FpsTxt", opcoes.transform);
        // Memu and Options share one preview AudioSource. Its object "Previa" is a root, not a
        // child of "Menu".
        memu.caixaDeSom = options.caixaDeSom = Novo("Previa").AddComponent<AudioSource>();
        options.caixaDeSomEfects = efeito;

        lista.quadro = Novo("Aviso", menu.transform);
        Texto("Text", Novo("PainelMS", lista.quadro.transform).transform);
        // The notice panel is deactivated after its child is built. Jogador.Acha skips inactive
        // objects, so "Aviso" can't be addressed until a script activates it.
        lista.quadro.SetActive(false);
        memu.btnGo = Novo("Go", menu.transform);
        memu.btnBuy = Novo("Buy", menu.transform);
        memu.btnBuy.AddComponent<Image>().sprite = new Sprite("Comprar");
        memu.abas = new[] { dificuldade, songs };
        memu.btns = new[] { memu.btnBuy };
        memu.abaOptions = opcoes;
        memu.pratileiraMusicas = songs.transform;
    }

    static void Game()
    {
        // "Toque", the lane markers and the three zones are children of the camera, so they keep
        // their place on screen however the camera moves.
        GameObject camera = NovaCamera();
        GameObject toque = Novo("Toque", camera.transform);
        InputGame input = toque.AddComponent<InputGame>();
        AudioSource efeitos = toque.AddComponent<AudioSource>();
        input.efects = new[] { new AudioClip("Erro", 0.3f), new AudioClip("Acerto", 0.3f) };
        toque.AddComponent<CircleCollider2D>().radius = 0.1f;
        input.boxChit = toque.AddComponent<BoxCollider2D>();
        // Disabled at the start, so Motor's trigger pass ignores this box until a script enables
        // it.
        input.boxChit.enabled = false;
        input.bolinha = new[] { Cursor("Cursor1", toque), Cursor("Cursor2", toque) };
        input.particulaAcerta = Particulas("Acerto", toque);
        input.particulaErra = Particulas("Erro", toque);
        // The held-piece particle is the prefab itself, not a copy in this scene.
        input.particulaCorrida = Particula;
        GameObject pistas = Novo("Pistas", camera.transform);
        // Gives "Pista1".."Pista6" at the six lane x values and y = 0. CriadorPrancha receives
        // these as posSet.
        Transform[] posSet = Pistas.Select((x, i) => Novo("Pista" + (i + 1), pistas.transform, x, 0).transform).ToArray();
        // Three 8×1 trigger zones at y = 1.5, 0 and −2 relative to the camera, tagged so scripts
        // can tell which one a piece entered.
        Zona("Ativador", "ativador", camera, 1.5f);
        Zona("Dobro", "2x", camera, 0);
        Zona("Erro", "miss", camera, -2);

        GameObject pranchaGo = Novo("Prancha");
        GameObject tabuleiro = Novo("Tabuleiro", pranchaGo.transform);
        // InputGame's pivo and CriadorPrancha's pranch are the same "Tabuleiro" child of
        // "Prancha".
        input.pivo = tabuleiro.transform;
        Prancha prancha = pranchaGo.AddComponent<Prancha>();
        // This single AudioSource plays the song for Prancha, is paused by UIGamePlay, and gets
        // its volume from AplicaStatcProperts.
        AudioSource musica = pranchaGo.AddComponent<AudioSource>();
        prancha.caixaDeSomGame = musica;
        prancha.cam = camera.transform;

        GameObject ui = Novo("UIGamePlay");
        UIGamePlay uiGame = ui.AddComponent<UIGamePlay>();
        uiGame.CaixaDeMusica = musica;
        GameObject jogo = Novo("Jogo", ui.transform), perdeu = Novo("Perdeu", ui.transform), resultado = Novo("Resultado", ui.transform);
        uiGame.abas = new[] { jogo, perdeu, resultado };
        // Only "Jogo" starts active. The order of abas matters: UIGamePlay.Lose shows abas[1],
        // which is "Perdeu".
        perdeu.SetActive(false);
        resultado.SetActive(false);
        prancha.tempDeleyTxt = Texto("Contagem", jogo.transform);
        prancha.musicName = Texto("NomeMusica", jogo.transform);

        GameProperts gameProperts = Novo("GameProperts").AddComponent<GameProperts>();
        gameProperts.prancha = pranchaGo;
        gameProperts.uIGame = uiGame;
        gameProperts.scoretxt = Texto("Pontos", jogo.transform);
        gameProperts.comboTxt = Texto("Combo", jogo.transform);
        gameProperts.porcentDinamicoTxt = Texto("Porcento", jogo.transform);
        gameProperts.LifeSlider = Novo("Vida", jogo.transform).AddComponent<Slider>();
        // This text sits under "Resultado", so it stays hidden until that panel is shown.
        gameProperts.procentSongTxT = Texto("PorcentoFinal", resultado.transform);

        AplicaStatcProperts aplica = Novo("AplicaStatcProperts").AddComponent<AplicaStatcProperts>();
        aplica.CaixaDeSom = musica;
        aplica.CaixaDeSomEfect = efeitos;

        CriadorPrancha criador = Novo("CriadorPrancha").AddComponent<CriadorPrancha>();
        criador.marcador = Marcador;
        criador.coracao = Coracao;
        criador.caveira = Caveira;
        criador.pecaCorrida = Corrida;
        criador.WinPoint = WinPoint;
        criador.pranch = tabuleiro;
        criador.posSet = posSet;
    }

    static GameObject Novo(string nome, Transform pai = null, float x = 0, float y = 0)
    {
        GameObject o = new GameObject(nome);
        // With no parent given, the object becomes a scene root. The position set next is local,
        // so it is relative to the parent when there is one.
        o.transform.SetParent(pai);
        o.transform.localPosition = new Vector3(x, y);
        return o;
    }

    static GameObject NovaCamera()
    {
        GameObject camera = Novo("Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        // z = −10 keeps the camera in front of the board. The stub's ScreenPointToRay starts rays
        // at this z.
        camera.transform.localPosition = new Vector3(0, 0, -10);
        return camera;
    }

    static Text Texto(string nome, Transform pai)
    {
        return Novo(nome, pai).AddComponent<Text>();
    }

    static Image Imagem(string nome, Transform pai)
    {
        Image imagem = Novo(nome, pai).AddComponent<Image>();
        // The placeholder sprite takes the object's name.
        imagem.sprite = new Sprite(nome);
        return imagem;
    }

    static GameObject Cursor(string nome, GameObject toque)
    {
        GameObject cursor = Novo(nome, toque.transform);
        Novo("Ponto", cursor.transform);
        Novo("Rastro", cursor.transform).AddComponent<ParticleSystem>();
        return cursor;
    }

    static GameObject[] Particulas(string nome, GameObject toque)
    {
        // Builds three particle children named nome1, nome2 and nome3 under "Toque".
        return Enumerable.Range(1, 3).Select(i => Novo(nome + i, toque.transform)).Select(p => { p.AddComponent<ParticleSystem>(); return p; }).ToArray();
    }

    static void Zona(string nome, string tag, GameObject camera, float y)
    {
        GameObject zona = Novo(nome, camera.transform, 0, y);
        zona.tag = tag;
        zona.AddComponent<BoxCollider2D>().size = new Vector2(8, 1);
    }
}
