/*
 * Tracks the InterractObjects whose triggers the player is inside. The last list entry is the
 * selected one: the arrow points at it and Interract tries it first. Objects join only if
 * CheckInterractable passes on entry, leave on trigger exit, and can be rotated with the
 * ObjectSwitch button. Objects flagged WaitInterracing start a timed interaction that fills
 * WaitSlider and blocks further input until the slider is full.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PlayerInterract : MonoBehaviour
{
    [SerializeField] private GameObject InterractButton;
    [SerializeField] private GameObject selectArrow;
    [SerializeField] private Slider WaitSlider;

    /// <summary>
    /// Order matters: the last entry is the current selection.
    /// </summary>
    private System.Collections.Generic.List<InterractObject> Objects;

    private bool InInterract = false;
    private bool waiting = false;
    private void Start()
    {
        Objects = new System.Collections.Generic.List<InterractObject>();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.GetComponent<InterractObject>())
        {
            InterractObject Object = collision.GetComponent<InterractObject>();
            // An object failing this check on entry is never tracked, even if it becomes
            // interactable while the player stays inside its trigger.
            if (collision.GetComponent<InterractObject>().CheckInterractable())
            {
                if (Object.CanInterracting)
                {
                    ActivateButtons();
                }
                AddObjectToList(Object);
                InInterract = true;
            }
            
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        // Only the first matching entry is removed before returning.
        for(int i = 0; i < Objects.Count; i++)
        {
            if (collision.GetComponent<InterractObject>() == Objects[i] )
            {
                Objects.RemoveAt(i);
                collision.GetComponent<InterractObject>().LeaveInterract();
                if (Objects.Count == 0)
                { 
                    DisableButtons();
                    InInterract = false;
                }
                else if(IsObjectsInterractable() == false)
                {
                    // Objects remain but none has CanInterracting set, so the controls are hidden.
                    DisableButtons();
                    InInterract = false;
                }
                if (Objects.Count != 0)
                {
                    SetSelectArrow();
                }
                return;
            }
            
        }
        // Objects that are not in the list, such as wait objects removed when started, still get
        // LeaveInterract if they set AnytimeLeave.
        if (collision.GetComponent<InterractObject>() && collision.GetComponent<InterractObject>().AnytimeLeave == true)
        {
            collision.GetComponent<InterractObject>().LeaveInterract();
        }
        
        
    }

    private void Update()
    {
        if (Input.GetButtonDown("Interract") == true && InInterract == true &&  waiting == false)
        {       
            Interract();
        }
        if (Input.GetButtonDown("ObjectSwitch") == true)
        {
            SwitchObject();
        }
        if(waiting == true)
        {
            // The slider grows by one per second, so WaitTime is in seconds: WaitTime 3 keeps
            // input blocked for about 3 seconds.
            WaitSlider.value += 1 * Time.deltaTime;
            if (WaitSlider.value >= WaitSlider.maxValue)
            {
                waiting = false;
                WaitSlider.gameObject.SetActive(false);
                
            }
        }
    }

    private void DisableButtons()
    {
        selectArrow.SetActive(false);
        InterractButton.SetActive(false);
    }
    private void ActivateButtons()
    {
        InterractButton.SetActive(true);
        selectArrow.SetActive(true);
    }
    private void WaitInterract(InterractObject Object)
    {
        Object.GetComponent<InterractObject>().InterractWithWait();
        WaitSlider.gameObject.SetActive(true);
        WaitSlider.maxValue = Object.GetComponent<InterractObject>().WaitTime;
        WaitSlider.value = 0;
        waiting = true;
    }

    private void Interract()
    {

        if(Objects.Count > 0) 
        {
            // Walks from the selected last entry downward, moving on to the next object only while
            // the one just used has CanInterracting false.
            for(int i = Objects.Count - 1; i >= 0; i--)
            {
                if(Objects[i].GetComponent<InterractObject>().WaitInterracing == false)
                {
                    Objects[i].GetComponent<InterractObject>().Interract();
                    // Interract may shrink the list; if index i no longer exists, the loop stops.
                    if(Objects.Count <= i)
                    {
                        return;
                    }
                    if (Objects[i].CheckInterractable() == false)
                    {
                        DisableButtons();
                    }
                    if (Objects != null && CheckObjectsInterractable() == true )
                    {
                        
                        ActivateButtons();
                    }
                    if (Objects[i].CanInterracting == true)
                    {
                        break;
                    }
                }
                else
                {
                    // A wait object is removed once started, so it cannot be triggered again until
                    // the player re-enters its trigger.
                    WaitInterract(Objects[i]);
                    Objects.RemoveAt(i);
                    DisableButtons();
                    break;
                }
                
            }
            
        }
    }

    public bool IsObjectsInterractable()
    {
        for (int i = 0; i < Objects.Count; i++)
        {
            if (Objects[i].CanInterracting == true)
            {
                return true;
            }
        }
        return false;
    }

    private void AddObjectToList(InterractObject newObject)
    {
        Objects.Add(newObject);
        SetSelectArrow(newObject);
    }

    private bool CheckObjectsInterractable()
    {
        for (int i = 0; i < Objects.Count; i++)
        {
            if(Objects[i].CheckInterractable() == true)
            {
                return true;
            }
        }

        return false;
    }

    private void SetSelectArrow(InterractObject InterractObject)
    {
        // A null arrow position hides the arrow, and it stays hidden until ActivateButtons runs.
        if (InterractObject.SelectedArrowPosition != null)
        {
            selectArrow.transform.position = InterractObject.SelectedArrowPosition.position;
        }
        else
        {
            selectArrow.SetActive(false);
        }
    }

    /// <summary>
    /// Points the arrow at the last entry; callers must ensure the list is not empty.
    /// </summary>
    private void SetSelectArrow()
    {
        if (Objects[Objects.Count - 1].SelectedArrowPosition != null)
        {
            selectArrow.transform.position = Objects[Objects.Count - 1].SelectedArrowPosition.position;
        }
        else
        {
            selectArrow.SetActive(false);
        }
    }

    private void ChangeObjectsListPosition()
    {
        // The adjacent swaps move the first entry to the end and shift the rest down one; e.g. [A,
        // B, C] becomes [B, C, A].
        for (int i = 0; i < Objects.Count - 1; i++)
        {
            if (i == Objects.Count)
            {
                InterractObject buf = Objects[0];
                Objects[0] = Objects[Objects.Count - 1];
                Objects[Objects.Count - 1] = buf;
            }
            else
            {
                InterractObject buf = Objects[i];
                Objects[i] = Objects[i + 1];
                Objects[i + 1] = buf;

            }

        }
    }
    private void SwitchObject()
    {
        // With a single object there is nothing to rotate, so only the arrow is placed.
        if(Objects.Count > 1)
        {
            ChangeObjectsListPosition();
            // Keeps rotating until the last entry has CanInterracting set, at most one full turn.
            for (int turns = 1; turns < Objects.Count && Objects[Objects.Count - 1].CanInterracting == false; turns++)
            {
                ChangeObjectsListPosition();
            }
            // Rechecking each object also lets objects whose CheckInterractable updates an info
            // panel refresh it.
            UpdateCanInterractingObjects();
            SetSelectArrow(Objects[Objects.Count - 1]);
        }
        else if(Objects.Count == 1)
        {
            SetSelectArrow(Objects[0]);
        }

    }

    /// <summary>
    /// RackInfoActiveSwicher calls this after clearing its panel, so a remaining object can fill
    /// the panel again from CheckInterractable.
    /// </summary>
    public void UpdateCanInterractingObjects()
    {
        for (int i = 0; i < Objects.Count; i++)
        {
            Objects[i].CheckInterractable();
        }
    }
}
