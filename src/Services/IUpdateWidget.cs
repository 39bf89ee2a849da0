using System.Collections.Generic;
using CountDown.Models;

namespace CountDown.Services
{
    /// <summary>
    /// Implemented by the platform head: hands the list to the home-screen widget.
    /// </summary>
    public interface IUpdateWidget
    {
        void UpdateWidgetData(string json, List<Item> items);
    }
}
