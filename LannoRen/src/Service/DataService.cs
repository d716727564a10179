namespace LannoRen.Service
{
    /// <summary>
    /// This declares a new type that hides System.Action inside LannoRen.Service, so uses of Action
    /// there refer to this delegate.
    /// </summary>
    public delegate void Action();
}
