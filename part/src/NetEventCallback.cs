/// <summary>
/// Handler that takes one network event, passed to it as a KEvent.
/// </summary>
public delegate void NetEventCallback(KEvent kEvent);
