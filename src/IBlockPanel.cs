/// <summary>
/// A panel that PanelsScreenBlocks keeps on its stack; Pause closes the last one opened.
/// </summary>
public interface IBlockPanel
{
    void SetPanelsScreenBlock(PanelsScreenBlocks panelsScreenBlocks);
    void CloseBlockPanel();
}
