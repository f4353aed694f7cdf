/*
 * Shows this object's child renderers, particle systems and audio only while the tracker reports
 * tracking and the selected target is playing its "enter" animation. Start hides every renderer
 * and stops all particles and sound. Each Update then picks, from the objects tagged "Target1",
 * the one whose child ContentIDScript ID equals the ID held by Help_ExitScript, and passes the
 * combined condition to RenderControl.
 */
using UnityEngine;

public class EnterParticle : MonoBehaviour {
	
	GameObject[] Targets;
	GameObject Target;
	ContentIDScript script_ContentId;
	Help_ExitScript script_Help;
	
	private ParticleSystem[] particleSystems;
	
	/// <summary>
	/// Set once particles have been started, so RenderControl starts them only on the first visible
	/// frame and does not restart them on every later frame.
	/// </summary>
	bool isPlay;
	
	void Start () {
	
		Targets = GameObject.FindGameObjectsWithTag("Target1");
		script_Help = GameObject.FindGameObjectWithTag ("GUI_event").GetComponent<Help_ExitScript> ();
		
		SetRenderControl(false);
		
		particleSystems = transform.GetComponentsInChildren<ParticleSystem>();
		foreach (ParticleSystem ps in particleSystems)
		{
			if (ps != null)
			{
				if(ps.isStopped == false)
				{
					ps.Stop();
					ps.Clear();
				}
			}
		}
		
		transform.audio.loop = false;
		transform.audio.Stop();
	}
	
	// Update is called once per frame
	void Update () {
		
		bool tracking = script_Help.GetTrackerState ();
		for(int i = 0; i < Targets.Length; i++)
		{
			script_ContentId = Targets[i].GetComponentInChildren<ContentIDScript>();
			// When several targets share the ID, the last one in the array wins; when none match,
			// Target keeps the value it had before.
			if(script_Help.ContentID == script_ContentId.ContentID)
			{
				Target = Targets[i];
			}
		}
		
		if(tracking == true && Target.transform.animation.IsPlaying("enter") == true)
		{
			RenderControl(true);
		}else{
			RenderControl(false);
		}
	}
	
	// 파티클, 모델링 Enable 제어함수 
	void RenderControl(bool flag)
	{
		if(flag == true)
		{
			SetRenderControl(true);
			
			foreach (ParticleSystem ps in particleSystems)
			{
				if (ps != null)
				{
					
					if(ps.isPlaying == false && isPlay == false) 
					{
						ps.Play();

						if(transform.audio.isPlaying == false)
							transform.audio.Play();
					}
				}
			}
			
			isPlay = true;
		}else{
			
			SetRenderControl(false);
			
			foreach (ParticleSystem ps in particleSystems)
			{
				if (ps != null)
				{
					if(ps.isStopped == false)
					{
						ps.Stop();
						ps.Clear();
						
						// Sound stops only when at least one particle system was still running.
						if(transform.audio.isPlaying == true)
							transform.audio.Stop();
					}
				}
			}
			
			isPlay = false;
		}
		
	}
	
	// 모델링 Enable 제어함수 
	void SetRenderControl(bool flag)
	{
		Renderer[] ParentRenders = transform.GetComponentsInChildren<Renderer>();
		foreach (Renderer render in ParentRenders )
		{			
			render.enabled = flag;				
		}
	}
}
