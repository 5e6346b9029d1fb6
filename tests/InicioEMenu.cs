/*
 * Checks the start: the Loading scene's progress over its first frames, then the menu's tabs, the
 * sliding options panel and quitting with Escape.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class InicioEMenu : Jogo
{
    [Fact]
    public void LoadingMostraOProgressoEAbreOMenu()
    {
        // Progress reads 0% after frame 1 and 90% (0.9 × 100) after frame 3, when the bar's fill
        // is 0.9; by the fourth frame Memu has replaced Loading.
        Digita("frames 1");
        Assert.Equal("0%", Acha<Text>("Progresso").text);
        Digita("frames 2");
        Assert.Equal("90%", Acha<Text>("Progresso").text);
        Assert.Equal(0.9f, Acha<Image>("Barra").fillAmount, 3);
        Digita("frames 1");
        Assert.NotNull(Object.FindObjectOfType<Memu>());
        Assert.Null(Object.FindObjectOfType<Loading>());
    }

    [Fact]
    public void MenuTrocaAbasMoveAsOpcoesESaiComEscape()
    {
        Digita("frames 4", "call Menu ChamaAba Songs", "call Aurora StarteSong");
        Assert.True(Objeto("Songs").activeSelf);
        Assert.False(Objeto("Dificuldade").activeSelf);
        Assert.True(Acha<AudioSource>("Previa").isPlaying);

        Digita("call Menu ChamaAba Dificuldade");
        Assert.False(Objeto("Songs").activeSelf);
        Assert.True(Objeto("Dificuldade").activeSelf);
        Assert.False(Acha<AudioSource>("Previa").isPlaying);
        Assert.Equal("Musica", Objeto("Aurora").GetComponent<Image>().sprite.name);

        // With true, Opcoes moves to x 0 and Dificuldade to 20; with false, Opcoes goes back to 20
        // and Songs to 0.
        Digita("call Menu ChamaOptions true");
        Assert.Equal(0, Objeto("Opcoes").transform.position.x);
        Assert.Equal(20, Objeto("Dificuldade").transform.position.x);
        Digita("call Menu ChamaOptions false");
        Assert.Equal(20, Objeto("Opcoes").transform.position.x);
        Assert.Equal(0, Objeto("Songs").transform.position.x);

        Digita("key Escape");
        Assert.True(Motor.Encerrado);
    }
}
