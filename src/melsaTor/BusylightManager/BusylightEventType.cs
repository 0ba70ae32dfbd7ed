/*
 * Event names of a data source, plus whether they count as alert priority.
 */
using System.Collections.Generic;

namespace melsaTor.BusylightManager
{
   public class BusylightEventType
    {

        public List<string> EventNames { get; set; } = new List<string>();

        public bool IsAlertPriority { get; set; } = false;
    }
}
