using UnityEngine;


namespace Ixvavo.MobileTPS
{
	/// <summary>
	/// Each frame the camera takes the zoomed or the normal field of view.
	/// </summary>
	public class GameCamera : MonoBehaviour
	{
		public bool zoomed;
		public float normalFieldOfView = 60f;
		public float zoomedFieldOfView = 35f;

		void Update ()
		{
			GetComponent<Camera> ().fieldOfView = zoomed ? zoomedFieldOfView : normalFieldOfView;
		}
	}
}
