/*
 * Extends Terminal with its storage zones and loading bays, both starting as empty lists after the
 * Terminal and Address constructors have run.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
    public class TerminalDetails : Terminal
    {
        /// <summary>
        /// The Equals and GetHashCode inherited from Terminal read neither list, so two objects
        /// that differ only in zones or bays are not told apart by them.
        /// </summary>
        [DataMember]
        public List<TerminalStorageZone> TerminalStorageZones { get; set; }
        
        [DataMember]
        public List<TerminalLoadingBay> TerminalLoadingBays { get; set; }        

        public TerminalDetails()
        {
            TerminalStorageZones = new List<TerminalStorageZone>();
            TerminalLoadingBays = new List<TerminalLoadingBay>();
        }
    }
}
