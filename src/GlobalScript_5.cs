/*
 * Drives one tracked content's animation and sound from shared scene flags. Update starts the
 * enter sequence the first time the tracker flag is seen for this ContentID. While the content is
 * found, Update runs CheckMenuState and then the PlayIndex state machine; otherwise it stops all
 * playback and resets. CheckMenuState turns a button click into a new PlayIndex and clears
 * PlayStart, and each case then starts its animation and sound on its first frame. Here the eat
 * case starts clip 4 together with its animation and clears eat_1 only when that clip ends.
 */
using UnityEngine;

public class GlobalScript_5 : MonoBehaviour
{

    /// <summary>
    /// Current PlayIndexPart code. Button clicks set it, and ROAR and EAT_MEAT set it back to WAIT
    /// when their sound finishes.
    /// </summary>
    public int PlayIndex;
    /// <summary>
    /// False means the selected case still has to start its animation; the case sets it true on
    /// that frame.
    /// </summary>
    public bool PlayStart;
    private GameObject JoyObj;
    private JoyStickScript JoyScript;
    private bool bShowContent;

    /// <summary>
    /// Loaded from audio_path. Indices 0, 1, 3 and 4 are cast to AudioClip, so at least five
    /// entries are needed.
    /// </summary>
    private Object[] audioClips;

    /// <summary>
    /// One-based: ContentID 1 uses bStart[0], and 0 or less indexes out of range.
    /// </summary>
    public int ContentID;
    public string audio_path;

    private AnimationState state;

    private bool bFoundMarker;

    /// <summary>
    /// Keeps the parent's looping sound from being restarted on every frame of a sighting.
    /// </summary>
    private bool sound_onClick = false;

    private readonly string ANI_ENTER = "enter";
    private readonly string ANI_WAIT = "wait";
    private readonly string ANI_WALK = "walk";
    private readonly string ANI_ROAR = "size";
    private readonly string ANI_EAT_MEAT = "eat";

    public bool initFlag = true;
    private enum PlayIndexPart
    {
        PLAY_INDEX_WAIT = 0,
        PLAY_INDEX_WALK,
        PLAY_INDEX_ROAR,
        PLAY_INDEX_EAT_MEAT,
    }
    void Start()
    {
        ValueInit();
    }
    /// <summary>
    /// Runs once before the first Update and requires a JoyStick-tagged object.
    /// </summary>
    void ValueInit()
    {
        JoyObj = GameObject.FindGameObjectWithTag("JoyStick");
        JoyScript = JoyObj.GetComponent<JoyStickScript>();
        PlayIndex = (int)PlayIndexPart.PLAY_INDEX_WAIT;
        PlayStart = false;
        SetAnimationPlayMode();
        GetAudioClips();
        state = animation[ANI_WAIT];
    }

    /// <summary>
    /// Only enter, roar and eat end by themselves; wait and walk repeat until stopped.
    /// </summary>
    void SetAnimationPlayMode()
    {
        transform.animation[ANI_ENTER].wrapMode = WrapMode.Once;
        transform.animation[ANI_WAIT].wrapMode = WrapMode.Loop;
        transform.animation[ANI_WALK].wrapMode = WrapMode.Loop;
        transform.animation[ANI_ROAR].wrapMode = WrapMode.Once;
        transform.animation[ANI_EAT_MEAT].wrapMode = WrapMode.Once;
        transform.animation.Stop();
    }

    void GetAudioClips()
    {
        audioClips = Resources.LoadAll(audio_path);
        transform.audio.Stop();
    }

    void Update()
    {
        // The GUI_base and TrackerCheck tags are looked up each frame and must be present.
        GameObject basebutton = GameObject.FindGameObjectWithTag("GUI_base");
        BasebuttonScript base_script = basebutton.GetComponent<BasebuttonScript>();

        GameObject TrackerCheck = GameObject.FindGameObjectWithTag("TrackerCheck");
        CheckMarkerScript checkMarker = TrackerCheck.GetComponent<CheckMarkerScript>();

        // This step fires once per bStart slot, whichever content is currently found, and turns on
        // walk so button choices apply.
        if(checkMarker.markerfindFlag == true && checkMarker.bStart[ContentID-1] == false)
        {
            base_script.walk = true;
            StartEnterAni();
            checkMarker.bStart[ContentID - 1] = true;
        }
        if (checkMarker.GetFoundContentID(ContentID) == true)
        {
            if (sound_onClick == false)
            {
                transform.parent.audio.loop = true;
                transform.parent.audio.Play();
                sound_onClick = true;
            }
            // The pose is zeroed only when the last recorded content differs. For example,
            // preScriptNum 1 with ContentID 5 zeroes and records 5, and a later refind of 5 keeps
            // the pose.
            if (bFoundMarker == false && checkMarker.preScriptNum != ContentID)
            {
                transform.localEulerAngles = new Vector3(0f, 0f, 0f);
                transform.localPosition = new Vector3(0f, 0f, 0f);
                bFoundMarker = true;
                checkMarker.preScriptNum = ContentID;
            }
            // Any change of PlayIndex made here is seen by the switch on the same frame.
            CheckMenuState();

            // WALK has no case, so choosing it leaves whatever is playing untouched.
            switch (PlayIndex)
            {
                case (int)PlayIndexPart.PLAY_INDEX_WAIT:
                    // On the first WAIT frame, enter plays with clip 0 and wait is queued behind
                    // it with a one-second fade.
                    if (PlayStart == false)
                    {
                        PlayStart = true;
                        initFlag = false;
                        state = animation[ANI_WAIT];

                        transform.audio.loop = false;
                        transform.audio.clip = (AudioClip)audioClips[0];

                        transform.audio.Play();
                        transform.animation.Play(ANI_ENTER);
                        transform.animation.CrossFadeQueued(ANI_WAIT, 1.0f, QueueMode.CompleteOthers);
                    }
                    // After clip 0 ends, clip 1 loops while wait plays. This also picks up clip 1
                    // after a return from ROAR or EAT_MEAT.
                    if (!transform.audio.isPlaying && transform.animation.IsPlaying(ANI_WAIT))
                    {
                        transform.audio.loop = true;
                        transform.audio.clip = (AudioClip)audioClips[1];
                        transform.audio.Play();
                    }
                    break;
                case (int)PlayIndexPart.PLAY_INDEX_ROAR:
                    // This runs only after the entry frame has set PlayStart. Once the roar sound
                    // stops, control goes back to WAIT with clip 1 played once, and PlayStart
                    // stays true so enter does not replay.
                    if (PlayStart == true && transform.audio.isPlaying == false)
                    {
                        transform.audio.Stop();
                        PlayIndex = (int)PlayIndexPart.PLAY_INDEX_WAIT;
                        base_script.roar = false;
                        state = animation[ANI_WAIT];
                        transform.audio.loop = false;
                        transform.audio.clip = (AudioClip)audioClips[1];
                        transform.audio.Play();
                        break;
                    }
                    if (PlayStart == false)
                    {
                        animation.CrossFade(ANI_ROAR, 1.0f);
                        animation.CrossFadeQueued(ANI_WAIT, 1.0f, QueueMode.CompleteOthers, PlayMode.StopSameLayer);
                        PlayStart = true;
                    }
                    // CheckMenuState stopped the audio, so clip 3 starts as soon as the roar
                    // animation is playing.
                    if (!transform.audio.isPlaying && transform.animation.IsPlaying(ANI_ROAR))
                    {
                        transform.audio.loop = false;
                        transform.audio.clip = (AudioClip)audioClips[3];
                        transform.audio.Play();
                    }
                    // roar is cleared when its animation ends, possibly before clip 3 finishes.
                    if (PlayStart == true && !transform.animation.IsPlaying(ANI_ROAR))
                        base_script.roar = false;
                    break;
                case (int)PlayIndexPart.PLAY_INDEX_EAT_MEAT:
                    // Eat ends only when clip 4 stops. Control returns to WAIT with clip 1 played
                    // once, and eat_1 is cleared last; there is no animation-based release as in
                    // ROAR.
                    if (PlayStart == true && transform.audio.isPlaying == false)
                    {
                        transform.audio.Stop();
                        PlayIndex = (int)PlayIndexPart.PLAY_INDEX_WAIT;
                        state = animation[ANI_WAIT];
                        transform.audio.loop = false;
                        transform.audio.clip = (AudioClip)audioClips[1];
                        transform.audio.Play();
                        base_script.eat_1 = false;
                        break;
                    }
                    // On the entry frame, clip 4 starts together with the cross-fade instead of
                    // waiting for the animation. Wait is queued behind eat with a 0.2 second fade.
                    if (PlayStart == false)
                    {
                        animation.CrossFade(ANI_EAT_MEAT, 1.0f);
                        transform.audio.loop = false;
                        transform.audio.clip = (AudioClip)audioClips[4];
                        transform.audio.Play();
                        animation.CrossFadeQueued(ANI_WAIT, 0.2f, QueueMode.CompleteOthers, PlayMode.StopSameLayer);
                        PlayStart = true;
                    }
                    break;
            }
        }
        else 
        {
            // Losing the content resets PlayIndex and bFoundMarker and stops every sound and
            // animation, but leaves PlayStart as it was.
            PlayIndex = (int)PlayIndexPart.PLAY_INDEX_WAIT;
            bFoundMarker = false;
            transform.animation.Stop();
            transform.audio.Stop();
            transform.parent.audio.Stop();
            sound_onClick = false;
        }
    }

    /// <summary>
    /// Checks the GUI_base and GUI_event flags, which must exist. A click is handled before replay,
    /// and each handled flag is cleared so it acts once.
    /// </summary>
    void CheckMenuState()
    {
        GameObject base_menu = GameObject.FindGameObjectWithTag("GUI_base");
        BasebuttonScript base_script = base_menu.GetComponent<BasebuttonScript>();
        GameObject help = GameObject.FindGameObjectWithTag("GUI_event");
        Help_ExitScript help_script = help.GetComponent<Help_ExitScript>();

        int tmpPlayIndex;

        tmpPlayIndex = PlayIndex;

        if (base_script.onclick == true)
        {
            // eat_1 takes priority over roar, and WALK is the fallback. Nothing is chosen while
            // walk is false.
            if (base_script.walk == true)
            {
                if (base_script.eat_1 == true)
                {
                    PlayIndex = (int)PlayIndexPart.PLAY_INDEX_EAT_MEAT;
                }
                else if (base_script.roar == true)
                {
                    PlayIndex = (int)PlayIndexPart.PLAY_INDEX_ROAR;
                }
                else
                {
                    PlayIndex = (int)PlayIndexPart.PLAY_INDEX_WALK;
                }
            }
            // Clearing PlayStart and the sound only on a real change lets the new case start
            // fresh, while a repeated choice keeps running.
            if (tmpPlayIndex != PlayIndex)
            {
                PlayStart = false;
                transform.audio.Stop();
            }
            base_script.onclick = false;
        }
        else if (help_script.replay_onclick == true)
        {
            // Replay zeroes the pose and restarts enter with clip 0 and a queued wait. It then
            // restores the button flags and the joystick's default angle.
            transform.audio.Stop();
            transform.animation.Stop();
            transform.localEulerAngles = new Vector3(0f, 0f, 0f);
            transform.localPosition = new Vector3(0f, 0f, 0f);
            transform.animation.Play(ANI_ENTER);
            transform.audio.loop = false;
            transform.audio.clip = (AudioClip)audioClips[0];
            transform.audio.Play();
            transform.animation.CrossFadeQueued(ANI_WAIT);
            PlayIndex = (int)PlayIndexPart.PLAY_INDEX_WAIT;
            base_script.onclick = false;
            base_script.walk = true;
            base_script.roar = false;
            base_script.eat_1 = false;
            base_script.walk_onClick = false;
            help_script.replay_onclick = false;
            JoyScript.defaultAngle = true;
        }
    }

    /// <summary>
    /// Used from Update once per bStart slot. The one-second cross-fade to wait begins only after
    /// enter has completed.
    /// </summary>
    void StartEnterAni()
    {
        transform.audio.loop = false;
        transform.audio.clip = (AudioClip)audioClips[0];
        transform.audio.Play();
        transform.animation.Play(ANI_ENTER);
        animation.CrossFadeQueued(ANI_WAIT, 1.0f, QueueMode.CompleteOthers);
    }
}
