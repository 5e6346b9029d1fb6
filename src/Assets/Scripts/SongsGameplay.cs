/*
 * Builds the song selection list from the MusicContainer children of containers, using each song's
 * musica.name as the key into six static dictionaries: percentage and score for Easy, Normal and
 * Hard. Awake fills those dictionaries first, and AplicaStatisticas relies on that, because it
 * indexes them directly. AddPranchas uses StaticValues.dificulte to set the speed and to match
 * each container with a prefab from that difficulty's list. AplicaInfo then rebuilds
 * musicContainers plus StaticValues.musicas and StaticValues.pranchas, writes each song's text,
 * and locks a song until the one before it reaches 90%.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SongsGameplay : MonoBehaviour {

    public List<GameObject> pranchasEasy, pranchasNormal, pranchasHard;
    public Transform containers;
    public Memu memu;
    public GameObject quadro;
    private int containersAtivos;
    public List<MusicContainer> musicContainers;



    private void Awake()
    {
        // A fill runs only when a dictionary's count differs from the child count, and it only
        // adds missing keys. Example: 5 songs with 3 saved entries gains 2 entries set to 0 and
        // keeps the 3 saved values.
        if (StaticValues.PorcEasy.Count != containers.childCount)
        {
            PreencheListaProcent(0);
        }

        if (StaticValues.PorcNormal.Count != containers.childCount)
        {
            PreencheListaProcent(1);
        }

        if (StaticValues.PorcHard.Count != containers.childCount)
        {
            PreencheListaProcent(2);
        }

        if (StaticValues.ScoreEasy.Count != containers.childCount)
        {
            PreencheListaScore(0);
        }

        if (StaticValues.ScoreNormal.Count != containers.childCount)
        {
            PreencheListaScore(1);
        }

        if (StaticValues.ScoreHard.Count != containers.childCount)
        {
            PreencheListaScore(2);
        }

       
    }


   /// <summary>
   /// indc selects the dictionary: 0 is Easy, 1 is Normal, 2 is Hard, and any other value adds
   /// nothing. Every child must carry a MusicContainer whose musica is set.
   /// </summary>
   void PreencheListaProcent(int indc)
    {
        for (int i = 0; i < containers.childCount; i++)
        {
            if(indc == 0)
            {
                if(!StaticValues.PorcEasy.ContainsKey(containers.GetChild(i).GetComponent<MusicContainer>().musica.name))
                {
                    StaticValues.PorcEasy.Add(containers.GetChild(i).GetComponent<MusicContainer>().musica.name, 0);
                }
            }
            else if(indc == 1)
            {
                    if (!StaticValues.PorcNormal.ContainsKey(containers.GetChild(i).GetComponent<MusicContainer>().musica.name))
                    {
                        StaticValues.PorcNormal.Add(containers.GetChild(i).GetComponent<MusicContainer>().musica.name, 0);
                    }
            }
            else if(indc == 2)
                {
                    if (!StaticValues.PorcHard.ContainsKey(containers.GetChild(i).GetComponent<MusicContainer>().musica.name))
                    {
                        StaticValues.PorcHard.Add(containers.GetChild(i).GetComponent<MusicContainer>().musica.name, 0);
                    }
                }
        }

    }

    /// <summary>
    /// Same rule as PreencheListaProcent, applied to the score dictionaries.
    /// </summary>
    void PreencheListaScore(int indc)
    {
        for (int i = 0; i < containers.childCount; i++)
        {
            if (indc == 0)
            {
                if (!StaticValues.ScoreEasy.ContainsKey(containers.GetChild(i).GetComponent<MusicContainer>().musica.name))
                {
                    StaticValues.ScoreEasy.Add(containers.GetChild(i).GetComponent<MusicContainer>().musica.name, 0);
                }
            }
            else if (indc == 1)
            {
                if (!StaticValues.ScoreNormal.ContainsKey(containers.GetChild(i).GetComponent<MusicContainer>().musica.name))
                {
                    StaticValues.ScoreNormal.Add(containers.GetChild(i).GetComponent<MusicContainer>().musica.name, 0);
                }
            }
            else if (indc == 2)
            {
                if (!StaticValues.ScoreHard.ContainsKey(containers.GetChild(i).GetComponent<MusicContainer>().musica.name))
                {
                    StaticValues.ScoreHard.Add(containers.GetChild(i).GetComponent<MusicContainer>().musica.name, 0);
                }
            }
        }

    }//PreencheListaSocre

    /// <summary>
    /// Speed depends on difficulty: 6, 8 or 10. If dificulte matches none of the three strings,
    /// nothing changes.
    /// </summary>
    public void AddPranchas()
    {
        for (int i = 0; i < containers.childCount; i++)
        {
            if (StaticValues.dificulte == "Easy")
            {
                StaticValues.speed = 6;

                AddMusicPrances(pranchasEasy, i);
                // AplicaInfo rebuilds the whole list on every pass of the loop. With 4 songs it
                // runs 4 times, and only the last run sees every container's prancha assigned.
                AplicaInfo();
                
            }
            else if(StaticValues.dificulte == "Normal")
            {
                StaticValues.speed = 8;

                AddMusicPrances(pranchasNormal, i);
                AplicaInfo();
            }
            else if(StaticValues.dificulte == "Hard")
            {
                StaticValues.speed = 10;

                AddMusicPrances(pranchasHard, i);
                AplicaInfo();
            }
           
        }

       

    }

    /// <summary>
    /// Clears and refills the lists each time it is called. In play mode it keeps the containers
    /// that have a prancha; in creation mode it keeps those without one.
    /// </summary>
    void AplicaInfo()
    {
        musicContainers.Clear();
        StaticValues.musicas.Clear();
        StaticValues.pranchas.Clear();

        for (int i = 0; i < containers.childCount; i++)
        {
            if(!StaticValues.modoCriacao)
            {
                if (containers.GetChild(i).GetComponent<MusicContainer>().pracha != null)
                {
                    musicContainers.Add(containers.GetChild(i).GetComponent<MusicContainer>());
                    StaticValues.musicas.Add(containers.GetChild(i).GetComponent<MusicContainer>().musica);
                    StaticValues.pranchas.Add(containers.GetChild(i).GetComponent<MusicContainer>().pracha);
                }
            }
            else
            {
                if (containers.GetChild(i).GetComponent<MusicContainer>().pracha == null)
                {
                    musicContainers.Add(containers.GetChild(i).GetComponent<MusicContainer>());
                   
                }
            }
           
        }

        for (int i = 0; i < musicContainers.Count; i++)
        {
            AplicaStatisticas(musicContainers[i]);

            // Yellow marks 100% or more; anything lower is green.
            if (musicContainers[i].porcentagem >= 100f)
            {
                musicContainers[i].porecentTxt.color = Color.yellow;
            }
            else
            {
                musicContainers[i].porecentTxt.color = Color.green;
            }



                // A song unlocks once the one before it in the filtered list reaches 90. Example:
                // 89.5 keeps it locked and 90 opens it. The first song and all songs in creation
                // mode are always unlocked.
                if (i > 0)
            {
                musicContainers[i].containerAnterior = musicContainers[i - 1];

                if(StaticValues.modoCriacao)
                {
                    musicContainers[i].cadiado.enabled = false;
                }
                else
                {
                    if (musicContainers[i - 1].porcentagem >= 90f)
                    {
                        musicContainers[i].cadiado.enabled = false;

                    }
                    else
                    {
                        musicContainers[i].cadiado.enabled = true;
                    }
                }
              
               
            }
            else
            {
                musicContainers[i].cadiado.enabled = false;
            }

        }

    }//AplicaInfo

    /// <summary>
    /// Reads the entries by musica.name, so a song missing from the dictionaries throws. scoreAtual
    /// and porcentagenAtual are overwritten on each call, so they end up holding the last
    /// container's values.
    /// </summary>
    public void AplicaStatisticas(MusicContainer container)
    {
        container.nome.text = container.musica.name;

        if(StaticValues.dificulte == "Easy")
        {
            container.porcentagem = StaticValues.PorcEasy[container.musica.name];
            StaticValues.porcentagenAtual = StaticValues.PorcEasy[container.musica.name];
            // The int cast truncates, so 99.9 is shown as "99%".
            container.porecentTxt.text = ((int)container.porcentagem).ToString() + "%";
            container.score = StaticValues.ScoreEasy[container.musica.name];
            StaticValues.scoreAtual = StaticValues.ScoreEasy[container.musica.name];
            container.scoreTxt.text = "" + container.score.ToString();
        }
        else if(StaticValues.dificulte == "Normal")
        {
            container.porcentagem = StaticValues.PorcNormal[container.musica.name];
            StaticValues.porcentagenAtual = StaticValues.PorcNormal[container.musica.name];
            container.porecentTxt.text = ((int)container.porcentagem).ToString() + "%";
            container.score = StaticValues.ScoreNormal[container.musica.name];
            StaticValues.scoreAtual = StaticValues.ScoreNormal[container.musica.name];
            container.scoreTxt.text = "" + container.score.ToString();
        }
        else if(StaticValues.dificulte == "Hard")
        {
            container.porcentagem = StaticValues.PorcHard[container.musica.name];
            StaticValues.porcentagenAtual = StaticValues.PorcHard[container.musica.name];
            container.porecentTxt.text = ((int)container.porcentagem).ToString() + "%";
            container.score = StaticValues.ScoreHard[container.musica.name];
            StaticValues.scoreAtual = StaticValues.ScoreHard[container.musica.name];
            container.scoreTxt.text = "" + container.score.ToString();
        }


    }//AplicaStatisticas

    public void QuadroDeAviso()
    {
        quadro.SetActive(false);
    }
    

    /// <summary>
    /// In play mode, a container is shown only if some prefab name contains its song name. Creation
    /// mode does the reverse.
    /// </summary>
    void AddMusicPrances(List<GameObject> lista , int i)
    {
        
        if(!StaticValues.modoCriacao)
        {
            containers.GetChild(i).GetComponent<MusicContainer>().gameObject.SetActive(false);
        }else
        {
            containers.GetChild(i).GetComponent<MusicContainer>().gameObject.SetActive(true);
        }
        


        for (int c = 0; c < lista.Count; c++)
        {

            if(lista[c].name.Contains(containers.GetChild(i).GetComponent<MusicContainer>().musica.name))
            {
                if(!StaticValues.modoCriacao)
                {
                    containers.GetChild(i).GetComponent<MusicContainer>().gameObject.SetActive(true);
                }
                else
                {
                    containers.GetChild(i).GetComponent<MusicContainer>().gameObject.SetActive(false);
                }
            }


            // A prancha is assigned only when the names are exactly equal. For song "Rock", a
            // prefab named "Rock_Easy" makes the container visible above but is not assigned here.
            if (containers.GetChild(i).GetComponent<MusicContainer>().musica.name == lista[c].name)
            {
                containers.GetChild(i).GetComponent<MusicContainer>().pracha = lista[c];
 
            }
      
        }

    }


    /// <summary>
    /// Resets every child's Image to its img[1] sprite, so each MusicContainer needs at least two
    /// sprites in img.
    /// </summary>
    public void DeselectAll()
    {
        for (int i = 0; i < containers.childCount; i++)
        {
            containers.GetChild(i).GetComponent<Image>().sprite = containers.GetChild(i).GetComponent<MusicContainer>().img[1];

        }
    }



}
