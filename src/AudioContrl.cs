/*
 * Plays short sound effects by name through one shared AudioSource that survives scene loads.
 * GetInstance finds the scene object named "AudioContrl" or instantiates the Resources prefab,
 * caches it, and returns the same component afterwards.
 */
using UnityEngine;

public class AudioContrl : MonoBehaviour {

   public AudioClip[] clips;

   public AudioSource audiosource;


   private static AudioContrl audiocontrl;
   public static AudioContrl GetInstance()
   {
       if(audiocontrl == null)
       {
           GameObject audiobj = GameObject.Find("AudioContrl");
           if(audiobj != null)
           {
               audiocontrl = audiobj.GetComponent<AudioContrl>();
           }
           else
           {
                audiocontrl = Instantiate(Resources.Load<AudioContrl>("AudioContrl"));
                // Instantiate appends "(Clone)" to the name, so it is renamed to match the Find
                // lookup.
                audiocontrl.name = "AudioContrl";
           }
        }
       return audiocontrl;
   }



    void Awake ()
    {
        DontDestroyOnLoad(gameObject);
    }



    public void PlayAudio(string str)
    {
        // Names map to clips[0] through clips[4], so clips needs five entries; an unknown name
        // keeps the previous clip and replays it.
        switch(str)
        {
            case "Click":
            audiosource.clip = clips[0];
            break;
            case "Roll1":
            audiosource.clip = clips[1];
            break;
            case "Roll2":
            audiosource.clip = clips[2];
            break;
            case "Failed":
            audiosource.clip = clips[3];
            break;
            case "Success":
            audiosource.clip = clips[4];
            break;
        }
        audiosource.Play();
    }
    
}
