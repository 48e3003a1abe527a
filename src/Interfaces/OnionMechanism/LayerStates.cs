namespace Quest.Schema.Common.Interfaces.OnionMechanism
{
    /// <summary>
    /// State of a layer in an onion: a disabled layer is skipped by the views
    /// </summary>
    public enum LayerStates : byte
    {
        Enabled,
        Disabled
    }
}
