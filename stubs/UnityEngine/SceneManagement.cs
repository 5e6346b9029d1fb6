// Stand-in for Unity's scene loading (UnityEngine.SceneManagement), written for this project: no Unity runs here.
// The player registers a builder for each scene name (Motor.RegistraCena); no engine scene file is read.
using System;

namespace UnityEngine.SceneManagement
{
    // A cena pedida é construída dois quadros depois: no próximo, progress é 0.9; no seguinte, está feita.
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
