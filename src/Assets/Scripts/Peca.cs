using UnityEngine;

public class Peca : MonoBehaviour {

    public bool normal, Bomba, cavera, estrela,vida; //cada uma das peças e suas caraterísticas.

    private bool statosAction, ativa, usada; //caraterísticas das peças.

    public bool Ativa // statos de ativa
    {
        get { return ativa; }
        set { ativa = value; }
    }

    public bool Usada // statos de usada
    {
        get { return usada; }
        set { usada = value; }
    }

    
    public bool StatosAction //statos de ações negetivas
    {
        get { return statosAction; }
        set { statosAction = value; }
    }

    public Sprite fundoActive, dobrada;
   
    public bool dobrado;
    bool errorAplique;
   

    public void AtivaPeca() //looca a peça para ativa
    {
        // Only normal, estrela or vida pieces can be activated or doubled. For other kinds this
        // and Dobro do nothing.
        if (normal || estrela || vida)        {

            GetComponent<SpriteRenderer>().sprite = fundoActive;
            dobrado = false;
            Ativa = true;
        }
    }

    public void Dobro() // transforma a peça em uma peça dobrada
    {
        if (normal || estrela || vida)
        {
            GetComponent<SpriteRenderer>().sprite = dobrada;
            dobrado = true;
            Ativa = true;
        }
    }
      
    /// <summary>
    /// Leaving a "2x" zone turns a doubled piece back into a plain active one, because AtivaPeca
    /// clears dobrado.
    /// </summary>
    void OnTriggerExit2D(Collider2D Other)
    {
       
        if (!StaticValues.modoCriacao)
        {
            if (Other.gameObject.CompareTag("2x")) // diponibiliza que usar ela para click
            {
                AtivaPeca();
                
            }

          
        }
    }

    private void OnTriggerEnter2D(Collider2D Other)
    {

        if (Other.gameObject.CompareTag("peca")) //responsavel por alinhar as peças dos tipos correndo
        {
                    // Only moves this piece up to the other piece's y, never down.
                    if(Other.gameObject.transform.localPosition.y > transform.localPosition.y)
                {
                    transform.localPosition = new Vector3(transform.localPosition.x, Other.gameObject.transform.localPosition.y, transform.localPosition.z);
                }

            if (transform.Find("alinhador") != null)
            {
                // The "alinhador" child is removed on the first contact with any "peca".
                Destroy(transform.Find("alinhador").gameObject);
            }

            if (Other.GetComponent<Peca>() != null)
            {
                if (Other.GetComponent<Peca>().cavera)
                {
                    // A cavera within 0.01 units of this piece is taken as an overlap and removed.
                    if (Vector2.Distance(Other.transform.position, transform.position)  <= 0.01f)
                    {
                        Destroy(Other.gameObject);
                    }
                }
            }
                
        }

            if (!StaticValues.modoCriacao) //se o editor de musica esta desativado...
            {
                if (Other.gameObject.CompareTag("ativador")) // diponibiliza que usar ela para click
                {
                    AtivaPeca();

                }

                if (Other.gameObject.CompareTag("2x")) //transforma ela em dobrada
                {
                    Dobro();

                }

            // Cavera pieces never cost life on "miss".
            if (! cavera)
                {
                    if (Other.gameObject.CompareTag("miss")) // retira vida do jogador por não ter acertado no tempo necessário
                    {
                        // errorAplique is never reset, so one piece costs at most 20 life and one
                        // combo reset, even if it touches "miss" again.
                        if (!errorAplique)
                        {
                            // Needs a GameProperts in the scene, or the next line throws.
                            GameProperts gp = FindObjectOfType<GameProperts>();
                            gp.LifePoints -= 20;
                            gp.Combo = 1;
                        

                            errorAplique = true;
                        }
                    }
                }

                
             
            }
     }
}
