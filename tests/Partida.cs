/*
 * Tests that drive the game through the Jogo base helpers. Each test opens the Easy level and puts
 * pieces under the input pivot. It then hits or misses them, either directly through InputGame or
 * by clicks and frame steps typed with Digita. Finally it checks score, combo, life points and the
 * best results saved for "Aurora".
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class Partida : Jogo
{
    /// <summary>
    /// These are looked up on each access, not cached, so they follow whatever scene is loaded
    /// after AbreJogo or Arranca.
    /// </summary>
    static InputGame input { get { return Object.FindObjectOfType<InputGame>(); } }
    static GameProperts propriedades { get { return Object.FindObjectOfType<GameProperts>(); } }

    static float Camera()
    {
        return UnityEngine.Camera.main.transform.position.y;
    }

    /// <summary>
    /// Parenting to the pivot puts the piece where the first test's collider search over input.pivo
    /// looks.
    /// </summary>
    static GameObject Poe(GameObject prefab, float x, float y)
    {
        GameObject peca = Object.Instantiate(prefab);
        peca.transform.SetParent(Object.FindObjectOfType<InputGame>().pivo);
        peca.transform.position = new Vector3(x, y);
        return peca;
    }

    [Fact]
    public void TocarTodasAsPecasAteAoWinPointGuardaOResultadoEAbreAProximaMusica()
    {
        AbreJogo("Easy");
        // The 800-frame cap ends a run that never shows the result screen, so the assertions fail
        // instead of the test hanging.
        for (int i = 0; i < 800 && !Objeto("Resultado").activeSelf; i++)
        {
            // This finds the first collider within 0.5 units of camera height whose piece is
            // active. It reads the flag from Peca, or from PecaCorrida when there is no Peca.
            Collider alvo = input.pivo.GetComponentsInChildren<Collider>().FirstOrDefault(c => Math.Abs(c.transform.position.y - Camera()) < 0.5f
                && (c.GetComponentInParent<Peca>() != null ? c.GetComponentInParent<Peca>().Ativa : c.GetComponentInParent<PecaCorrida>().Ativa));
            if (alvo != null)
            {
                Input.Rato(alvo.transform.position.x, 0);
            }
            else
            {
                Input.SoltaRato();
            }
            // Each pass presses or releases, then advances exactly one frame.
            Motor.Quadro();
        }
        Assert.Equal("100%", Acha<Text>("PorcentoFinal").text);
        int pontos = propriedades.Score;
        Assert.True(pontos > 450);

        // After a restart, the Easy list must hold this run's 100% and score for "Aurora", and the
        // lock on "Brisa" must be disabled.
        Arranca(false);
        Digita("frames 4");
        Lista("Easy");
        Assert.Equal(100, StaticValues.PorcEasy["Aurora"]);
        Assert.Equal(pontos, StaticValues.ScoreEasy["Aurora"]);
        Assert.False(Jogador.Acha("Brisa").GetComponent<MusicContainer>().cadiado.enabled);
    }

    [Fact]
    public void AcertoSomaComboVezes5DobradoVale2VezesEOComboParaEm12()
    {
        AbreJogo("Easy");
        propriedades.LifePoints = 10;
        // There are 13 hits but the combo caps at 12, each hit scoring combo times 5: 5·(1+…+12) +
        // 12·5 = 390 + 60 = 450. Life rises by 2 per hit, from 10 to 36.
        for (int i = 0; i < 13; i++)
        {
            input.Acerta(Poe(Cenas.Marcador, 0, 100));
        }
        Assert.Equal(450, propriedades.Score);
        Assert.Equal(12, propriedades.Combo);
        Assert.Equal(36, propriedades.LifePoints);

        // Doubled pieces at combo 12 score 120 each, so 450 + 240 = 690. Life goes 36 → 50, while
        // a plain heart adds 5 (50 → 55).
        GameObject dobrada = Poe(Cenas.Marcador, 0, 100), coracao = Poe(Cenas.Coracao, 0, 100);
        dobrada.GetComponent<Peca>().Dobro();
        coracao.GetComponent<Peca>().Dobro();
        input.Acerta(dobrada);
        input.Acerta(coracao);
        Assert.Equal(690, propriedades.Score);
        Assert.Equal(50, propriedades.LifePoints);
        Assert.Equal(15, propriedades.pecaspegas);
        input.Acerta(Poe(Cenas.Coracao, 0, 100));
        Assert.Equal(55, propriedades.LifePoints);
    }

    [Fact]
    public void CliqueErradoFaltaECaveiraTiramVidaQueFicaEntre0E100()
    {
        AbreJogo("Easy");
        // Life is clamped, so 99 plus a hit gives 100.
        propriedades.LifePoints = 99;
        input.Acerta(Poe(Cenas.Marcador, 0, 100));
        Digita("frames 1");
        Assert.Equal(100, propriedades.LifePoints);

        // This piece sits 4 units above the camera, so the click is early. The piece is destroyed
        // and life drops by 20.
        GameObject cedo = Poe(Cenas.Marcador, 2.5f, Camera() + 4);
        Digita("mouse 2.5 4", "frames 1", "release");
        Assert.True(cedo == null);
        Assert.Equal(80, propriedades.LifePoints);
        Assert.Equal(1, propriedades.Combo);

        // Missing a skull costs 50 here, 80 → 30.
        input.Erra(Poe(Cenas.Caveira, 0, 100));
        Assert.Equal(30, propriedades.LifePoints);

        // Both pieces start 1 unit below the camera and are left alone for 5 frames, which costs
        // 20 in total.
        Poe(Cenas.Marcador, -2.5f, Camera() - 1);
        Poe(Cenas.Caveira, 2.5f, Camera() - 1);
        Digita("frames 5");
        Assert.Equal(10, propriedades.LifePoints);

        Poe(Cenas.Marcador, -2.5f, Camera() - 1);
        Digita("frames 5");
        // Life clamps at 0 instead of going negative. Losing opens "Perdeu", sets timeScale to 0
        // and freezes the camera.
        Assert.Equal(0, propriedades.LifePoints);
        Assert.True(Jogador.Acha("Perdeu").activeSelf);
        Assert.Equal(0, Time.timeScale);
        float parada = Camera();
        Digita("frames 5");
        Assert.Equal(parada, Camera());
    }

    [Fact]
    public void PecaCorridaSeguradaPontuaACadaQuadroESaiNoFim()
    {
        AbreJogo("Easy");
        GameObject corrida = Poe(Cenas.Corrida, 2.5f, Camera() + 1.5f);
        // The piece stays while the mouse is held, scoring 1 point per frame, and is gone a few
        // frames later.
        Digita("mouse 2.5 0", "frames 9");
        Assert.True(corrida != null);
        int pontos = propriedades.Score;
        Assert.True(pontos > 0);
        Digita("frames 1");
        Assert.Equal(pontos + 1, propriedades.Score);
        Digita("frames 6");
        Assert.True(corrida == null);
    }

    [Fact]
    public void UmResultadoPiorNaoApagaOMelhor()
    {
        AbreJogo("Easy");
        StaticValues.PorcEasy["Aurora"] = 95;
        StaticValues.ScoreEasy["Aurora"] = 1000;
        propriedades.pecaspegas = 1;
        propriedades.Score = 5;
        // The earlier higher bests must survive this weaker result being written and then reloaded
        // by Data.Load.
        propriedades.GetPorcentLate();
        Assert.Equal("11%", propriedades.procentSongTxT.text);
        Data.Load();
        Assert.Equal(95, StaticValues.PorcEasy["Aurora"]);
        Assert.Equal(1000, StaticValues.ScoreEasy["Aurora"]);
    }
}
