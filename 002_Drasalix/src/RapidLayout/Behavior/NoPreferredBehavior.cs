namespace Drasalix.RapidLayout.Behavior
{
    /// <summary>
    /// For controls whose PreferredSize only echoes their Size, so they have no size of their own:
    /// like text boxes, they keep a fixed width and height.
    /// </summary>
    public class NoPreferredBehavior : TextBoxBehavior
    {
    }
}
