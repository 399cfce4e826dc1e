/*
 * Zooms the agent's game camera when its animator enters shoot and unzooms on hide or run.
 */
using UnityEngine;

namespace Ixvavo.MobileTPS
{
	public class SentEvent : StateMachineBehaviour
	{
		static Agent agent;

		override public void OnStateEnter(Animator animator,AnimatorStateInfo stateInfo,int layerIndex)
		{
			if (agent == null)
			{
				// Static, so the Agent of the first animator to enter a state is kept and used by
				// every instance afterwards.
				agent = animator.GetComponent<Agent> ();
			}
			if(stateInfo.IsName("hide"))
			{
				agent.game_camera.zoomed = false;
			}
			if(stateInfo.IsName("run"))
			{
				agent.game_camera.zoomed = false;
			}
			if(stateInfo.IsName("shoot"))
			{
				agent.game_camera.zoomed = true;
			}
		}
	}
}
