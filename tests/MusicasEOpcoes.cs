/*
 * Checks the song list and the options: which songs each difficulty lists and locks, and the 90%
 * rule that unlocks the next song. It also checks picking and opening a song, options that act at
 * once and survive a restart, and the best scores saved per difficulty.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MusicasEOpcoes : Jogo
{
    [Fact]
    public void DificuldadeListaAsMusicasComPranchaETrancaAsSeguintes()
    {
        Digita("frames 4");
        Lista("Easy");
        Assert.True(Objeto("Aurora").activeSelf);
        Assert.True(Objeto("Brisa").activeSelf);
        Assert.False(Objeto("Cometa").activeSelf);
        Assert.Equal("0%", Objeto("Brisa").transform.Find("Porcento").GetComponent<Text>().text);
        Assert.Equal("0", Objeto("Brisa").transform.Find("Pontos").GetComponent<Text>().text);
        Assert.False(Objeto("Aurora").GetComponent<MusicContainer>().cadiado.enabled);
        Assert.True(Objeto("Brisa").GetComponent<MusicContainer>().cadiado.enabled);
        Assert.Equal(6, StaticValues.speed);
        Lista("Hard");
        Assert.Equal(10, StaticValues.speed);
    }

    /// <summary>
    /// With Aurora's Normal best at 89.9, Brisa stays locked; at 90 it opens, so the rule is 90 or
    /// more.
    /// </summary>
    [Theory]
    [InlineData(89.9f, true)]
    [InlineData(90f, false)]
    public void AProximaMusicaAbreAos90PorCento(float porcentagem, bool trancada)
    {
        Digita("frames 4");
        StaticValues.PorcNormal["Aurora"] = porcentagem;
        Lista("Normal");
        Assert.Equal(trancada, Objeto("Brisa").GetComponent<MusicContainer>().cadiado.enabled);
    }

    [Fact]
    public void EscolherAMusicaPreviaEDepoisAbreOJogo()
    {
        Digita("frames 4");
        Lista("Easy");
        // Brisa is still locked on Easy, so picking it, even twice, only fills the warning text.
        Digita("call Brisa StarteSong", "call Brisa StarteSong");
        Assert.Equal("Consiga 90%, ou mais, na \"Aurora\" para destravar essa música.", Acha<Text>("Text").text);
        Digita("call Songs QuadroDeAviso");
        Assert.False(Objeto("Aviso").activeSelf);

        // One call on an unlocked song plays its preview and marks it. A second call and 7 frames
        // open the game at Easy's speed 6, with the song's clone two levels below the board.
        Digita("call Aurora StarteSong");
        Assert.True(Acha<AudioSource>("Previa").isPlaying);
        Assert.Equal("MusicaSelecionada", Objeto("Aurora").GetComponent<Image>().sprite.name);
        Assert.Equal("Musica", Objeto("Brisa").GetComponent<Image>().sprite.name);
        Assert.True(Objeto("Go").activeSelf);

        Digita("call Aurora StarteSong", "frames 7");
        Prancha prancha = Object.FindObjectOfType<Prancha>();
        Assert.Equal(6, prancha.speed);
        Assert.Equal("Aurora(Clone)", prancha.transform.GetChild(0).GetChild(0).gameObject.name);
    }

    [Fact]
    public void OpcoesAgemJaSaoGravadasEVoltamNoArranqueSeguinte()
    {
        // With these values, the music volume and the background's red come out at half the
        // slider: 1 gives 0.5 and 0.6 gives 0.3.
        Digita("frames 4", "set VolMusic 1", "set Contraste 0.6", "set Fps 60", "frames 1");
        Assert.Equal(0.5f, Acha<AudioSource>("Previa").volume);
        Assert.Equal(0.3f, Camera.main.backgroundColor.r);
        Assert.Equal(60, Application.targetFrameRate);
        Assert.Equal("60", Acha<Text>("FpsTxt").text);
        Digita("call Opcoes Aplica");
        string arquivo = Path.Combine(Application.persistentDataPath, "playerOff.cotb");
        Assert.True(File.Exists(arquivo));

        // Arranca keeps the data folder, so the sliders read back what Aplica wrote to
        // playerOff.cotb; Delete then removes that file.
        Arranca(false);
        Digita("frames 4");
        Assert.Equal(1, Acha<Slider>("VolMusic").value);
        Assert.Equal(60, Acha<Slider>("Fps").value);
        Digita("key Delete");
        Assert.False(File.Exists(arquivo));
    }

    [Fact]
    public void MelhorPorcentagemEPontosFicamPorDificuldadeNoArquivo()
    {
        Digita("frames 4");
        StaticValues.PorcHard["Brisa"] = 95;
        StaticValues.ScoreHard["Brisa"] = 300;
        // Save and Load bring back the Hard values set here, while Brisa's Easy and Normal entries
        // read as 0.
        Data.Save();
        StaticValues.PorcHard["Brisa"] = 0;
        StaticValues.ScoreHard["Brisa"] = 0;
        Data.Load();
        Assert.Equal(95, StaticValues.PorcHard["Brisa"]);
        Assert.Equal(300, StaticValues.ScoreHard["Brisa"]);
        Assert.Equal(0, StaticValues.PorcEasy["Brisa"]);
        Assert.Equal(0, StaticValues.ScoreNormal["Brisa"]);
    }

    [Fact]
    public void SemArquivoOuComUmQueNaoEGravacaoFicamOsValoresDeSempre()
    {
        // With no frame run, PorcEasy stays empty; in the test above, after four frames, it holds
        // Brisa.
        Data.Load();
        Assert.Equal(0.5f, StaticValues.volMusic);
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "playerOff.cotb"), "isto não é uma gravação");
        Data.Load();
        Assert.Equal(0.5f, StaticValues.volMusic);
        Assert.Equal(30, StaticValues.fps);
        Assert.Empty(StaticValues.PorcEasy);
    }
}
