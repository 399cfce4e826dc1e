/*
 * Starts the agent's firing while the touch button is held and stops it on release.
 */
using UnityEngine;


namespace Ixvavo.MobileTPS
{
	public class TouchScriptButtonFire : TouchScriptButton 
	{
		[HideInInspector]
		public Agent agent;
		protected override void Press_Pressed (object sender, System.EventArgs e)
		{
			base.Press_Pressed (sender, e);
			if(agent == null)
			{
				// Found on the first press and kept for later presses and for release.
				agent = FindObjectOfType<Agent> ();
			}
			agent.behaviour.StartFiring ();
		}
		protected override void Release_Released (object sender, System.EventArgs e)
		{
			base.Release_Released (sender, e);
			agent.behaviour.StopFiring ();
		}
	}
}
