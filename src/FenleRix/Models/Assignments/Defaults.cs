/*
 * Maps the XML root element "source" to four lists (task lists, tasks, gesture task lists and
 * gesture tasks), which XmlSerializer fills from and writes back to the matching child arrays.
 */
using System.Xml.Serialization;
using System.Collections.Generic;
using FenleRix.Models.Device.Gestures;

namespace FenleRix.Models.Assignments
{
    [XmlRoot("source", IsNullable=false)]
    public class Defaults
    {
        [XmlArray("tasklists")]
        public List<Tasklist> Tasklists { get; set; }

        [XmlArray("tasks")]
        public List<Task> Tasks { get; set; }

        [XmlArray("gesturetasklists")]
        public List<GestureTaskList> GestureTaskLists { get; set; }

        [XmlArray("gesturetasks")]
        public List<GestureTask> GestureTasks { get; set; }
    }
}
