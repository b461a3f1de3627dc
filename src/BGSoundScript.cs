/*
 * Keeps one background-audio object alive across scene loads and, every frame, disables its
 * AudioSource while any object tagged gameplaysound exists, enabling it again otherwise.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class BGSoundScript : MonoBehaviour
{

    private Scene Current;
    private string currentname;
    private AudioSource Clip;
    GameObject GP;



    public bool snd = true;

    void Start()
    {
        Current = SceneManager.GetActiveScene();
        currentname = Current.name;
    }

    private static BGSoundScript instance = null;
    public static BGSoundScript Instance
    {
        get { return instance; }
    }


    void Awake()
    {
        // A duplicate that arrives with a newly loaded scene destroys itself, so the first
        // instance survives.
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        else
        {
            instance = this;
        }
        DontDestroyOnLoad(this.gameObject);
    }


    void Update()
    {
        // Checked again each frame, so the sound follows whichever scene is currently loaded.
        Clip = GetComponent<AudioSource>();
        GP = GameObject.FindGameObjectWithTag("gameplaysound");
        if (GP != null)
        {
            Clip.enabled = false;
        }
        else if(GP == null)
        {
            Clip.enabled = true;
        }
    }
}
