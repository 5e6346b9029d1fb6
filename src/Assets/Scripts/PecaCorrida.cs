using UnityEngine;

public class PecaCorrida : MonoBehaviour {

    private bool ativa,usada;
    

    public bool Ativa //caraterísticas das peças tipo barra.
    {
        get { return ativa; }
        set { ativa = value; }
    }
 
    private void OnTriggerExit2D(Collider2D Other)
    {

        if (!StaticValues.modoCriacao)
        {
            if (Other.gameObject.CompareTag("2x")) // colocando a true, ativa a interação com click do mause no jogo
            {
                Ativa = true;
            }


        }
    }

    private void OnTriggerEnter2D(Collider2D Other)
    {
        if (!StaticValues.modoCriacao) //se o editor de musica esta desativado...
        {
            if (Other.gameObject.CompareTag("2x")) //colocando a true, ativa a interação com click do mause no jogo
            {
                Ativa = true;

            }

            if (Other.gameObject.CompareTag("ativador")) // colocando a true, ativa a interação com click do mause no jogo
            {
                Ativa = true;

            }

            if (Other.gameObject.CompareTag("miss")) //destroy a peça caso ela passe pelo ponto de válida
            {

                Destroy(gameObject);

            }
        }

    }
}
