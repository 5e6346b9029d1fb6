using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Cada teste começa num programa novo: sem cena, sem estado estático dos scripts, com uma pasta de dados
// só sua, e o jogador a carregar "Loading" como no arranque.
public abstract class Jogo
{
    protected Jogo() : this(false) { }

    /// <summary>
    /// Tests run one at a time, as the assembly attribute asks, because this resets static state
    /// they all share.
    /// </summary>
    protected Jogo(bool modoCriacao)
    {
        // A fresh temporary folder per test keeps one test's saved files out of the next.
        Application.persistentDataPath = Directory.CreateTempSubdirectory("pranchas").FullName;
        // Reachability is static, so a test that turns it off would leave it off for the next one.
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Arranca(modoCriacao);
    }

    // Os campos estáticos dos scripts como o programa os tem ao abrir; as coleções voltam vazias.
    static readonly Dictionary<FieldInfo, object> iniciais = new[] { typeof(StaticValues), typeof(SaveLoad), typeof(GameData), typeof(LojaIAP), typeof(AdControler) }
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)).ToDictionary(c => c, c => c.GetValue(null));

    protected static void Arranca(bool modoCriacao)
    {
        foreach (KeyValuePair<FieldInfo, object> campo in iniciais)
        {
            // The values were read once, when Jogo's static fields were first initialised, before
            // any test changed them. A collection gets a new empty instance rather than the
            // recorded one, which tests may have filled, so its type needs a parameterless
            // constructor.
            campo.Key.SetValue(null, campo.Value is ICollection ? Activator.CreateInstance(campo.Key.FieldType) : campo.Value);
        }
        // Statics are reset first, so the scripts of Loading read start-up values.
        Motor.Reinicia();
        Cenas.Registra(modoCriacao);
        Motor.CarregaCena("Loading");
    }

    protected static void Digita(params string[] linhas)
    {
        foreach (string linha in linhas)
        {
            Jogador.Executa(linha);
        }
    }

    // Os botões de uma dificuldade: a lista das músicas que têm prancha para ela.
    protected static void Lista(string dificuldade)
    {
        Digita("call Menu SetDificult " + dificuldade, "call Menu ChamaAba Songs", "call Songs AddPranchas");
    }

    // A primeira música escolhida e o jogo aberto, a contar os seis segundos antes do StartPoint.
    protected static void AbreJogo(string dificuldade)
    {
        Digita("frames 4");
        Lista(dificuldade);
        // The first StarteSong selects and previews the song; the second opens the game.
        Digita("call Aurora StarteSong", "call Aurora StarteSong", "frames 7");
    }

    // O objeto da cena com esse nome, ativo ou não.
    protected static GameObject Objeto(string nome)
    {
        // First throws when no object has that name.
        return Motor.Objetos.First(o => o.name == nome);
    }

    protected static T Acha<T>(string nome) where T : Component
    {
        return Jogador.Acha(nome).GetComponent<T>();
    }
}
