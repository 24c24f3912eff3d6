namespace TorriMex.iBolt.Repositories
{
    /// <summary>
    /// The web monitor login of a project's environment.
    /// </summary>
    public class WebMonitorProperties
    {
        public string User { get; set; }

        public string Password { get; set; }
    }
}
