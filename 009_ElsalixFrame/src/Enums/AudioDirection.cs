namespace Elsalix.ElsalixFrame.Enums
{
    /// <summary>
    /// The way audio passes through a node or port: into it (Input) or out of it (Output).
    /// </summary>
    public enum AudioDirection
    {
        Input,
        Output
    }
}
