/*
 * Base component for level switches. Each switch is configured from a SwitchAttr and can be linked
 * to one other switch. When it starts or finishes, it activates that switch and calls its
 * BeNotify, so configured switches run as a chain. Subclasses override Initilize, BeNotify, the
 * trigger callbacks and Update, and call SetFinish, BeginToNotify and EndToNotify where they
 * choose. Player death and revive messages set and clear isStop and pause or resume this switch's
 * sound. SetData must run before Initilize or either notify method, because those read Attr.
 */
using UnityEngine;
using System.Collections.Generic;

public class BaseSwitch : MonoBehaviour {

    /// <summary>
    /// Parsed from attr.notifyManner. The member name decides whether the linked switch is woken
    /// when this one starts or when it finishes.
    /// </summary>
    private enum NotifyType {  SwitchEndToNotify,SwitchBeginToNotify}

    private NotifyType notifyType;

    /// <summary>
    /// Resolved by LevelSwitchMgr from attr.notifyId. It stays null when that id has no registered
    /// switch, and then both notify methods do nothing.
    /// </summary>
    private BaseSwitch NotifySwitch;

    private SwitchAttr attr;

    private bool isFinish;

    /// <summary>
    /// Set on player death and cleared on revive. Subclasses skip their timer work while it is
    /// true.
    /// </summary>
    protected bool isStop;
    

    public SwitchAttr Attr
    {

        get { return attr; }
        set { attr = value; }
    }

    private AudioSource audioSource;
    public List<AudioClip> clips;
    /// <summary>
    /// Lazily finds this object's AudioSource, adds one if none exists, and caches it.
    /// </summary>
    public AudioSource Audio
    {
        get
        {
            if(audioSource == null)
            {
                audioSource = GetComponent<AudioSource>();
                if (audioSource == null)
                {
                    audioSource = gameObject.AddComponent<AudioSource>();
                }
            }
            return audioSource;
        }
    }

    /// <summary>
    /// Playback never starts on its own; subclasses start sound explicitly.
    /// </summary>
    void Awake() {
        Audio.playOnAwake = false;
        isStop = false;
    }

    /// <summary>
    /// Listeners follow the enabled state, so a switch left inactive by Initilize only hears death
    /// and revive after it is activated.
    /// </summary>
    void OnEnable() {
        Messenger.AddListener<Agent, AgentActionDeath>("MSG_PLAYER_DEATH", onMSG_PLAYER_DEATH);
        Messenger.AddListener<Agent>("MSG_PLAYER_REALIVE", onMSG_PLAYER_REALVE);
    }

    void OnDisable() {
        Messenger.RemoveListener<Agent, AgentActionDeath>("MSG_PLAYER_DEATH", onMSG_PLAYER_DEATH);
        Messenger.RemoveListener<Agent>("MSG_PLAYER_REALIVE", onMSG_PLAYER_REALVE);
    }

    private void onMSG_PLAYER_REALVE(Agent arg1) {
        Audio.UnPause();
        isStop = false;
    }

    void onMSG_PLAYER_DEATH(Agent agent, AgentActionDeath actionDeath) {
        isStop = true;
        Audio.Pause();
    }

   

    /// <summary>
    /// 本地播放
    /// </summary>
    /// <param name="clip"></param>
    /// <param name="isLoop"></param>
    public void SoundPlay(AudioClip clip,bool isLoop) {
        // Local playback only happens when the EnableSound cvar is true. A null clip is ignored.
        if(CVar.GetSafeCvar("EnableSound", false).Boolean)
        {
            if (clip)
            {
                Audio.clip = clip;
                Audio.loop = isLoop;
                Audio.Play();
            }
        }
        
    }

    /// <summary>
    /// A global shot goes through SoundMgr instead of this object's source. Neither path checks
    /// EnableSound here.
    /// </summary>
    public void SoundPlayOneShot(AudioClip clip,bool isGlobal) {
        if (isGlobal)
        {
            SoundMgr.Instance.PlayClip(clip);
        }
        else
        {
            Audio.PlayOneShot(clip);
        }
        
    }
    public void SoundPlayOneShot(string name) {

        SoundMgr.Instance.PlayClip(name);

    }
    public void SoundReset() {
        Audio.loop = false;
        Audio.Stop();
    }

    public void SetData(SwitchAttr switchAttr)
    {
        Attr = switchAttr;

        // notifyManner is only parsed when a link exists. Enum.Parse throws when the text is not a
        // NotifyType member name.
        if(attr.notifyId!=0)
        {
            notifyType = (NotifyType)System.Enum.Parse(typeof(NotifyType), attr.notifyManner);
        }
    }

    

    public void SetNotifySwitch(BaseSwitch notify)
    {
        NotifySwitch = notify;
    }

    public virtual void Initilize()
    {
        // Only Attr.active == 1 starts the switch active. Other switches wait for a notify to
        // activate them.
        gameObject.SetActive(Attr.active == 1);
    }

    public virtual void BeNotify()
    {

    }

    /// <summary>
    /// 任务是否做完
    /// </summary>
    /// <returns></returns>
    public virtual bool IsFinish()
    {
        return isFinish;
    }

    public virtual void SetFinish(bool finished)
    {
        isFinish = finished;
    }

    public virtual void OnTriggerEnter(Collider other)
    {

    }

    public virtual void OnTriggerExit(Collider other)
    {
        
    }

    public virtual void Update()
    {
        if(isStop)
        {
            return;
        }
    }

    /// <summary>
    /// 开始触发下一个任务
    /// </summary>
    public void BeginToNotify()
    {
        // Activating the target first runs its OnEnable, so its message listeners are registered
        // before BeNotify starts it.
        if(Attr.notifyId!=0 && notifyType==NotifyType.SwitchBeginToNotify&&NotifySwitch!=null)
        {
            NotifySwitch.gameObject.SetActive(true);
            NotifySwitch.BeNotify();
        }
    }

    /// <summary>
    /// 结束触发下一个任务
    /// </summary>
    public void EndToNotify()
    {
        if (Attr.notifyId != 0&&notifyType==NotifyType.SwitchEndToNotify && NotifySwitch != null)
        {
            NotifySwitch.gameObject.SetActive(true);
            NotifySwitch.BeNotify();
        }
    }



}
