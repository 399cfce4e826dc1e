using UnityEngine;


namespace Ixvavo.MobileTPS
{
	/// <summary>
	/// The player: the camera its animator zooms and the behaviour the fire buttons drive.
	/// </summary>
	public class Agent : MonoBehaviour
	{
		public GameCamera game_camera;
		public AgentBehaviour behaviour;
	}
}
