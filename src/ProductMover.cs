/*
 * Lets the player drag a code image inside its panel, wrapping it to the opposite side when it
 * strays too far. Each new code starts at a random whole-number offset within a quarter of the
 * panel's size from the centre.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ProductMover : MonoBehaviour, IDragHandler
{
    float width;
    float height;
    // Start is called before the first frame update
    private void Start()
    {
        width = GetComponent<RectTransform>().rect.width;
        height = GetComponent<RectTransform>().rect.height;
        ChangeStartPosition();
    }
    public void ChangeStartPosition()
    {
        // The int overload of Random.Range excludes the upper bound.
        float x = UnityEngine.Random.Range((int)-width / 4, (int)width / 4);

        float y = UnityEngine.Random.Range((int)-height / 4, (int)height / 4);
        SetPosition(new Vector2(x, y));
    }

    private void SetPosition(Vector2 position)
    {
        transform.localPosition = position;
    }

    public void OnDrag(PointerEventData eventData)
    {
        // Pointer delta is in screen pixels; dividing by 200 scales it down to world movement.
        transform.position += (Vector3)eventData.delta / 200;
        ReversePosition();
    }

    private void ReversePosition()
    {
        // Only one axis wraps per drag event. Example: width 100 gives a limit of 40, so x = -41
        // jumps to about 35.9.
        if(transform.localPosition.x < -width/2.5f)
        {
            SetPosition(new Vector2(transform.localPosition.x + width / 1.3f, transform.localPosition.y));
        }
        else if(transform.localPosition.x > width / 2.5f)
        {
            SetPosition(new Vector2(transform.localPosition.x - width / 1.3f, transform.localPosition.y));
        }
        else if (transform.localPosition.y < -height / 3f)
        {
            SetPosition(new Vector2(transform.localPosition.x , transform.localPosition.y+height/ 1.5f));
        }
        else if (transform.localPosition.y > height / 3f)
        {
            SetPosition(new Vector2(transform.localPosition.x , transform.localPosition.y - height/ 1.5f));
        }

    }


}
