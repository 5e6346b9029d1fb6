/*
 * Binds the settings sliders: Start copies the StaticValues settings into them, Update applies
 * their values live each frame, and Aplica writes them back and saves through Data.
 */
using UnityEngine;
using UnityEngine.UI;

public class Options : MonoBehaviour {

    public Slider VolMusic, VolGame, Contraste, fpsSlider;
    public Text fpsTxt;
    public AudioSource caixaDeSom, caixaDeSomEfects;
    private float sondVol;

    void Awake () {
        // Awake runs before Start, so the Data.Load call comes before the sliders read
        // StaticValues.
        Data.Load();
    }

    private void Update()
    {
        Application.targetFrameRate = (int)fpsSlider.value;

        if(Input.GetKeyDown(KeyCode.Delete))
        {
            Data.Delete();
        }
        
        // A contrast of 1 gives gray 0.5; music volume is halved and effects quartered, so sliders
        // at 1 give 0.5 and 0.25.
        Camera.main.backgroundColor = new Color(Contraste.value / 2, Contraste.value / 2, Contraste.value / 2);
        caixaDeSom.volume = VolMusic.value / 2;
        fpsTxt.text = ((int)fpsSlider.value).ToString();
       

        if(caixaDeSomEfects != null)
        {
            caixaDeSomEfects.volume = VolGame.value / 4;
        }
        
    }
   
    private void Start()
    {
        VolMusic.value = StaticValues.volMusic;
        VolGame.value = StaticValues.volGame;
        Contraste.value = StaticValues.contrast;
        fpsSlider.value = StaticValues.fps;
    }


    public void Aplica()
    {
        StaticValues.volMusic = VolMusic.value;
        StaticValues.volGame = VolGame.value;
        StaticValues.contrast = Contraste.value;
        StaticValues.fps = (int)fpsSlider.value;
   
        Data.Save();
    }


}
