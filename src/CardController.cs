/*
 * Drives a single card. At start it caches its own components and the GameDirector object. It then
 * swaps the sprite between the picture named by image and a back face chosen by difficulty, plays
 * the clip named by audio, and hands animation end, removal and completion back to GameDirector.
 * CardGenerator must set image and audio before the open and sound steps run.
 */
using UnityEngine;

public class CardController : MonoBehaviour
{

    private Animator animator;
    private SpriteRenderer renderer;
    private AudioSource audiosource;
    private AudioClip audioclip;
    public string image;
    public string audio;
    public bool is_open;
    GameObject dir;

    // Start is called before the first frame update
    void Start()
    {
        animator = this.GetComponent<Animator>();
        renderer = this.GetComponent<SpriteRenderer>();
        audiosource = this.GetComponent<AudioSource>();
        dir = GameObject.Find("GameDirector");
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OpenImage()
    {
        // The picture is loaded from Resources each time by the name in image.
        renderer.sprite = Resources.Load<Sprite>(image);
    }

    private void CloseImage()
    {
        // The back face follows the scene name stored in TitleDirector.load_scene. Any other name
        // leaves the current sprite in place.
        if (TitleDirector.load_scene == "GameScene")
        {
            renderer.sprite = Resources.Load<Sprite>("BackSide_easy");
        }
        else if (TitleDirector.load_scene == "GameScene_Normal")
        {
            renderer.sprite = Resources.Load<Sprite>("BackSide_normal");
        }
        else if (TitleDirector.load_scene == "GameScene_Hard")
        {
            renderer.sprite = Resources.Load<Sprite>("BackSide_hard");
        }
    }

    private void PlaySound()
    {
        // The as-cast yields null if the resource at that path is not an AudioClip.
        audioclip = Resources.Load(audio) as AudioClip;
        audiosource.clip = audioclip;
        audiosource.Play();
    }

    private void EndAnimation()
    {
        // Clears the director's is_rotating flag once this animation step ends.
        dir.GetComponent<GameDirector>().is_rotating = false;
    }

    private void Destroy()
    {
        dir.GetComponent<GameDirector>().Card_Destroy();
    }

    private void EndAllCardOpen()
    {
        dir.GetComponent<GameDirector>().GameOver();
    }
}
