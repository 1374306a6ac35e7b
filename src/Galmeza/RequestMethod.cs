namespace Galmeza
{
    /// <summary>
    /// The HTTP verb of an ApiID endpoint.
    /// </summary>
    public enum RequestMethod
    {
        Get,
        Post
    }
}
