/*
 * Checks the creation mode, where the scenes come from Cenas.Registra(true): in a song's board,
 * each key press adds a piece in that key's lane, and a held key adds a long piece. A WinPoint
 * appears once enough frames pass, and on Hard the pieces flagged cavera avoid the pressed lane.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class Criacao : Jogo
{
    public Criacao() : base(true) { }

    /// <summary>
    /// The first StarteSong call picks Cometa and the second opens its board, as in Jogo.AbreJogo;
    /// 190 frames then pass before the board is returned.
    /// </summary>
    static Transform AbreCriacao(string dificuldade)
    {
        Digita("frames 4");
        Lista(dificuldade);
        Assert.False(Jogador.Acha("Cometa").GetComponent<MusicContainer>().cadiado.enabled);
        Assert.DoesNotContain(Motor.Objetos, o => o.activeInHierarchy && (o.name == "Aurora" || o.name == "Brisa"));
        Digita("call Cometa StarteSong", "call Cometa StarteSong", "frames 190");
        return Jogador.Acha("Cometa").transform;
    }

    [Fact]
    public void TeclasGravamPecasNasPistasUmaPecaCorridaEOWinPointNoFim()
    {
        Transform prancha = AbreCriacao("Easy");
        Assert.NotNull(prancha.Find("StartPoint(Clone)"));
        // Q, O and E land in lanes 0, 4 and 2, in that order; E, held for 20 frames, gives the
        // single PecaCorrida, whose Final child ends more than 2 units above it.
        Digita("key Q", "frames 5", "key O", "frames 5", "down E", "frames 20", "up E", "frames 1");
        float[] pistas = prancha.GetComponentsInChildren<Peca>().Select(p => p.transform.position.x).ToArray();
        Assert.Equal(new[] { Cenas.Pistas[0], Cenas.Pistas[4], Cenas.Pistas[2] }, pistas);
        Transform corrida = prancha.GetComponentsInChildren<PecaCorrida>().Single().transform;
        Assert.Equal(Cenas.Pistas[2], corrida.position.x);
        Assert.True(corrida.Find("Final").position.y > corrida.position.y + 2);
        Assert.Null(prancha.Find("WinPoint(Clone)"));

        // Peças seguidas na mesma pista: a do meio toca a segunda depois de perder o alinhador na primeira.
        TextWriter saida = System.Console.Out;
        // Console output is captured for these three presses so that any exception text written
        // there fails the test; Out is restored before the check.
        StringWriter erros = new StringWriter();
        System.Console.SetOut(erros);
        Digita("key W", "frames 1", "key W", "frames 1", "key W", "frames 1");
        System.Console.SetOut(saida);
        Assert.DoesNotContain("Exception", erros.ToString());

        Digita("frames 300");
        Assert.NotNull(prancha.Find("WinPoint(Clone)"));
        Digita("key Space", "frames 6");
        Assert.NotNull(Object.FindObjectOfType<CriadorPrancha>());
    }

    [Fact]
    public void NoHardACaveiraNuncaCaiNaPistaTocada()
    {
        Transform prancha = AbreCriacao("Hard");
        // Forty Q presses, 3 frames apart, must give some cavera pieces, and none in lane 0, which
        // is Q's lane.
        for (int i = 0; i < 40; i++)
        {
            Digita("key Q", "frames 3");
        }
        Peca[] caveiras = prancha.GetComponentsInChildren<Peca>().Where(p => p.cavera).ToArray();
        Assert.NotEmpty(caveiras);
        Assert.DoesNotContain(caveiras, c => c.transform.position.x == Cenas.Pistas[0]);
    }
}
