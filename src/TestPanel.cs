/// <summary>
/// UIDemo's panel: a plain UIPanel.
/// </summary>
public class TestPanel : UIPanel
{
}
