using System.Collections.Generic;

namespace CountDown.Services
{
    /// <summary>
    /// Implemented by the platform head: sends analytics events.
    /// </summary>
    public interface IMixpanelService
    {
        void Track(string eventName, Dictionary<string, string> properties = null);
    }
}
