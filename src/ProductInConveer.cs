/*
 * Drives a product on the belt: while a code is being scanned, products not yet scanned are
 * frozen; while dragged, the product is pushed toward the cursor; otherwise its velocity fades.
 * Touching the check trigger scans it once and opens its code.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ProductInConveer : MonoBehaviour
{
    bool ActiveTarget=false;

    bool Checked;

    [SerializeField] Image productImage;

    Rigidbody2D rb;

    float Mass;

    public Conveer conveer;

    Color productColor;

    bool isCheck=false;

    Vector3 velocity;
     
    void Start()
    {
        productImage.color = new Color(1,1,1,1);
        rb = GetComponent<Rigidbody2D>();
        Mass = rb.mass;
    }

    void FixedUpdate()
    {
        // isCheck stays true after a scan, so a scanned product is never frozen again.
        if(conveer.IsCodeChecking&& !isCheck)
        {
            rb.isKinematic = true;
            rb.velocity = Vector2.zero;
            rb.freezeRotation = true;
        }
        else if (ActiveTarget)
        {
            MoveProduct();
        }
        else
        {
            rb.isKinematic = false;
            DeleteVelocity();
        }
    }

    private void DeleteVelocity()
    {
        rb.mass = Mass;
        // Keeps 95% of the velocity each physics step, so the product slides to a stop.
        rb.velocity = Vector3.Lerp(rb.velocity,Vector3.zero,0.05f);
    }

    private void MoveProduct()
    {
        velocity = Camera.main.ScreenToWorldPoint(Input.mousePosition) - transform.position;
        // A squared distance of 160 is about 12.6 world units; a cursor farther than that drops
        // the drag.
        if (velocity.sqrMagnitude > 160)
        {
            ActiveTarget = false;
        }
        rb.velocity =velocity*1.5f;
        // Mass is cut to a 25th while dragged and restored by DeleteVelocity.
        rb.mass = Mass/25;
        Vector3 difference = Camera.main.ScreenToWorldPoint(Input.mousePosition) - transform.position;
        difference.Normalize();
        float angle = Mathf.Atan2(difference.y, difference.x) * Mathf.Rad2Deg;
        // The -90 offset turns the product's local up axis toward the cursor.
        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, 0, angle - 90), 1f * Time.deltaTime);
    }

    public void TargetActive()
    {
        ActiveTarget = true;
    }
    public void TargetDeselect()
    {
        ActiveTarget = false;
    }

    public void SetColor(Color color)
    {
        productColor = color;
    }

    public void Checking()
    {
        if(!Checked)
        {
            productImage.color = new Color(1, 1, 1, 0.6f);
            Checked = true;
            isCheck = true;
            conveer.CreateCode(productColor);
        }
       
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "CheckTrigger"&&!conveer.IsCodeChecking)
        {
            Checking();
        }
    }
}
