using System.Collections.Generic;

namespace RegistrationSystem.REST.Common
{
    /// <summary>
    /// The envelope of every answer: status is "ok" or "error", message is for the user.
    /// </summary>
    public class ResponseResultData
    {
        public string status;
        public string message;
    }

    public class ResponseResultData<T> : ResponseResultData
    {
        public T data;
    }

    public class ResponseResultList<T> : ResponseResultData
    {
        public ResponseResults<T> data;
    }

    public class ResponseResults<T>
    {
        public List<T> results;
    }

    public class ResponseResults
    {
    }
}
