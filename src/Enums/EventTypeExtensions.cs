using System;
using System.Collections.Generic;

namespace RaldeNor.Model.Enums
{
    public static class EventTypeExtensions
    {
        public static IEnumerable<EventType> GetFlags(this EventType input, bool includeUnknown = false)
        {
            foreach (EventType value in Enum.GetValues(input.GetType()))
            {
                if(!includeUnknown && value == EventType.Unknown)
                {
                    continue;
                }

                if (input.HasFlag(value))
                {
                    yield return value;
                }
            }
            yield break;
        }
    }
}
