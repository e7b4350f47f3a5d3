/*
 * Sets up the board at start. It copies the chosen item names, picks half as many distinct items
 * as there are cards, and gives each item to two cards as picture and sound. It then scrambles
 * card positions by swapping them and plays the shuffle particle. Change_card rescans the cards by
 * tag and reshuffles only those still present, adding a vibration animation. Cards are found by
 * the tags Card1 to CardN, so the scene needs one tag per card.
 */
using System.Collections.Generic;
using UnityEngine;

public class CardGenerator : MonoBehaviour
{
    int card_size, item_size;
    GameObject[] card;
    public List < string > total_items = new List<string>();
    GameObject shuffleParticle;


    // Start is called before the first frame update
    void Start()
    {
        
        // Works on a copy so that removing picked items never alters ChoiceDirector.items.
        for(int i = 0; i<ChoiceDirector.items.Count; i++){
            total_items.Add(ChoiceDirector.items[i]);
        }
        
        card_size = TitleDirector.card_size;
        // Each item fills two cards, so 12 cards give 6 items.
        item_size = card_size / 2;
        card = new GameObject[card_size];
        shuffleParticle = GameObject.Find("ShuffleParticle");
        for(int i = 0; i<card_size; i++)
        {
            card[i] = GameObject.FindGameObjectWithTag("Card" + (i + 1).ToString());
        }
        Choice_Items();
        Shuffle_card();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void Choice_Items()
    {
        string [] item = new string[item_size];

        for (int i = 0; i < item_size; i++)
        {
            Debug.Log(total_items.Count);
            // Picking then removing means no item repeats. total_items must hold at least
            // item_size names.
            int num = Random.Range(0, total_items.Count);
            item[i] = total_items[num];
            total_items.RemoveAt(num);
        }
        for (int i = 0; i < item_size; i++)
        {
            Debug.Log(item[i]);
        }
        for (int i = 0; i < card_size; i++)
        {

            // i / 2 pairs neighbours: cards 0 and 1 get item 0, cards 2 and 3 get item 1. The
            // sound name is the item name plus "_a".
            card[i].GetComponent<CardController>().image = item[i / 2];
            card[i].GetComponent<CardController>().audio = item[i / 2] + "_a";
        }
    }

    public void Shuffle_card()
    {
        // Makes thirty random swaps. When both picks land on the same card, that swap changes
        // nothing.
        for(int i = 0; i < 30; i++)
        {
            int num1 = Random.Range(0, card_size);
            int num2 = Random.Range(0, card_size);
            Vector2 temp = card[num1].transform.position;
            card[num1].transform.position = card[num2].transform.position;
            card[num2].transform.position = temp;
        }
        Particle_effect();
    }

    public void Change_card()
    {

        for (int i = 0; i < card_size; i++)
        {
            // A tag with no remaining card returns null here, and the check below skips it.
            card[i] = GameObject.FindGameObjectWithTag("Card" + (i + 1).ToString());
        }
        for (int i = 0; i < 30; i++)
        {
            int num1 = Random.Range(0, card_size);
            int num2 = Random.Range(0, card_size);
            if (card[num1] && card[num2])
            {
                Vector2 temp = card[num1].transform.position;
                card[num1].transform.position = card[num2].transform.position;
                card[num2].transform.position = temp;

                // Rebind resets each animator so ani_Vib starts from its first frame.
                card[num1].GetComponent<Animator>().Rebind();
                card[num1].GetComponent<Animator>().Play("ani_Vib");
                card[num2].GetComponent<Animator>().Rebind();
                card[num2].GetComponent<Animator>().Play("ani_Vib");
            }

        }
        Particle_effect();
    }

    void Particle_effect()
    {
        shuffleParticle.GetComponent<ParticleSystem>().Play();
    }
}
