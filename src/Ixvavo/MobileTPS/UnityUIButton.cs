/*
 * Mirrors Unity UI pointer down and up into the inherited pressed flag; subclasses override both
 * handlers and call base first.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Ixvavo.MobileTPS
{
	public class UnityUIButton : Button,IPointerDownHandler, IPointerUpHandler 
	{
		#region IPointerDownHandler implementation
		public virtual void OnPointerDown (PointerEventData eventData)
		{
			
			pressed = true;
		}

		#endregion

		#region IPointerUpHandler implementation
		public virtual void OnPointerUp (PointerEventData eventData)
		{
			pressed = false;
		}

		#endregion

	}
}
