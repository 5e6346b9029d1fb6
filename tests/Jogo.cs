using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Cada teste começa num programa novo: sem cena, sem estado estático dos scripts, com uma pasta de dados
// só sua, e o jogador a carregar "Loading" como no arranque.
public abstract class Jogo
{
    protected Jogo() : this(false) { }

    protected Jogo(bool modoCriacao)
    {
        Application.persistentDataPath = Directory.CreateTempSubdirectory("pranchas").FullName;
        Arranca(modoCriacao);
    }

    protected static void Arranca(bool modoCriacao)
    {
        foreach (Type tipo in new[] { typeof(StaticValues), typeof(SaveLoad), typeof(GameData), typeof(LojaIAP), typeof(AdControler) })
        {
            foreach (FieldInfo campo in tipo.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                campo.SetValue(null, null);
            }
            tipo.TypeInitializer?.Invoke(null, null);
        }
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

    protected static T Acha<T>(string nome) where T : Component
    {
        return Jogador.Acha(nome).GetComponent<T>();
    }
}
