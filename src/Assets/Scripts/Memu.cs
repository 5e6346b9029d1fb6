/*
 * Drives the main menu: switches between tab objects, toggles an options panel by swapping
 * positions, and starts the game or a purchase. Any tab change away from "Songs" clears the song
 * selection kept in StaticValues, which MusicContainer fills when a song is tapped.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Memu : MonoBehaviour {

    public GameObject btnGo, btnBuy;
    private Vector3 optionsinicial;
    public GameObject[] abas , btns;
    public GameObject abaOptions;
    public AudioSource caixaDeSom;
    public Transform pratileiraMusicas;
    private AudioSource efect;

    void Start () {

        // Opening the first tab also clears any leftover song selection unless that tab is named
        // "Songs".
        ChamaAba(abas[0]);
        optionsinicial = abaOptions.transform.position;   
        efect = GetComponent<AudioSource>();
    }

   void Update()
    {
        // Runs every frame, so the buttons in btns follow PassVip as soon as it changes.
        if(StaticValues.PassVip)
        {
            for (int i = 0; i <btns.Length; i++)
            {
                btns[i].SetActive(false);
            }
        }
        else
        {
            for (int i = 0; i < btns.Length; i++)
            {
                btns[i].SetActive(true);
            }
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            QuitGame();
        }
    }

    public void PlayEfectSong()
    {
        efect.Play();
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    public void BtnJogar()
    {

        StaticValues.LoadingGame("Game");
    }
	public void BtnBuy()
	{
        FindObjectOfType<LojaIAP>().btnBuy = btnBuy;
        FindObjectOfType<LojaIAP>().BuyButton();

    }

	public void ChamaAba(GameObject aba)
    {

        // Tabs are matched by name, not by reference, so every tab sharing the given name is
        // shown.
        for (int i = 0; i < abas.Length; i++)
        {
            if(abas[i].name == aba.name)
            {
                abas[i].SetActive(true);
            }
            else
            {
                abas[i].SetActive(false);
            }
        }
        if(aba.name != "Songs")
        {
            StaticValues.musicSelect = null;
            StaticValues.pranchaSelected = null;
            caixaDeSom.Stop();
            btnGo.SetActive(false);
            // Looks up a child named "Songs" on this object, which must exist and carry
            // SongsGameplay.
            transform.Find("Songs").GetComponent<SongsGameplay>().DeselectAll();
        }
  
    }

    public void SetDificult(string dificultSet)
    {
        StaticValues.dificulte = dificultSet;
    }

	public void ChamaOptions(bool chamar)
    {

        for (int i = 0; i < abas.Length; i++)
        {
            if(chamar)
            {              
                    // Opening options moves every tab to the panel's saved start position and the
                    // panel to this object's position; closing swaps them back.
                    abas[i].transform.position = optionsinicial;
                    abaOptions.transform.position = transform.position;                         
            }
            else
            {
                    abas[i].transform.position = transform.position;
                    abaOptions.transform.position = optionsinicial;
            }
        }    
    }

}
