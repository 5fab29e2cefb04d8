/*
 * Turns an owner agent's entry, stay and exit in a trigger collider into animation, sound, effect
 * toggles, Messenger broadcasts and an optional callback. All events share one TrapMSGData, which
 * OnEnable resets and gives a fresh id. For timed traps, stay time counts from the last enter
 * stamp. When it reaches allTime the trap reports success and runs the exit path. Each exit counts
 * toward triggerMaxTimes, and reaching that limit disables the collider.
 */
using UnityEngine;

/// <summary>
/// 陷进触发器。可以通过该脚本实现播放声效、动画，累计时间，以及回调通知
/// 敌人是否进入等功能。
/// </summary>
[RequireComponent (typeof(Collider))]
public class TrapTrigger : MonoBehaviour {
	//ID
	public static int trapID = 0;

    //事件处理
    public delegate void TriggerEvent(TrapMSGData data);
    public TriggerEvent OnTriggerEventHandler;

    //进入动画，退出动画
    public AnimationClip enterAnimClip;
    public AnimationClip exitAnimClip;

    //进入声效，退出声效
    public AudioClip enterAudioClip;
    public AudioClip exitAudioClip;

    //进入触发，退出的特效
    public GameObject enterEfx;
    public GameObject exitEfx;

    //是否控制物体,激活执行消息
    public bool isControllerGO = false;

    /// <summary>
    /// Each flag lets OnTriggerEventHandler run for its event; the handler receives the shared
    /// trapMSGData.
    /// </summary>
    public bool isBroadcastEnter = false;
    public bool isBroadcastExit = false;
    public bool isBroadcastStay = false;

	//开始激活
	public bool activeOnAwake = true;

	//消息数据
	public TrapMSGData trapMSGData;

	//允许触发的次数
	public int triggerMaxTimes = 999999;

	//是否需要继续累计
	public bool isNeedContinueTrigger = true;
  
	private Animation _animation;
	
	private AudioSource _audioSource;
	
	private Collider _trigger;
	/// <summary>
	/// Counts exits, including those caused by a finished timer, and is zeroed on every OnEnable.
	/// </summary>
	private int _triggerTimes = 0;
	//最后一次触发的时间
	private float _lastEnterTime;

	private Renderer _render;

	int roleInstanceID = 0;

	void Awake(){
		_animation = GetComponentInChildren<Animation> ();
		_audioSource = GetComponentInChildren<AudioSource> ();
		_trigger = GetComponent(typeof(Collider)) as Collider;
		_render = GetComponent<Renderer> ();
	}

	void OnEnable () {
		// trapID is static, so every enable of any trap takes the next number: two traps enabled
		// in turn get 1 and 2, and re-enabling the first gets 3.
		trapID++;
		trapMSGData.Reset ();
		trapMSGData.id = trapID;
		trapMSGData.owner = GetComponentInParent<Agent> ();
		_triggerTimes = 0;

		if (isControllerGO) {
			// Shows the renderer again, undoing the hide that OnStay applies when a timed trap
			// completes.
			_render.enabled = true;
		}
        ActiveTrigger(activeOnAwake);
	}

    /// <summary>
    /// 激活碰撞盒
    /// </summary>
    public void ActiveTrigger(bool isBool)
    {
        _trigger.enabled = isBool;
    }

    /// <summary>
    /// 进入陷阱区域
    /// </summary>
	private void OnEnter()
    {
        // Stay time is measured from this stamp.
        _lastEnterTime = Time.timeSinceLevelLoad;
        //播放动画
        if (_animation  != null && enterAnimClip != null && !_animation.IsPlaying(enterAnimClip.name))
        {
			// The IsPlaying check keeps a running clip from restarting; PlayNow cross-fades into
			// it over 0.1 s at once.
			_animation.CrossFadeQueued(enterAnimClip.name, 0.1f, QueueMode.PlayNow);
        }

        //播放声音
        if (CVar.GetSafeCvar("EnableSound", true).Boolean && _audioSource != null && enterAudioClip != null)
        {
            _audioSource.clip = enterAudioClip;
            _audioSource.Play();
        }

        if (enterEfx != null)
        {
            enterEfx.SetActive(true);

            if (exitEfx != null)
            {
                exitEfx.SetActive(false);
            }
        }

        //发送通知
		if (trapMSGData.isNeedMsg)
        {
			// Enter broadcasts need only isNeedMsg, while exit and stay broadcasts also need
			// isContinueMsg.
			Messenger.Broadcast<TrapMSGData> ("MSG_TRAP_PROGRESS", trapMSGData);
        }

        //回调
        if (isBroadcastEnter && OnTriggerEventHandler != null)
        {
			OnTriggerEventHandler(trapMSGData);
        }
    }

    /// <summary>
    /// 离开陷阱区域
    /// </summary>
	private void OnExit()
    {
        //播放动画
        if (_animation != null && exitAnimClip != null && !_animation.IsPlaying(exitAnimClip.name))
        {
			_animation.CrossFadeQueued(exitAnimClip.name, 0.1f, QueueMode.PlayNow);
        }

        //播放声音
        if (CVar.GetSafeCvar("EnableSound", true).Boolean && _audioSource != null && exitAudioClip != null)
        {
            _audioSource.clip = exitAudioClip;
            _audioSource.Play();
        }

        if (exitEfx != null)
        {
            exitEfx.SetActive(true);

            if (enterEfx != null)
            {
                enterEfx.SetActive(false);
            }
        }

        //发送通知
		if (trapMSGData.isNeedMsg && trapMSGData.isContinueMsg)
		{
			Messenger.Broadcast<TrapMSGData> ("MSG_TRAP_PROGRESS", trapMSGData);
		}

        //回调
        if (isBroadcastExit && OnTriggerEventHandler != null)
        {
			OnTriggerEventHandler(trapMSGData);
        }

		// The clearing comes after the broadcast and callback, so listeners still see the time
		// built up before the exit.
		if(trapMSGData.isExitReturnZero){
			//将已经累积的时间归零
			trapMSGData.passTime = 0;
		}

		_triggerTimes ++;
		// Reaching the limit disables the collider, which stops further trigger callbacks until
		// ActiveTrigger(true) or a re-enable; with the default value that takes 999999 exits.
		if(_triggerTimes >= triggerMaxTimes){
			//到达触发最大值，不再允许触发陷阱
			ActiveTrigger(false);
		}

    }

    private void OnStay()
    {
        //记录当前事件已经停留的时间
        trapMSGData.passTime = Time.timeSinceLevelLoad - _lastEnterTime;

        //如果到达约定时间
        if (trapMSGData.passTime >= trapMSGData.allTime)
        {
            trapMSGData.isSuccess = true;

			if (isControllerGO) {
				_render.enabled = false;
			}

            // A finished timer counts as an exit, and the stamp is renewed so counting restarts.
            // With allTime 3 and entry at 10 s, the frame at 13.02 s reports success, and the next
            // stay starts near 0; with isExitReturnZero, the broadcast below carries passTime 0
            // and isSuccess true.
            OnExit();
            _lastEnterTime = Time.timeSinceLevelLoad;
        }

        //发送数据
		if (trapMSGData.isNeedMsg && trapMSGData.isContinueMsg)
		{
			Messenger.Broadcast<TrapMSGData> ("MSG_TRAP_PROGRESS", trapMSGData);
		}

        //调用回调
        if (isBroadcastStay && OnTriggerEventHandler != null)
        {
			OnTriggerEventHandler(trapMSGData);
        }
    }

    //当触发
    void OnTriggerEnter(Collider other)
    {
        //只有英雄才触发陷阱
        Agent a = other.gameObject.GetComponent<Agent>();
        if (a && a.IsOwner)
        {
			// Records the entering collider so OnTriggerStay reacts only to that collider.
			if(roleInstanceID == 0 || roleInstanceID != other.GetInstanceID())
			{
				roleInstanceID = other.GetInstanceID();
			}
			trapMSGData.trapEvent = ETrapEvent.Enter;
			OnEnter ();
        }
    }

    //当离开
    void OnTriggerExit(Collider other)
    {
        Agent a = other.gameObject.GetComponent<Agent>();
		if (a && a.IsOwner) {
			trapMSGData.trapEvent = ETrapEvent.Exit;
			OnExit ();
		}
    }

    void OnTriggerStay(Collider other)
    {
		// Timers of 0.01 s or less never run the stay logic.
		if (roleInstanceID == other.GetInstanceID() && trapMSGData.allTime > 0.01f) {
			trapMSGData.trapEvent = ETrapEvent.Stay;
			OnStay ();
		}
    }

    //防止Exit状态之后，OnStay不在的问题
    void Update()
    {
		// With isNeedContinueTrigger false, once an exit has happened OnStay runs every frame
		// without any collider contact, so passTime keeps counting from the last stamp.
		if(!isNeedContinueTrigger && trapMSGData.trapEvent == ETrapEvent.Exit)
        {
			OnStay ();
        }
    }
    
    //陷阱类型
    public enum ETrapType { 
        None = 0,
		Treasure =1,//宝箱 
		Door1 = 2//踩一次门
    }

    //陷阱事件
	public enum ETrapEvent { None = 0,Enter=1,Exit=2,Stay=3}

	/// <summary>
	/// One instance per trap is passed by reference to handlers and listeners, and later events
	/// keep modifying that same object.
	/// </summary>
	[System.Serializable]//序列化对象，这样可以在编辑器中显示对象
	//陷阱事发送消息的格式
	public class TrapMSGData{
		//陷阱ID
		public int id = 0;

		//陷阱类型
		public ETrapType trapType = ETrapType.None;
		//当前事件
		[System.NonSerialized]
		public ETrapEvent trapEvent = ETrapEvent.None;

		//全部时间
		public float allTime= 0;
		//已经进行的时间
		[System.NonSerialized]
		public float passTime = 0;

		//是否发送消息
		public bool isNeedMsg = false;
		//是否发送持续消息（除了Enter | Exit之外，是否发Trigger的消息）
		public bool isContinueMsg = false;
		
		//是否达到目标时间
		[System.NonSerialized]
		public bool isSuccess = false;

		//事件所在的行为者（发起者）
		[System.NonSerialized]
		public Agent owner = null;

		//离开是否清0
		public bool isExitReturnZero = true;

		//重置
		protected internal void Reset(){
			// Clears only the runtime fields, so configured values such as allTime and the message
			// flags survive; OnEnable overwrites id right after.
			owner = null;
			isSuccess = false;
			passTime = 0;
			trapEvent = ETrapEvent.None;
		}
	}
}
