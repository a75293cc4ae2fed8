/*
 * When the sequencer fires this event, calls PlayAnim on the assigned animator if one is set;
 * ProcessEvent does nothing.
 */
using UnityEngine;
[USequencerEvent("RTM/PlayAnimationController")]
public class USPlayAnimationController : USEventBase {
		
    public AnimatorController animator;
	
	public override void FireEvent()
	{
		if(animator != null){
		animator.PlayAnim();
		}
	}
	
	public override void ProcessEvent(float deltaTime) {
  	}
}
