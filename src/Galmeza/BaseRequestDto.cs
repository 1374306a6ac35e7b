namespace Galmeza
{
    /// <summary>
    /// A request: ApiId names the endpoint, the public fields are its parameters.
    /// </summary>
    public abstract class BaseRequestDto
    {
        [Newtonsoft.Json.JsonIgnore]
        public abstract ApiID ApiId { get; }
    }
}
