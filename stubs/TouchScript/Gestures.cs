// Stand-in for the TouchScript library's press and release gestures, raised from the engine's
// pointer down and up on the same object.
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace TouchScript.Gestures
{
    public class PressGesture : MonoBehaviour, IPointerDownHandler
    {
        public event EventHandler<EventArgs> Pressed;
        public void OnPointerDown(PointerEventData eventData) => Pressed?.Invoke(this, EventArgs.Empty);
    }

    public class ReleaseGesture : MonoBehaviour, IPointerUpHandler
    {
        public event EventHandler<EventArgs> Released;
        public void OnPointerUp(PointerEventData eventData) => Released?.Invoke(this, EventArgs.Empty);
    }
}
