/*
 * Closes the scan code panel once the code touches the check trigger: it plays a sound, waits half
 * a second, hides the panel and reports the scan to the conveer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ProductCode : MonoBehaviour
{
    [SerializeField] Conveer conveer;
    [SerializeField] GameObject codePanel;

    [SerializeField] AudioSource CheckingAU;
    [SerializeField] AudioClip CheckClip;

    bool isChecked = false;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "CheckTrigger")
        {
            if (!isChecked)
            {
                CheckingAU.PlayOneShot(CheckClip);
                CloseCode();
            }
        }
    }

    private void CloseCode()
    {
        StartCoroutine(WaitToClose());
    }

    private IEnumerator WaitToClose()
    {
        // Set before the wait so repeated trigger hits during the half second do not count the
        // same code twice.
        isChecked = true;
        yield return new WaitForSeconds(0.5f);
        codePanel.SetActive(false);
        isChecked = false;
        conveer.CheckProduct();
    }
}
