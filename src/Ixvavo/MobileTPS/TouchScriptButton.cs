using TouchScript.Gestures;
using UnityEngine;


namespace Ixvavo.MobileTPS
{
	/// <summary>
	/// Holds press state from the object's TouchScript press and release gestures.
	/// </summary>
	public class TouchScriptButton : Button
	{
		void Awake ()
		{
			GetComponent<PressGesture> ().Pressed += Press_Pressed;
			GetComponent<ReleaseGesture> ().Released += Release_Released;
		}

		protected virtual void Press_Pressed (object sender, System.EventArgs e)
		{
			pressed = true;
		}

		protected virtual void Release_Released (object sender, System.EventArgs e)
		{
			pressed = false;
		}
	}
}
