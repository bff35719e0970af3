/*
 * Summarizes a shipping order with waypoint counts in place of the Waypoint list that
 * ShippingOrder carries. Because the class is marked DataContract, a DataContractSerializer writes
 * only the members tagged DataMember. WaypointsDisplayString has no tag and is get-only, so it is
 * rebuilt from the two counts wherever the object is read. The constructor assigns every stored
 * member, so no string is null on a new instance.
 */
using System;
using System.Runtime.Serialization;

namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
    [DataContract]
    public class ShippingOrderInfo
    {
        #region Data members
        [DataMember] public int ID { get; set; }
        [DataMember] public DateTime CreationDateAndTime { get; set; }
        [DataMember] public string Reference { get; set; }
        [DataMember] public ShippingOrderStatus ShippingOrderStatus { get; set; }
        [DataMember] public string Status { get; set; }
        [DataMember] public ShippingOrderCategory ShippingOrderCategory { get; set; }
        [DataMember] public string Category { get; set; }
        [DataMember] public DateTime FirstLoadingDate { get; set; }
        [DataMember] public DateTime LastDeliveryDate { get; set; }
        [DataMember] public int TruckID { get; set; }
        [DataMember] public string Truck { get; set; }
        [DataMember] public int TrailerID { get; set; }
        [DataMember] public string Trailer { get; set; }
        [DataMember] public int WaypointsCount { get; set; }
        [DataMember] public int WaypointsWithTrackLogCount { get; set; }
        [DataMember] public string ResponsiblePersonName { get; set; }

        /// <summary>
        /// Shows the tracked count over the total in parentheses. For example,
        /// WaypointsWithTrackLogCount 2 and WaypointsCount 5 give "2 / (5)", and the constructor
        /// defaults give "0 / (0)".
        /// </summary>
        public string WaypointsDisplayString { get { return ($"{WaypointsWithTrackLogCount} / ({WaypointsCount})".Trim()); } }
        #endregion

        #region Constructors
        public ShippingOrderInfo()
        {
            ID = 0;
            CreationDateAndTime = DateTime.MinValue;
            Reference = string.Empty;
            ShippingOrderStatus = ShippingOrderStatus.Unknown;
            Status = string.Empty;
            ShippingOrderCategory = ShippingOrderCategory.Unknown;
            Category = string.Empty;
            FirstLoadingDate = DateTime.MinValue;
            LastDeliveryDate = DateTime.MinValue;
            TruckID = 0;
            Truck = string.Empty;
            TrailerID = 0;
            Trailer = string.Empty;
            WaypointsCount = 0;
            WaypointsWithTrackLogCount = 0;
            ResponsiblePersonName = string.Empty;
        }
        #endregion
    }
}
