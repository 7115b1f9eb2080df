// Stand-in for the Unity engine's UI and event system (not Unity): images, texts, buttons, the
// pointer handlers and the UI raycast.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Image : Graphic
    {
        public Sprite sprite, overrideSprite;
    }

    public class Text : Graphic
    {
        public string text;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        /// <summary>What the scene wires to the button.</summary>
        public Action onClick;
        public Image image { get { return GetComponent<Image>(); } }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }

    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem) { }
        public Vector2 position;
        public GameObject pointerDrag;
        public Camera pressEventCamera { get { return Camera.main; } }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }

    public class EventSystem
    {
        public static readonly EventSystem current = new EventSystem();

        /// <summary>The active objects with an enabled Image whose rect holds the point, topmost first.</summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            foreach (GameObject o in Engine.SceneObjects().Reverse())
            {
                Image image = o.GetComponent<Image>();
                Vector2 size = ((RectTransform)o.transform).sizeDelta;
                Vector3 p = o.transform.position;
                // Any enabled Image counts as a hit, whatever its alpha. Unity's raycast also
                // needs a GraphicRaycaster on a canvas and skips graphics whose raycastTarget is
                // off.
                if (o.activeInHierarchy && image && image.enabled
                    && Math.Abs(eventData.position.x - p.x) <= size.x / 2 && Math.Abs(eventData.position.y - p.y) <= size.y / 2)
                    raycastResults.Add(new RaycastResult { gameObject = o });
            }
        }
    }
}
