// Stand-in for the game's servers: a failure, answered as HTTP 400 with an ErrorResult.
using System;

namespace GameServerStub
{
    public class ApiException : Exception
    {
        public readonly int Code;

        public ApiException(string message, int code = 400) : base(message)
        {
            Code = code;
        }
    }
}
