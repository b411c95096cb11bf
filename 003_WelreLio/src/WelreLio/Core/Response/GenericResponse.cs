namespace WelreLio.Core.Response
{
    /// <summary>
    /// What an operation answers: success, or the messages of what went wrong.
    /// </summary>
    public abstract class ResponseBase
    {
        public bool DidSucceed { get; set; }

        public string[] Messages { get; set; } = new string[0];
    }

    /// <summary>
    /// An answer that carries data on success.
    /// </summary>
    public class GenericResponse<T> : ResponseBase
    {
        public T Data { get; set; }

        public static GenericResponse<T> CreateSuccess(T data)
        {
            return new GenericResponse<T> { DidSucceed = true, Data = data };
        }
    }

    public static class Response<T> where T : ResponseBase, new()
    {
        public static T CreateError(string[] messages)
        {
            return new T { DidSucceed = false, Messages = messages };
        }
    }
}
