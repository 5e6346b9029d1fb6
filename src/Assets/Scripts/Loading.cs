/*
 * Loads the scene named in StaticValues.SceneName, or "Menu" when none is set, asynchronously and
 * shows its progress: a coroutine stores the percentage each frame and Update draws it as text and
 * bar fill.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

public class Loading : MonoBehaviour {

    public bool modoCriacao;
    public Image loadingBar;
    public Text progressoTxt;
    private int progresso;
    private string originalTxt;

    void Start () {

        StaticValues.modoCriacao = modoCriacao;

        if (StaticValues.SceneName == null)
        {
            StaticValues.SceneName = "Menu";
        }

        StartCoroutine(LoadingScene(StaticValues.SceneName));
    }

    IEnumerator LoadingScene(string scena)
    {
        AsyncOperation load = SceneManager.LoadSceneAsync(scena);

        while (!load.isDone)
        {
            
            // A progress of 0.457 truncates to 45, so Update shows "45%" and a fill of 0.45.
            progresso = ((int)(load.progress * 100));
            yield return null;
        }
    }

    private void Update()
    {

        progressoTxt.text = progresso + "%";
        loadingBar.fillAmount = (progresso / 100f) ;
       
    }

}
