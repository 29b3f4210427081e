/*
 * Holds the game's audio clips and two audio sources, and exposes itself through a static
 * reference while enabled. Other scripts read clips from that reference and either play one-shots
 * on the main camera's source or swap the clip on _selfAudio through ChangeSound.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{

    public static AudioManager _instance;


    //Bgs
    public AudioClip MenuBg;
    public AudioClip SelectionBg;
    //Character and Enemies
    public AudioClip Hit1;
    public AudioClip Hit2;
    public AudioClip kick1;
    public AudioClip kick2;
    public AudioClip levelFial;
    public AudioClip levelCompleted;
    public AudioClip gotHit;
    public AudioClip enemyDie;
    public AudioClip heroDie;
    public AudioClip sideick;
    public AudioClip enemyWithWeapon;
    public AudioClip enemyHit1;
    public AudioClip enemyHit2;
    public AudioClip flipHit;
    public AudioClip upperCut;
    public AudioClip enemyReaction1;
    public AudioClip enemyReaction2;

    public AudioClip playArea;


    public AudioSource _selfAudio;
    public AudioSource _camAudio;
  
    void OnEnable()
    {
        _instance = this;
        // Needs Camera.main to exist when this is enabled and to carry an AudioSource, otherwise
        // _camAudio ends up null.
        _camAudio = Camera.main.gameObject.GetComponent<AudioSource>();
    }
    void OnDisable()
    {
        _instance = null;
    }
    // Use this for initialization
    void Start()
    {
     
    }

    // Update is called once per frame
    void Update()
    {

    }


    public void ChangeSound(AudioClip _clip)
    {
        // Goes through the static instance, so the clip plays on whichever manager is currently
        // enabled; assigning a clip and calling Play restarts playback from the beginning.
        _instance._selfAudio.clip = _clip;
        _instance._selfAudio.Play();
    }
}
