/*
 * Plays one tracked content's animation and sound each frame, using state it shares with the
 * scene's GUI_base, GUI_event, TrackerCheck and JoyStick objects. Update starts the enter sequence
 * the first time the tracker flag is seen for this ContentID. While the tracker reports this
 * content as found, Update calls CheckMenuState before running the PlayIndex state machine, so the
 * switch sees any click handled on that frame. When the content is not found, Update stops
 * everything and resets. PlayStart records whether the current case has started, and ROAR and
 * EAT_MEAT clear their button flags on BasebuttonScript as they finish.
 */
using UnityEngine;

public class GlobalScript_4 : MonoBehaviour
{

    /// <summary>
    /// Selected action as a PlayIndexPart code. CheckMenuState sets it from the button flags, and
    /// ROAR and EAT_MEAT set it back to WAIT when their sound ends.
    /// </summary>
    public int PlayIndex;
    /// <summary>
    /// False means the selected case has not started yet. That case starts its animation and sets
    /// this true, and CheckMenuState clears it whenever PlayIndex changes.
    /// </summary>
    public bool PlayStart;
    private GameObject JoyObj;
    private JoyStickScript JoyScript;
    private bool bShowContent;

    /// <summary>
    /// All assets under audio_path. Entries 0, 1, 3 and 4 are cast to AudioClip, so the folder
    /// needs at least five assets and those entries must be clips.
    /// </summary>
    private Object[] audioClips;

    /// <summary>
    /// One-based slot in CheckMarkerScript.bStart: ContentID 3 reads bStart[2], so a value below 1
    /// indexes out of range.
    /// </summary>
    public int ContentID;
    public string audio_path;

    private AnimationState state;

    private bool bFoundMarker;

    /// <summary>
    /// Makes the parent's looping sound start once per sighting rather than being restarted every
    /// frame.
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
    /// Start runs this before the first Update, so JoyScript and audioClips are set by then. The
    /// scene needs an object tagged JoyStick.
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
    /// Enter, roar and eat stop at their end, while wait and walk loop. The final Stop leaves
    /// nothing playing until a case or StartEnterAni starts a clip.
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
        // These objects are looked up again every frame, so the GUI_base and TrackerCheck tags
        // must exist the whole time this runs.
        GameObject basebutton = GameObject.FindGameObjectWithTag("GUI_base");
        BasebuttonScript base_script = basebutton.GetComponent<BasebuttonScript>();

        GameObject TrackerCheck = GameObject.FindGameObjectWithTag("TrackerCheck");
        CheckMarkerScript checkMarker = TrackerCheck.GetComponent<CheckMarkerScript>();

        // This runs whether or not this content is the one found below. It enables walking, starts
        // enter and marks the slot so the step does not repeat.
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
            // This resets the pose only on a new sighting when another content was recorded last.
            // With preScriptNum 2 and ContentID 4 it resets and records 4, while losing and
            // refinding 4 leaves the pose alone.
            if (bFoundMarker == false && checkMarker.preScriptNum != ContentID)
            {
                transform.localEulerAngles = new Vector3(0f, 0f, 0f);
                transform.localPosition = new Vector3(0f, 0f, 0f);
                bFoundMarker = true;
                checkMarker.preScriptNum = ContentID;
            }
            // A click on this frame changes PlayIndex and clears PlayStart before the case below
            // runs.
            CheckMenuState();

            // PLAY_INDEX_WALK has no case, so while it is selected this switch leaves animation
            // and sound as they are.
            switch (PlayIndex)
            {
                case (int)PlayIndexPart.PLAY_INDEX_WAIT:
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
                    // Once clip 0 ends and wait is playing, clip 1 loops. On a return from ROAR or
                    // EAT_MEAT, clip 1 was started once, and this same test makes it loop after
                    // that play.
                    if (!transform.audio.isPlaying && transform.animation.IsPlaying(ANI_WAIT))
                    {
                        transform.audio.loop = true;
                        transform.audio.clip = (AudioClip)audioClips[1];
                        transform.audio.Play();
                    }
                    break;
                case (int)PlayIndexPart.PLAY_INDEX_ROAR:
                    // This check runs first so it only fires from a frame after entry. When the
                    // roar sound stops, control returns to WAIT with clip 1 played once. PlayStart
                    // stays true, so WAIT does not replay enter.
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
                    // CheckMenuState stopped the audio on the change, so clip 3 normally starts on
                    // the entry frame once the roar animation is playing.
                    if (!transform.audio.isPlaying && transform.animation.IsPlaying(ANI_ROAR))
                    {
                        transform.audio.loop = false;
                        transform.audio.clip = (AudioClip)audioClips[3];
                        transform.audio.Play();
                    }
                    // The button flag is released when the roar animation stops, even if clip 3 is
                    // still sounding.
                    if (PlayStart == true && !transform.animation.IsPlaying(ANI_ROAR))
                        base_script.roar = false;
                    break;
                // Same sequence as ROAR, using the eat animation, clip 4 and eat_1.
                case (int)PlayIndexPart.PLAY_INDEX_EAT_MEAT:
                    if (PlayStart == true && transform.audio.isPlaying == false)
                    {
                        transform.audio.Stop();
                        PlayIndex = (int)PlayIndexPart.PLAY_INDEX_WAIT;
                        base_script.eat_1 = false;
                        state = animation[ANI_WAIT];
                        transform.audio.loop = false;
                        transform.audio.clip = (AudioClip)audioClips[1];
                        transform.audio.Play();
                        break;
                    }
                    if (PlayStart == false)
                    {
                        animation.CrossFade(ANI_EAT_MEAT, 1.0f);
                        animation.CrossFadeQueued(ANI_WAIT, 1.0f, QueueMode.CompleteOthers, PlayMode.StopSameLayer);
                        PlayStart = true;
                    }
                    if (!transform.audio.isPlaying && transform.animation.IsPlaying(ANI_EAT_MEAT))
                    {
                        transform.audio.loop = false;
                        transform.audio.clip = (AudioClip)audioClips[4];
                        transform.audio.Play();
                    }
                    if (PlayStart == true && !transform.animation.IsPlaying(ANI_EAT_MEAT))
                        base_script.eat_1 = false;
                    break;
            }
        }
        else 
        {
            // Lost content returns to WAIT and silences both its own and its parent's audio.
            // PlayStart is left unchanged.
            PlayIndex = (int)PlayIndexPart.PLAY_INDEX_WAIT;
            bFoundMarker = false;
            transform.animation.Stop();
            transform.audio.Stop();
            transform.parent.audio.Stop();
            sound_onClick = false;
        }
    }

    void CheckMenuState()
    {
        GameObject base_menu = GameObject.FindGameObjectWithTag("GUI_base");
        BasebuttonScript base_script = base_menu.GetComponent<BasebuttonScript>();
        GameObject help = GameObject.FindGameObjectWithTag("GUI_event");
        Help_ExitScript help_script = help.GetComponent<Help_ExitScript>();

        int tmpPlayIndex;

        tmpPlayIndex = PlayIndex;

        // A pending click is handled before a replay request, and each handled request clears its
        // own flag.
        if (base_script.onclick == true)
        {
            // A choice applies only while walk is set. eat_1 wins over roar, and with neither set
            // the choice is WALK.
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
            // Only a real change restarts the action, so pressing the running action again leaves
            // it playing.
            if (tmpPlayIndex != PlayIndex)
            {
                PlayStart = false;
                transform.audio.Stop();
            }
            base_script.onclick = false;
        }
        else if (help_script.replay_onclick == true)
        {
            // Replay stops everything, zeroes the local pose and reruns enter with clip 0,
            // followed by wait with the default fade. It then resets the menu flags and sets the
            // joystick back to its default angle.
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
    /// Plays clip 0 with enter and queues wait with a one-second fade, which starts only after
    /// enter has finished.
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
