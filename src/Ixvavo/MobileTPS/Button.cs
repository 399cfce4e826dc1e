/*
 * Holds a pressed flag that input button subclasses keep updated.
 */
using UnityEngine;


namespace Ixvavo.MobileTPS
{
	public class Button : MonoBehaviour
	{
		public bool pressed;

	}
}
