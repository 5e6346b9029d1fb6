// Stand-in for Unity's scene loading (UnityEngine.SceneManagement), written for this project: no Unity runs here.
// The player registers a builder for each scene name (Motor.RegistraCena); no engine scene file is read.
using System;

namespace UnityEngine.SceneManagement
{
    // No quadro seguinte ao pedido, progress é 0.9; dois quadros depois, a cena é construída antes de tudo o mais.
    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(string nome)
        {
            Motor.Existe(nome);
            Motor.carregando = new AsyncOperation { cena = nome };
            return Motor.carregando;
        }
    }
}
