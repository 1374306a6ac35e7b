using System;
using System.Collections.Generic;

namespace Galmeza
{
    /// <summary>Requests (DTO, answer text handler) run in order; onComplete after the last, onError when one fails.</summary>
    public class RequestQueuePack
    {
        public readonly List<KeyValuePair<BaseRequestDto, Action<string>>> requests = new List<KeyValuePair<BaseRequestDto, Action<string>>>();
        public readonly Action onComplete;
        public readonly Action onError;

        public RequestQueuePack(Action onComplete, Action onError)
        {
            this.onComplete = onComplete;
            this.onError = onError;
        }
    }
}
