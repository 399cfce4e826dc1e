using UnityEngine;


namespace Ixvavo.MobileTPS
{
	/// <summary>
	/// While firing, one shot every fireRate seconds of the chosen gun. A shot kills one zombie, if
	/// there is one, and scores it.
	/// </summary>
	public class AgentBehaviour : MonoBehaviour
	{
		bool firing;
		float nextShot;

		public void StartFiring ()
		{
			GetComponent<Animator> ().Play ("shoot");
			firing = true;
		}

		public void StopFiring ()
		{
			GetComponent<Animator> ().Play ("hide");
			firing = false;
		}

		void Update ()
		{
			nextShot -= Time.deltaTime;
			if (firing && nextShot <= 0)
			{
				nextShot = Game.instance.guns[PlayerPrefs.GetInt ("GunIndex", 0)].fireRate;
				GameObject zombie = GameObject.FindGameObjectWithTag ("Enemy");
				if (zombie != null)
				{
					Destroy (zombie);
					Game._lvlScore++;
				}
			}
		}
	}
}
