using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class LojaEAnuncios : Jogo
{
    [Fact]
    public void ALojaRecusaOPagamentoEUmaCompraAvisadaGuardaOPasseVip()
    {
        // Sem rede ao abrir, é o botão que inicia a loja; quando ela responde, o botão volta a aceitar cliques.
        Application.internetReachability = NetworkReachability.NotReachable;
        Digita("frames 4", "call Menu BtnBuy", "frames 1");
        Assert.True(Acha<Image>("Buy").raycastTarget);
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        // No frame runs here, so PassVip and Buy are checked right after BtnBuy returns.
        Digita("call Menu BtnBuy");
        Assert.False(StaticValues.PassVip);
        Assert.True(Acha<Image>("Buy").raycastTarget);

        LojaIAP.Instance.ProcessPurchase(new PurchaseEventArgs(new Product(LojaIAP.VipPass)));
        Digita("frames 1");
        Assert.True(StaticValues.PassVip);
        Assert.False(Objeto("Buy").activeSelf);

        // Arranca resets the static fields but keeps persistentDataPath, so the pass can only come
        // back from the saved data.
        Arranca(false);
        Digita("frames 4");
        Assert.True(StaticValues.PassVip);
        Assert.False(Objeto("Buy").activeSelf);
    }

    [Fact]
    public void OAnuncioPausaOJogoEnquantoPassaEORecompensadoDaUmaChance()
    {
        AbreJogo("Easy");
        Digita("frames 190");
        AudioSource musica = Acha<AudioSource>("Prancha");
        Assert.True(musica.isPlaying);

        Digita("call AdControler VideoAD");
        Assert.Equal(0, Time.timeScale);
        Assert.False(musica.isPlaying);
        Digita("frames 1");
        Assert.Equal(1, Time.timeScale);
        Assert.True(musica.isPlaying);

        // Chances is set to 0 and then reloaded, so the 4 can only come from what was saved.
        Digita("call AdControler RewordVideoAD", "frames 1");
        Assert.True(musica.isPlaying);
        StaticValues.Chances = 0;
        Data.Load();
        Assert.Equal(4, StaticValues.Chances);

        Digita("call UIGamePlay Pause true", "frames 3");
        float camera = Camera.main.transform.position.y;
        Digita("frames 3");
        Assert.Equal(camera, Camera.main.transform.position.y);
        Assert.False(musica.isPlaying);
        Digita("call UIGamePlay Pause false", "frames 3");
        Assert.True(Camera.main.transform.position.y > camera);
        Assert.True(musica.isPlaying);
    }
}
