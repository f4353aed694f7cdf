/*
 * Moves and animates one character from a shared on-screen joystick while its tracked content is
 * found. Start loads the clips under audio_path and finds JoyStickScript by the "JoyStick" tag;
 * each Update looks up BasebuttonScript and CheckMarkerScript by tag. While ContentID is found, a
 * touched joystick eases the heading, facing and position, and the walk, roar and eat_1 flags gate
 * the wait and walk animations and sounds; otherwise every foot effect is hidden.
 */
using UnityEngine;

public class WalkScript1 : MonoBehaviour {

	GameObject obj;
	JoyStickScript script;
	public Vector3 turn;
	Vector2 move;
	Vector3 movePos;
	Vector3 natural_Rot;
	Vector3 natural_Pos;
	public bool bShowContent;
	public int ContentID;
	public bool PosFix;
	Vector3 Now_Pos, fix_pos;

	/// <summary>
	/// Heading in degrees, eased each touched frame toward JoyStickScript.MoveAngle and used for
	/// both the facing and the step direction.
	/// </summary>
	float moveAngle;
	
    public int cnt = 0;
	float touchMoveAtan;
	float touchMoveAngle;

	bool evenflag;
    Object[] audioClips;

    public string audio_path;
    private GlobalScript_1 GloScript;

	/* AnimationValues */
	string ANI_WAIT = "wait";
	string ANI_WALK = "walk";
	string ANI_WAIT_1 = "wait_1";
	string ANI_WALK_1 = "walk_1";

    /// <summary>
    /// Largest heading change per frame in degrees; a smaller remaining gap is closed at once.
    /// </summary>
    private float rotation_speed = 8f;
    private float lockAngle = 10f;

    float AniTime;

    AnimationState state;
    int effectCount;

    public GameObject[] footEffect;
    Vector3 ObjPosion;
    public GameObject[] footDummy;

	
	/*===========Init==========*/
	void Start () {

        /* Audio Clip 가져오기 */
        GetAudioClips();

        GloScript = GetComponent<GlobalScript_1>();

		// An object tagged JoyStick with JoyStickScript must exist when Start runs; Update reads
		// its touchIn, MoveAngle and defaultAngle every frame.
		obj = GameObject.FindGameObjectWithTag ("JoyStick");
		script = obj.GetComponent<JoyStickScript>();
	}

    void GetAudioClips()
    {
        // Update needs at least three entries from audio_path: index 1 for waiting and 2 for
        // walking.
        audioClips = Resources.LoadAll(audio_path);

        audio.Stop();
    }

	/*==========update()==========*/
	void Update () {
		GameObject obj_2 = GameObject.FindGameObjectWithTag ("GUI_base");
		BasebuttonScript script_2 = obj_2.GetComponent<BasebuttonScript>();

		CheckMarkerScript checkscript = GameObject.FindGameObjectWithTag("TrackerCheck").GetComponent<CheckMarkerScript>();

        if (checkscript.GetFoundContentID(ContentID))
        {
            turn = transform.localEulerAngles;

            /*----------------------WalkScript---------------------*/
            if (script.touchIn)
            {
                if (script.MoveAngle > moveAngle)
                {
                    // Target less than half a turn above: step up by rotation_speed, snapping once
                    // the gap is under it. From 20 toward 100 it goes 28, 36, up to 92, then 100.
                    if (script.MoveAngle - moveAngle < 180f)
                    {
                        if (script.MoveAngle - moveAngle < rotation_speed)
                        {
                            moveAngle = script.MoveAngle;
                        }
                        else
                        {
                            moveAngle += rotation_speed;
                        }

                    }
                    else if (script.MoveAngle - moveAngle > 180f)
                    {
                        // Target more than half a turn above is nearer going down through 0. From
                        // 10 toward 350 it goes 2, then -6 wrapped to 354, then snaps to 350.
                        moveAngle -= rotation_speed;
                        if (moveAngle < 0f)
                        {
                            moveAngle += 360;
                        }
                    }
                }
                else
                {
                    if (moveAngle - script.MoveAngle < 180f)
                    {
                        if (moveAngle - script.MoveAngle < rotation_speed)
                        {
                            moveAngle = script.MoveAngle;

                        }
                        else
                        {
                            moveAngle -= rotation_speed;
                        }
                    }
                    else if (moveAngle - script.MoveAngle > 180f)
                    {
                        moveAngle += rotation_speed;
                        // Wraps back past 360. From 350 toward 10 it goes 358, then 6, then 10
                        // through the first branch.
                        if (moveAngle > 360f)
                        {
                            moveAngle -= 360;
                        }
                    }
                }

                // Facing is 270 minus moveAngle, kept non-negative. moveAngle 300 gives 330 and 90
                // gives 180.
                if (270f - moveAngle < 0f)
                {
                    turn.y = (270f - moveAngle) + 360f;
                }
                else
                {
                    turn.y = 270f - moveAngle;
                }

                transform.localEulerAngles = turn;

                float f = moveAngle * Mathf.PI / 180f;

                move.x = Mathf.Cos(f);
                move.y = Mathf.Sin(f);

                // Step of 0.02 local units per frame, not scaled by frame time; subtracting it
                // moves heading 0 toward negative x and heading 90 toward negative z.
                move.x *= 0.02f;
                move.y *= 0.02f;

                movePos = transform.localPosition;
                movePos.x -= move.x;
                movePos.z -= move.y;

                transform.localPosition = movePos;
            }
            else
            {
                // Untouched: each foot effect whose animation has finished is hidden, while ones
                // still playing stay visible.
                for (int i = 0; i < footEffect.Length; i++)
                {
                    if (!footEffect[i].transform.animation.isPlaying)
                    {
                        SetRenderControl(footEffect[i], false);
                    }
                }

            }
            // Runs after the joystick facing, so defaultAngle forces 340 degrees this frame even
            // while walking.
            if (script.defaultAngle)
            {
                turn.y = 340f;
                transform.localEulerAngles = turn;
            }

            if (script_2.walk)
            {
                if (!script_2.roar && !script_2.eat_1)
                {
                    // Wait starts only when it is not already playing and neither enter nor
                    // GloScript.initFlag is active; the IsPlaying test keeps the looped sound from
                    // restarting each frame.
                    if (!script.touchIn && !animation.IsPlaying(ANI_WAIT) && !animation.IsPlaying("enter") && !GloScript.initFlag)
                    {
                        audio.Stop();
                        audio.loop = true;
                        audio.clip = (AudioClip)audioClips[1];
                        audio.Play();
                        animation.CrossFade(ANI_WAIT, 0.5f);
                    }
                    else if (script.touchIn && !animation.IsPlaying(ANI_WALK))
                    {
                        // Walk starts only on frames where it is not yet playing, and effectCount
                        // restarts at 0 with it.
                        state = animation[ANI_WALK];
                        audio.loop = true;
                        audio.clip = (AudioClip)audioClips[2];
                        audio.Play();
                        animation.CrossFade(ANI_WALK, 0.5f);
                        effectCount = 0;
                    }
                }
            }

            evenflag = false;
        }
        else
        {
            for (int i = 0; i < footEffect.Length; i++)
            {
                SetRenderControl(footEffect[i],false);
            }
        }
	}	//void update 끝.
	
	
	


    /// <summary>
    /// Sets enabled to flag on each Renderer of Obj and its children, writing only those that
    /// differ.
    /// </summary>
    void SetRenderControl(GameObject Obj, bool flag)
    {
        Renderer[] renderers;

        renderers = Obj.transform.GetComponentsInChildren<Renderer>();

        foreach (Renderer rendChild in renderers)
        {
            if (rendChild.enabled != flag)
            {
                rendChild.enabled = flag;
            }

        }
    }

}
