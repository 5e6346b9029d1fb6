/*
 * Scrolls the camera upward at StaticValues.speed and runs a six-second countdown before play
 * starts. When the countdown ends in creation mode it starts the music and spawns a start marker;
 * in either mode it then hides the countdown and song name and stops counting.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Prancha : MonoBehaviour {

    private float tempDeley = 6f;
    private bool pranchaPlay;
    public float speed;
    public AudioSource caixaDeSomGame;
    public Text tempDeleyTxt, musicName;
    public Transform cam;

    private void Start()
    {
        speed = StaticValues.speed;
        // StaticValues.musicSelect must be set before this scene loads.
        musicName.text = StaticValues.musicSelect.name;
    }

    // Update is called once per frame
    void Update () {

        // The camera keeps moving during the countdown too.
        cam.localPosition += new Vector3(0, (speed * Time.deltaTime), 0);

        if(!pranchaPlay)
        {
            DalayPlay();
        }
    }

        void DalayPlay() //make yes a little deley in begin of music.
    {
        tempDeley -= Time.deltaTime;

        if(tempDeley <= 0)
        {
            if(StaticValues.modoCriacao) //se o editor estiver ativo, a musica deve tocar assim que o jogo iniciar.
            {
                if(!caixaDeSomGame.isPlaying)
                {
                    caixaDeSomGame.Play();
                }

                GameObject win = Instantiate(FindObjectOfType<CriadorPrancha>().WinPoint);
                win.tag = "StartPoint";
                win.name = "StartPoint(Clone)";
                win.transform.position = FindObjectOfType<CriadorPrancha>().posSet[0].parent.transform.position;
               win.transform.SetParent(transform.GetChild(0).transform);


            }

            pranchaPlay = true;
            tempDeleyTxt.enabled = false;
            musicName.enabled = false;
        }

        // The countdown shows truncated whole seconds, so 5.9 remaining reads "5".
        tempDeleyTxt.text = ((int)tempDeley).ToString();
    }
}
