/*
 * Holds static settings and game state that persist across scene loads, and routes scene changes
 * through the Loading scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class StaticValues {

    public static bool modoCriacao;

    //valor de volumes.
    public static float volMusic = 0.5f, volGame = 0.3f;

    public static int fps = 30;

    //informação passada para o modo criação.
    public static AudioClip musicSelect;
    /// <summary>
    /// Set together with musicSelect when a song is previewed and cleared when the menu leaves the
    /// Songs tab.
    /// </summary>
    public static GameObject pranchaSelected;

    public static string dificulte;
    public static int speed;
    public static float contrast;

    //listando músicas e seu GameObject correspondente.
    public static List<AudioClip> musicas = new List<AudioClip>();
    public static List<GameObject> pranchas = new List<GameObject>();

 
    public static float porcentagenAtual = 0;
    public static double scoreAtual = 0;
    public static double Chances = 3;

    public static bool PassVip = false;

    public static Dictionary<string, float> PorcEasy = new Dictionary<string, float>();
    public static Dictionary<string, float> PorcNormal = new Dictionary<string, float>();
    public static Dictionary<string, float> PorcHard = new Dictionary<string, float>();

    public static Dictionary<string, double> ScoreEasy = new Dictionary<string, double>();
    public static Dictionary<string, double> ScoreNormal = new Dictionary<string, double>();
    public static Dictionary<string, double> ScoreHard = new Dictionary<string, double>();

    /// <summary>
    /// Stays null until LoadingGame sets it; the Loading scene then falls back to "Menu".
    /// </summary>
    public static string SceneName;

    /// <summary>
    /// Stores the target name and loads the "Loading" scene, whose Loading component reads
    /// SceneName and loads the target asynchronously.
    /// </summary>
    public static void LoadingGame(string sceneName)
    {
        SceneName = sceneName;
        SceneManager.LoadSceneAsync("Loading");
    }
}
