/*
 * Unity UI version of the fire button: pointer down starts the Agent's firing, pointer up stops
 * it.
 */
using UnityEngine;


namespace Ixvavo.MobileTPS
{
	public class UnityUIButtonFire : UnityUIButton 
	{
		[HideInInspector]
		public Agent agent;

		public override void OnPointerDown (UnityEngine.EventSystems.PointerEventData eventData)
		{
			base.OnPointerDown (eventData);
			if(agent == null)
			{
				// Looked up once on the first press; the release handler relies on it.
				agent = FindObjectOfType<Agent> ();
			}
			agent.behaviour.StartFiring ();
		}

		public override void OnPointerUp (UnityEngine.EventSystems.PointerEventData eventData)
		{
			base.OnPointerUp (eventData);
			agent.behaviour.StopFiring ();
		}

	}
}
