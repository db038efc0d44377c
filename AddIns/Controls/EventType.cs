namespace Dalrodex.DocumentCapture.Dynamics.Nav.Controls
{
    /// <summary>
    /// The event indexes the controls raise to the page.
    /// </summary>
    public enum EventType
    {
        ControlAddInReady = 0,
        Clicked = 1
    }
}
