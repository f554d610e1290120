/*
 * Lets the mouse drag this object at a fixed screen depth. The press stores that depth and the
 * object's offset from the cursor, and each drag event reprojects the cursor at the same depth and
 * adds the offset back.
 */
using UnityEngine;

namespace AraSamples
{
    public class ObjectDragger : MonoBehaviour
    {
        private Vector3 screenPoint;
        private Vector3 offset;

        void OnMouseDown()
        {
            screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);

            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));

        }

        void OnMouseDrag()
        {
            Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);

            transform.position = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;

        }
    }
}
