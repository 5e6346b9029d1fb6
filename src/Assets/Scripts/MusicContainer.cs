/*
 * Handles a tap on one song entry in the menu list. A tap while nothing plays previews the song,
 * highlights this entry and stores the song and its prancha in StaticValues; a tap while audio
 * plays either loads the Game scene or, for a locked entry, shows a message naming the previous
 * song.
 */
using UnityEngine;
using UnityEngine.UI;

public class MusicContainer : MonoBehaviour {

    public Image cadiado;
    public AudioClip musica;
    public GameObject pracha;
    public Text nome;
    public Text porecentTxt, scoreTxt;
    public Image complete;
    public Sprite[] img = new Sprite[2];
    public MusicContainer containerAnterior;
    public MusicContainer proximoContainer;
    public float porcentagem;
    public double score;
    public bool[] dificult = new bool[3];

    public void StarteSong()
    {
        Memu memu = FindObjectOfType<Memu>();

        // The clip is replaced before any check, so a null musica ends the method at the next
        // test.
        memu.caixaDeSom.clip = musica;
       

        if(memu.caixaDeSom.clip != null)
        {
            if(!memu.caixaDeSom.isPlaying)
            {

                // Every sibling under the same parent needs an Image; this entry gets img[0] and
                // all others img[1].
                for (int i = 0; i < transform.parent.childCount; i++)
                {
                    if(transform.parent.GetChild(i).gameObject != this.gameObject)
                    {
                        transform.parent.GetChild(i).GetComponent<Image>().sprite = img[1];                     
                    }
                    else
                    {
                        transform.parent.GetChild(i).GetComponent<Image>().sprite = img[0];
                    }
                }

                StaticValues.musicSelect = musica;
                StaticValues.pranchaSelected = pracha;
                memu.PlayEfectSong();
                memu.caixaDeSom.Play();

                // An enabled lock image marks the song as locked, so the play button stays hidden.
                if (!cadiado.enabled)
                {
                    memu.btnGo.SetActive(true);
                }
                else
                {
                    memu.btnGo.SetActive(false);
                }
               


            }
            else if(memu.caixaDeSom.clip.name == musica.name && memu.caixaDeSom.isPlaying)
            {
                if(!cadiado.enabled)
                {
                    StaticValues.LoadingGame("Game");
                }
                else
                {
                    // Locked entries need containerAnterior set, since its song name goes into the
                    // message.
                    FindObjectOfType<SongsGameplay>().quadro.transform.Find("PainelMS").Find("Text").GetComponent<Text>().text = "Consiga 90%, ou mais, na \"" + containerAnterior.musica.name + "\" para destravar essa música.";
                    FindObjectOfType<SongsGameplay>().quadro.SetActive(true);
                    
                }

            }

        }


    }//StartSong

}
