/*
 * Defines the XML shape of a list of menu entries for XmlSerializer, under a TransferMenu root
 * element.
 */
using System;
using System.Xml.Serialization;

namespace MotionTrackWindow {

    [XmlRoot("TransferMenu")]
    public class TransferInfo {
        public TransferInfo() { }

        /// <summary>
        /// Serialized as an EventMenu element that contains one eventMenu element per entry.
        /// </summary>
        public eventMenu[] EventMenu { get; set; }

        public class eventMenu {
            /// <summary>
            /// XmlSerializer creates instances through this parameterless constructor.
            /// </summary>
            public eventMenu() { }

            public eventMenu(string label, Int64 trkIndex, Int64 evntIndex, Int64 fxMenuIndex) {
                MenuLabel = label;
                TrackIndex = trkIndex;
                EventIndex = evntIndex;
                MenuIndex = fxMenuIndex;
            }

            /// <summary>
            /// The indices and the label are written as attributes, not as child elements.
            /// </summary>
            [XmlAttribute]
            public Int64 TrackIndex { get; set; }

            [XmlAttribute]
            public Int64 EventIndex { get; set; }

            [XmlAttribute]
            public Int64 MenuIndex { get; set; }

            [XmlAttribute]
            public string MenuLabel { get; set; }
        }
    }
}
