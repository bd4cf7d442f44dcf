/*
 * Plays background music from one AudioSource that survives scene loads: "uibg" plays clips[0],
 * while "gamebg" plays clips[1] to clips[4] in turn. Update times the current game track against
 * its length and, when it ends, advances to the next track and replays. GetInstance finds or
 * instantiates the object and caches it.
 */
using UnityEngine;

public class MusicContrl : MonoBehaviour {

    public AudioClip[] clips;

    public AudioSource audiosource;
    private static MusicContrl musiccontrl;

    /// <summary>
    /// Index of the current game track, kept in 1 to 4 because clips[0] is the menu track.
    /// </summary>
    private int bgnum=1;

    private bool BegainTime;

    private float ClipTime;

    private float PlayTime;

    public static MusicContrl GetInstance()
    {
        if(musiccontrl==null)
        {
            GameObject musicobj=GameObject.Find("MusicContrl");

            if(musicobj!=null)
            {
                musiccontrl=musicobj.GetComponent<MusicContrl>();
            }
            else
            {
                musiccontrl=Instantiate(Resources.Load<MusicContrl>("MusicContrl"));
                musiccontrl.name="MusicContrl";
            }
        }
        return musiccontrl;
    }


    void Awake () 
    {
        DontDestroyOnLoad(gameObject);
    }
    // Use this for initialization
    void Start () {
        
    }
    

    public void PlayMusic(string str)
    {
        if(str=="uibg")
        {
            // Stopping the timer keeps Update from swapping the menu music for a game track.
            BegainTime=false;

            PlayTime=0;

            bgnum=1;

            audiosource.clip =clips[0];
           
        }
        else if(str=="gamebg")
        {
           GetClip();
        }
        audiosource.Play();
    }

    //获取声音  播放完个数时间
  void GetClip()
 {
     audiosource.clip=clips[bgnum];

     // Update compares accumulated frame time against this length to detect the track's end.
     ClipTime = clips[bgnum].length;  //代表时间
     PlayTime = 0;
      
     BegainTime = true;               //开始记录时间
      
 }



  // Update is called once per frame
    void Update () 
    {
        //检测音乐是否在播放
        if (BegainTime == true)
        {
            //当前播放的时间
            PlayTime += Time.deltaTime;

            // With a 180-second clip, the switch happens on the first frame where the summed
            // deltaTime reaches 180.
            if (PlayTime >= ClipTime) //判断播放时间 是否大于音乐
            {

                BegainTime = false;  //没有时间
                PlayTime = 0;       //没有播放时间

                bgnum += 1;           //播放下一首

                // After clips[4], bgnum becomes 5 and wraps back to 1.
                if (bgnum >=5)
                {
                    bgnum = 1;

                }
               
                // Goes through GetClip, which loads the new track and restarts the timer.
                PlayMusic("gamebg");

            }

        }



    }
}
