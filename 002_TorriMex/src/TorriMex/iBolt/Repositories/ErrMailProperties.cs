namespace TorriMex.iBolt.Repositories
{
    /// <summary>
    /// Where a project's environment mails its errors: the address and the mail resource used.
    /// </summary>
    public class ErrMailProperties
    {
        public string Email { get; set; }

        public string ResourceName { get; set; }
    }
}
