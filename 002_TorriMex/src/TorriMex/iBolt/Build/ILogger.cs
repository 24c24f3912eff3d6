namespace TorriMex.iBolt.Build
{
    /// <summary>
    /// Build logger of the studio; the build tasks name it (IBuildLogger) and log through MSBuild instead.
    /// </summary>
    public interface ILogger
    {
    }
}
