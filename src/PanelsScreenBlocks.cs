/*
 * Keeps a last-in, first-out list of open blocking panels and closes the newest one when the Pause
 * button is pressed. It exposes a flag that stays true while any panel is open. On Start it hands
 * itself to every IBlockPanel found on active objects at that moment.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
public class PanelsScreenBlocks : MonoBehaviour
{
    public static PanelsScreenBlocks instance;

    List<IBlockPanel> BlockPanelList;
    private bool isPanelsActive;

    private void Start()
    {
        if (instance != null && instance != this)
        {
            // Destroys only this duplicate component, not its GameObject.
            Destroy(this);
        }
        else
        {
            instance = this;
        }

        IBlockPanel[] panels = FindObjectsOfType<MonoBehaviour>().OfType<IBlockPanel>().ToArray();
        foreach (var panel in panels)
        {
            panel.SetPanelsScreenBlock(this);
        }
        BlockPanelList = new List<IBlockPanel>();
    }
    public void AddPanel(IBlockPanel panel)
    {
        // Duplicates are not checked, so a panel added twice is closed twice.
        BlockPanelList.Add(panel);
        isPanelsActive = true;
    }
    private void Update()
    {
        if(Input.GetButtonDown("Pause"))
        {
            CloseLastPanel();
        }
    }

    public void CloseLastPanel()
    {
        if (BlockPanelList.Count == 0)
            return;

        BlockPanelList[BlockPanelList.Count - 1].CloseBlockPanel();
        BlockPanelList.RemoveAt(BlockPanelList.Count-1);
       
       if(BlockPanelList.Count == 0)
        {
            StartCoroutine(WaitForDisablePanelActive());
        }
    }
    public void CloseAllPanels()
    {
        if (BlockPanelList.Count == 0)
            return;

        // Walks from the top down, so panels close in reverse of the order they were added,
        // matching CloseLastPanel.
        for(int i = BlockPanelList.Count - 1; i >= 0; i--)
        {
            BlockPanelList[i].CloseBlockPanel();
            BlockPanelList.RemoveAt(i);
        }
        StartCoroutine(WaitForDisablePanelActive());
    }
    /// <summary>
    /// True from the first AddPanel until one fixed step after the list empties.
    /// </summary>
    public bool GetBlockedPanels()
    {
        return isPanelsActive;
    }

    /// <summary>
    /// The blocked flag is cleared one fixed step later, so input handled in the same frame as the
    /// close still sees panels as active; a panel opened meanwhile keeps it set.
    /// </summary>
    IEnumerator WaitForDisablePanelActive()
    {
        yield return new WaitForFixedUpdate();
        isPanelsActive = BlockPanelList.Count != 0;
    }
}
